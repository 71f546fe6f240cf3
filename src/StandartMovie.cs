using UnityEngine;
using System.Collections;

/// <summary>
/// The standard level intro: the camera flies along the spline, then the level UI is shown and the
/// movie removes itself.
/// </summary>
public class StandartMovie : Movie {
    public static StandartMovie instance;

    public SplineController spline_controller;

    void Start()
    {
        instance = this;
        Init();
    }

    /// <summary>
    /// True while the standard movie plays; towers then init without the level cameras.
    /// </summary>
    public static bool IsPlaying()
    {
        return instance != null && instance.started;
    }

    public override void StartMovie()
    {
        base.StartMovie();
        instance = this;
        spline_controller.StartMove();
        StartCoroutine("Finish", spline_controller.duration);
    }

    IEnumerator Finish(float time)
    {
        yield return new WaitForSeconds(time);
        EndPlay();
        if (UIGameBS.Instance != null)
            UIGameBS.Instance.ShowUI(0.4f);
        DestroyMovie(name);
        instance = null;
    }
}
