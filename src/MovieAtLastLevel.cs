/*
 * Plays an end-of-level cutscene. A camera follows a spline, a fade darkens the screen, UI widgets
 * appear one after another, and control then returns to the level. StartMovie leads to FirstStep,
 * then to ShowFade after show_fade_time, then to a ShowNextWidget chain that reschedules itself
 * once per widget. When the chain runs out it calls GoBackToCamera, which calls OnCameraComplete.
 * A click or the SkipBtn instead runs SkipMovie, which does the same level handoff and destroys
 * this object. Both endings record the movie as complete under the level number taken from the
 * scene name.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

public class MovieAtLastLevel : Movie {

    public float show_fade_time = 2.0f;
    public float time_after_widgets = 8.0f;
    /// <summary>
    /// Indexed in step with widgets: entry i is the wait after widget i appears. It needs at least
    /// widgets.Length entries, and at least one even if there are no widgets.
    /// </summary>
    public float[] widget_appearence_time = { 1.0f, 0.2f, 0.2f };

    public GameObject mfade;
    public UIWidget[] widgets;

    /// <summary>
    /// Read only at the positions of widgets that are UILabels, so it must reach at least the index
    /// of the last label.
    /// </summary>
    public string[] speech_keys;

    /// <summary>
    /// Widgets listed here slide in from the left instead of fading in.
    /// </summary>
    public UIWidget[] leftAppearence;

    public GameObject skipBtn;

    public SplineController spline_controller;

    public Camera ui_camera;
    public Camera camera;

    /// <summary>
    /// Becomes true at the first widget step. Until then Update ignores clicks.
    /// </summary>
    bool fade_shown;

    int current_index;

	// Use this for initialization
	void Start () {
        // The object turns itself off at once, so none of the movie shows until other code turns
        // it back on.
        gameObject.SetActive(false);
        
        Init();
        
        DeactivateAllWidgets();

        current_index = 0;

        mfade.SetActive(false);
        Util.DeactivateObject(skipBtn);

        fade_shown = false;
	}

    void DeactivateAllWidgets()
    {
        for (int i = 0; i < widgets.Length; i ++)
        {
            if (widgets[i] != null)
            {
                widgets[i].gameObject.SetActive(false);
            }
        }
    }

    public override void StartMovie()
    {
        base.StartMovie();
        StartCoroutine("FirstStep", 0.01f);
    }

    IEnumerator FirstStep(float time)
    {
        yield return new WaitForSeconds(time);
       
        spline_controller.StartMove();

        // Stops the level timer while the camera travels the spline.
        LevelTimer.Stop();
        
        StartCoroutine("ShowFade", show_fade_time);
    }

    IEnumerator ShowFade(float time)
    {
        yield return new WaitForSeconds(time);

        Util.ActivateObject(ui_camera.gameObject);

        DeactivateAllWidgets();

        UISprite spr = mfade.GetComponent<UISprite>();
        // Alpha is cleared before the overlay is switched on. The overlay then tweens from clear
        // to 80% black over 0.8 s instead of appearing at full strength.
        spr.alpha = 0.0f;

        mfade.SetActive(true);

        TweenColor col = TweenColor.Begin(mfade, .8f, new Color(0.0f, 0.0f, 0.0f, 0.8f));

        current_index = 0;

        // With the defaults and three widgets, widget 0 appears 1.0 s after this point, widget 1
        // at 2.0 s and widget 2 at 2.2 s. The chain ends at 2.4 s and GoBackToCamera fires 8 s
        // after that.
        StartCoroutine("ShowNextWidget", widget_appearence_time[current_index]);
        Util.DeactivateObject(skipBtn);
    }

    IEnumerator ShowNextWidget(float time)
    {
        yield return new WaitForSeconds(time);

        fade_shown = true;

        Util.DeactivateObject(skipBtn);

        // Past the last widget the chain stops rescheduling itself and hands over to
        // GoBackToCamera.
        if (current_index >= widgets.Length)
        {
            StartCoroutine("GoBackToCamera", time_after_widgets);
        }
        else
        {
            UIWidget cur_wdg = widgets[current_index];
            // Non-label widgets fade or slide in. Labels instead receive the localized text for
            // the speech key at the same index.
            if (!(cur_wdg is UILabel))
            {
                cur_wdg.gameObject.SetActive(true);
                bool check_left = false;
                foreach (UIWidget lWdg in leftAppearence)
                {
                    if (lWdg == cur_wdg)
                    {
                        check_left = true;
                        break;
                    }
                }
                if (check_left == false)
                {
                    Util.TweenObjectAlpha(cur_wdg.gameObject, 0.8f, 0.0f, 1.0f);
                }
                else
                {
                    Vector3 pos = Util.CopyVector(cur_wdg.transform.localPosition);
                    // Saves the resting position, shifts the widget 700 units left, then eases it
                    // back over 0.3 s with a cubic ease-out.
                    cur_wdg.transform.localPosition -= new Vector3(700, 0, 0);
                    TweenParms parms = new TweenParms().Prop("localPosition", pos).Ease(EaseType.EaseOutCubic);
                    HOTween.To(cur_wdg.transform, 0.3f, parms);
                }
            }
            else
            {
                string speech = Localization.instance.Get(speech_keys[current_index]);
                cur_wdg.gameObject.SetActive(true);
                (cur_wdg as UILabel).text = speech;
                // Points the label's UILocalize key at the same entry whose text was just written.
                cur_wdg.GetComponent<UILocalize>().key = speech_keys[current_index];
                Util.TweenObjectAlpha(cur_wdg.gameObject, 0.8f, 0.0f, 1.0f);
            }

            StartCoroutine("ShowNextWidget", widget_appearence_time[current_index]);
        }

        // The increment runs after the next step is scheduled but before that step resumes, so the
        // step works on the following widget.
        current_index++;

    }

    IEnumerator GoBackToCamera(float time)
    {
        yield return new WaitForSeconds(time);

        OnCameraComplete();

        DeactivateAllWidgets();

        mfade.SetActive(false);
    }

    void OnCameraComplete()
    {
        EndPlay();

        // Switches off every direct child except the one named "UIRoot".
        foreach (Transform tr in transform)
        {
            if (tr.name != "UIRoot")
                Util.DeactivateObject(tr.gameObject);
        }

        if (UIGameBS.Instance != null)
        {
            UIGameBS.Instance.FadeFast();
            UIGameBS.Instance.ShowUI(0.4f);
        }

        // ShowUI is called directly above and again 0.3 s later through _ShowFade.
        StartCoroutine("_ShowFade", 0.3f);
        LevelInitiator.InitLevelAfterMovie();

        // The level number is the third '_'-separated part of the scene name: "Level_1_5" gives 5.
        // A name with fewer parts, or a non-numeric third part, throws here.
        UserDataStorage.AddMovieComplete(Convert.ToInt32(Application.loadedLevelName.Split(new char[] { '_' })[2]));
        Util.DeactivateObject(skipBtn);
    }

    IEnumerator _ShowFade(float time)
    {
        yield return new WaitForSeconds(time);
        UIGameBS.Instance.ShowUI(0.4f);
    }

    // Update is called once per frame
    void Update()
    {
        // A left-button release skips the movie only after the base class marks it started and the
        // first widget step has run.
        if (Input.GetMouseButtonUp(0) && started && fade_shown)
        {
            SkipMovie();
        }
    }

    void SkipMovie()
    {
        Debug.Log("SkipMovie");

        EndPlay();

        LevelInitiator.SkipMovie();
        
        if (UIGameBS.Instance != null)
        {
            UIGameBS.Instance.FadeFast();
            UIGameBS.Instance.ShowUI(0.4f);
        }
        
        LevelInitiator.InitLevelAfterMovie();

        int level_id = Convert.ToInt32(Application.loadedLevelName.Split(new char[] { '_' })[2]);
        // Skipping still records the scene as seen, the same as watching it through.
        UserDataStorage.AddMovieComplete(level_id);

        Util.DeactivateObject(gameObject);
        // Destroying this object also ends its coroutines, so the widget chain and GoBackToCamera
        // do not continue.
        Destroy(gameObject);

        // The name passed is the level number followed by "Movie", e.g. "5Movie".
        DestroyMovie(level_id.ToString() + "Movie");
    }

    /// <summary>
    /// Acts only for a button named "SkipBtn"; any other name is ignored.
    /// </summary>
    void ButtonClick(GameObject button)
    {
        if (button.name == "SkipBtn")
        {
            SkipMovie();
        }
    }
}
