/*
 * Holds the crystal count statically; each assignment also writes it to the label named
 * CrystalStateTf, which is found once and cached.
 */
using UnityEngine;

public class FlowLevelData 
{
	private static int _resources = 0;
	public static int resources
	{
		get { return _resources; }
		set { 
			_resources = value; 
			crystal_TF.text = _resources.ToString(); 
		}
	}
	
	private static UILabel _crystal_TF;
	private static UILabel crystal_TF
	{
		get
		{
			if (_crystal_TF == null)
			{
				_crystal_TF = GameObject.Find("CrystalStateTf").GetComponent<UILabel>();
			}
			return _crystal_TF;
		}
	}
}
