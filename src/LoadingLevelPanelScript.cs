/*
 * Shows a loading label and a half-transparent fade once both static flags, isReady and isLoading,
 * are true, whichever of the two is set last. Because the flags are static, other code can set
 * them without a reference; checkCanShow then finds the panel by the name LoadingLevelPanel and
 * does nothing if no such panel exists. Start clears both flags and hides the label.
 */
using UnityEngine;

public class LoadingLevelPanelScript : MonoBehaviour {

    private static bool _isReady;
    private static bool _isLoading;

    public static bool isReady 
    {
        get { return _isReady; }
        set
        {
            _isReady = value;
            checkCanShow();
        }
    }
    public static bool isLoading
    {
        get { return _isLoading; }
        set
        {
            _isLoading = value;
            // Setting isLoading to false skips the check, while every isReady assignment runs it.
            if (_isLoading)
            {
                checkCanShow();
            }
        }

    }

	// Use this for initialization
	void Start () {
        isLoading = false;
        isReady = false;
        gameObject.transform.FindChild("Loading_TF").gameObject.active = false;
	}

    static void checkCanShow()
    {
        if (isReady && isLoading)
        {
            if (GameObject.Find("LoadingLevelPanel") == null )
            {
                return;
            }
            GameObject.Find("LoadingLevelPanel").GetComponent<LoadingLevelPanelScript>().showLoading();
        }
    }
    public void showLoading()
    {
        gameObject.transform.FindChild("Loading_TF").gameObject.active = true;
        ShowFade();
    }
    void ShowFade ()
    {
        GameObject fade = transform.parent.FindChild("Fade").gameObject;
        UISprite spr = fade.GetComponent<UISprite>();
        spr.alpha = 0.5f;
        fade.active = true;
    }
    bool isInLevelLoading
    {
        get
        {
            return (Application.loadedLevelName != SceneManager.LOCATIONS_SCENE) && (GameObject.Find("GameOverWindow") != null);
        }
    }

}
