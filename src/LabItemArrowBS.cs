/*
 * Component with empty lifecycle hooks; SetColor accepts a color and changes nothing.
 */
using UnityEngine; 
 
public class LabItemArrowBS : MonoBehaviour {

    public LabItemArrowBS() { }

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetColor(Color data_)
    {
    }
}
