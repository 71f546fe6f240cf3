/*
 * Shows the new-game intro as a slideshow of sprite frames with a localized caption.
 * ShowStartMovie loads the "NewGameMovieUI" prefab, makes every frame and the caption transparent,
 * and starts ShowNextFrame. Each step fades the previous frame and caption out, then fades the
 * next frame in with its text, then waits FrameShowTime and calls itself again. After the last
 * frame, EndMovie destroys the UI and resets the game mode. A click completes all running tweens
 * and restarts the current step with no wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MovieInGameStart: MonoBehaviour {
    const string PREFAB_PATH	= "";
    public List<UISprite> MovieFrames;
    public UILabel MovieText;
        
    public int curFrame;
    
    public float FrameFadeTime = 0.5f, FrameShowTime = 1f;
    public Holoville.HOTween.EaseType FrameEaseType;
    private bool skipClicked = false;
    /// <summary>
    /// Set by Start and by the instance accessor. The accessor searches for an object named
    /// "StartGameMovie" only while this is null.
    /// </summary>
    public static MovieInGameStart _instance = null;
    
    public static MovieInGameStart instance 
    {
        get 
        {
            if( _instance == null )
            {
				_instance = GameObject.Find("StartGameMovie").GetComponent<MovieInGameStart>();
            }
            return _instance;
        }
    }
    
	// Use this for initialization
	void Start () {
        _instance = this;
        skipClicked = false;
        instance.MovieText.text = string.Empty;
	}

    private float clickTime = 0;
    /// <summary>
    /// Accepts a click only more than 0.5 s after the previous accepted one. Because clickTime
    /// starts at 0, the first click also needs at least 0.5 s of game time to have passed.
    /// </summary>
    bool CanClick { get { return Time.time - clickTime > 0.5f; } }

    static void InstantiaterMovie()
    {
        GameObject go = Instantiate(Resources.Load("NewGameMovieUI")) as GameObject;
        go.name = "NewGameMovieUI";
    }
    
    public static void ShowStartMovie()
    {
        InstantiaterMovie();
        instance.InitFrames();
        instance.curFrame = 0;
       
        // The first frame starts fading in 0.8 s after the movie starts.
        instance.StartCoroutine("ShowNextFrame", 0.8f);
    }

	IEnumerator EndMovie()
    {
        Debug.Log("EndMovie");
        yield return new WaitForSeconds(0.01f);
        Destroy(GameObject.Find("NewGameMovieUI"));
        // Runs after the UI is destroyed, returning the mode to DEFAULT.
        UserDataStorage.mode = Level.LevelMode.DEFAULT;
	}

    IEnumerator ShowNextFrame(float time)
    {
        if ( curFrame >= instance.MovieFrames.Count )
        {
            yield return new WaitForSeconds(time);
            // skipClicked is set after a click restarts this step with time 0. That step skips
            // this branch because time is 0, so the flag carries to the next step. That step waits
            // twice: with FrameShowTime 1 the frame after a click stays for 2 s.
            if (time > 0 && skipClicked == true) 
            {
                skipClicked = false;
                yield return new WaitForSeconds(time);
            }
            instance.StartCoroutine("EndMovie");
        }
        else
        {
            yield return new WaitForSeconds(time);
            if (time > 0 && skipClicked == true) 
            {
                skipClicked = false;
                yield return new WaitForSeconds(time);
            }

            // Frame 0 has nothing to fade out, so its text and sprite fade in here. Because
            // curFrame is 0, the else branch below also runs, and its tween's completion is what
            // advances to frame 1.
            if (curFrame == 0)
            {
                SetFrameText(curFrame);
                HOTween.To(MovieText, FrameFadeTime,
                       new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(FrameEaseType));
                HOTween.To(MovieFrames[curFrame], FrameFadeTime,
                       new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(FrameEaseType));
            }
            // Later frames first fade the caption and previous sprite out over FrameFadeTime. The
            // callback then sets the new text and fades both in. When the sprite's fade-in
            // completes, curFrame advances and the next step waits FrameShowTime. With defaults
            // each frame takes 0.5 + 0.5 + 1 = 2 s.
            if (curFrame > 0 && curFrame < MovieFrames.Count)
            {
                HOTween.To(MovieText, FrameFadeTime,
                       new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(FrameEaseType));
                HOTween.To(MovieFrames[curFrame - 1], FrameFadeTime,
                           new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(FrameEaseType)
                           .OnComplete(() =>  //go next frame
                           {
                               SetFrameText(curFrame);
                               HOTween.To(MovieText, FrameFadeTime,
                                      new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(FrameEaseType));
                               HOTween.To(MovieFrames[curFrame], FrameFadeTime,
                                          new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(FrameEaseType)
                                          .OnComplete(() =>
                                          {
                                              curFrame++;
                                              instance.StartCoroutine("ShowNextFrame", FrameShowTime);
                                          })
                                );
                           })
                );
            }
            else
            {
                if (curFrame < MovieFrames.Count)
                {
                    HOTween.To(MovieFrames[curFrame], FrameFadeTime,
                           new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(FrameEaseType)
                           .OnComplete(() =>
                           {
                               curFrame++;
                               instance.StartCoroutine("ShowNextFrame", FrameShowTime);
                           })
                );
                }
                else
                {
                    instance.StartCoroutine("ShowNextFrame", FrameShowTime);
                }
          }
        }
    }
    
    void InitFrames()
    {
        for (int i = 0; i < instance.MovieFrames.Count; i++)
        {
            // White with zero alpha, so each fade-in only raises alpha.
            MovieFrames[i].color = new Color(1, 1, 1, 0);
        }
        MovieText.color = new Color(1, 1, 1, 0);
     }
     void SetFrameText(int frame)
     {
       // Caption keys are 1-based: frame 0 reads "#MovieIntro_1".
       MovieText.text = Localization.instance.Get("#MovieIntro_" + (frame+1));
		Debug.Log(MovieText.text);
     }

     void OnClick()
     {
         // Clicks within 0.5 s of the last accepted click are ignored.
         if (!CanClick)
             return;
         clickTime = Time.time;
         // Snaps all running tweens to their end, with the fades their callbacks start, then stops
         // the waits they leave, so the chain moves on at once from here alone.
         while (HOTween.Complete() > 0) {}
         instance.StopAllCoroutines();

         // Restarts the step for the current curFrame with no delay.
         instance.StartCoroutine("ShowNextFrame", 0);
         skipClicked = true;
     }
}
