/*
 * Boots a gameplay level. Start plays the ambient sound and runs Init. Init derives the level
 * number, sets the game mode, adds or removes the chess timer, resets the level timer and adds the
 * game UI. It then decides whether to play the level's own movie, the standard intro movie, or
 * neither, destroying movie and tutorial objects that no longer apply. The set_ui flag carries
 * that decision to Update, which shows the game UI once UIGameBS exists. Static helpers forward
 * calls to the most recently constructed instance.
 */
using UnityEngine;
using System;

public class LevelInitiator : MonoBehaviour {
    public int level_number;
    public Level.LevelMode mode;
    public string sound = SoundManager.NATURE_BIRDS;

    public static LevelInitiator instance;
    public static bool firsAdd = true;


    public float timeScale = 1.0f;
    private bool first_time = true;
    public static bool show_movie = true;
    bool _inited;
    private static bool _startNormal = true;
    private GameObject _gui;
    private static Camera camera;
    private bool skip;

    private bool set_ui = true;

    public LevelInitiator() {
        // Runs when Unity creates the component, making it the static instance before Start.
        instance = this;
        inited = false;
    }

    bool inited {
        set { _inited = value; }
        get { return _inited; }
    }

    public static void InitLevel() {
        if (instance != null)
            instance.Init();
    }
    public static void InitLevelAfterMovie() {
        if (instance != null)
            instance.InitAfterMovie();
    }
    public static void InitLevelWithoutMovie() {
        if (instance != null)
            instance.InitWithoutMovie();
    }
    public static void ResetGUI() {
        // Turns off the standard movie and makes Init take the mode from storage rather than from
        // the inspector.
        show_movie = false;
        _startNormal = false;
    }

    void OnDestroy() {
        DomeInfoHolder.ResetDomeHolder();
        set_ui = true;

        if (instance == null)
            return;
        instance._gui = null;
    }

    public static void SkipMovie() {
        if (instance != null)
            instance.skip = true;
    }

    public static void StartNormal(bool val) {
        _startNormal = val;
    }

    void Init() {
        DomeBehaviourScript.domes = null;

        LevelData.Init();

        // The third underscore-separated part of the scene name is parsed as the level number, for
        // example "Level_map_12" gives 12. Convert.ToInt32 throws if that part is not numeric.
        level_number = Convert.ToInt32(Application.loadedLevelName.Split('_')[2]);
        // A positive level number in CurrentLevelData overrides the one parsed from the scene
        // name.
        if (CurrentLevelData.current != null && CurrentLevelData.current.level_number > 0) {
            LocationMapManager.current_level = CurrentLevelData.current.level_number;
            level_number = CurrentLevelData.current.level_number;
        } else if (level_number != 0) {
            LocationMapManager.current_level = level_number;
        }     

        // In a normal start the inspector mode is written to storage. Otherwise the stored mode is
        // adopted.
        if (_startNormal) {
            UserDataStorage.mode = mode;
        } else {
            mode = UserDataStorage.mode;
        }

        // The chess timer component exists only in CHESS mode.
        if (UserDataStorage.mode != Level.LevelMode.CHESS) {
            ChessModeTimer t = GetComponent<ChessModeTimer>();
            Destroy(t);
        } else {
            ChessModeTimer t = GetComponent<ChessModeTimer>();
            if (t == null)
                t = gameObject.AddComponent<ChessModeTimer>();
            ChessModeTimer.need_mode = true;
        }
        LevelTimer.Reset();
        LevelTimer.GoForward();
        // In colonization the timer runs backward from the level's start time.
        if (mode == Level.LevelMode.COLONIZATION) {
            LevelTimer.GoBack();
            LevelTimer.StartWithTime(LevelData.GetColonizationStartTimeByLevel(level_number));
        }
        if(!UIGameBS.added)
            UIGameBS.AddUI(instance.transform);
        inited = true;


        ShowMovieIfItNecessary();
    }

    public void InitLevelBeforeMovie() {
    }

    public void InitWithoutMovie() {
        if(!UIGameBS.added)
            UIGameBS.AddUI(instance.transform);
        set_ui = true;
    }

    public void InitAfterMovie() {
        DestroyMovie();
        show_movie = false;

        set_ui = false;

    }

    void ShowMovieIfItNecessary() {
        level_number = Convert.ToInt32(Application.loadedLevelName.Split('_')[2]);
        Movie movie = Movie.GetMovie(level_number + "Movie");
        StandartMovie standart_movie = (StandartMovie)Movie.GetMovie("StandartMovie");

        // The level's own movie is removed, and the UI requested, when it was already shown or its
        // movie or tutorial is completed.
        if (movie != null && movie.IsShown || UserDataStorage.IsMovieComplete(level_number) || UserDataStorage.IsTutorialComplete(level_number)) {
            Movie.DestroyMovie(level_number + "Movie");
            set_ui = true;
        }
        if (UserDataStorage.IsTutorialComplete(level_number)) {
            DestroyTutorial();
            TutorialScript.Complete = true;
        }

        movie = Movie.GetMovie(level_number + "Movie");
        // The level movie plays only in DEFAULT mode when it is unseen. Returning here keeps the
        // standard movie from starting, and set_ui stays false so the UI remains hidden.
        if (movie != null && !movie.IsShown && !UserDataStorage.IsMovieComplete(level_number) && UserDataStorage.mode == Level.LevelMode.DEFAULT) {
            DestroyStandartMovie();
            set_ui = false;
            LevelTimer.Resume();
            SquadTooltippBS.HideAllTooltips();
            Movie.StartMovie(level_number + "Movie");
            return;
        } else if (UserDataStorage.mode != Level.LevelMode.DEFAULT) {
            Movie.DestroyMovie(level_number + "Movie");
            DestroyTutorial();
            TutorialScript.Complete = true;
            TutorialScript.allow = true;
        }
        //start standart movie
        if (!show_movie) {
            Movie.DestroyMovie("StandartMovie");
            return;
        }
        if (standart_movie != null) {
            standart_movie.StartMovie();
            set_ui = false;
        }
    }

    void DestroyMovie() {
        if (GameObject.Find(level_number + "Movie") != null) {
            Destroy(GameObject.Find(level_number + "Movie"));
        }
        // Destroy is deferred to the end of the frame, so the object can still be found and
        // deactivated immediately.
        Util.DeactivateObject(GameObject.Find(level_number + "Movie"));
    }

    void DestroyStandartMovie() {
        if (GameObject.Find("StandartMovie") != null) {
            Destroy(GameObject.Find("StandartMovie"));
        }
        Util.DeactivateObject(GameObject.Find("StandartMovie"));
        StandartMovie.instance = null;
    }

    void DestroyTutorial() {
        if (GameObject.Find("TutorialGUI") != null) {
            Destroy(GameObject.Find("TutorialGUI"));
        }
        if (GameObject.Find("Tutorial") != null) {
            Destroy(GameObject.Find("Tutorial"));
        }
        if (GameObject.Find("TutorialPanel") != null) {
            Destroy(GameObject.Find("TutorialPanel"));
        }
        TutorialScript.not_show = true;
    }

    public static Camera GetUICamera() {
        return camera;
    }

    public static bool Inited() {
        if (instance == null)
            return false;
        return instance.inited;
    }

    private void Start() {
        SoundManager.Play(sound, 50, true, SoundManager.music_volume);

        Init();
        NAIManager.Init();
    }

    private void Update() {
        // NAIManager initialization is retried every frame until it reports itself initialized.
        if (NAIManager.instance != null && !NAIManager.instance.inited)
            NAIManager.Init();

        // Init is retried once LoadLevelScript is ready if it has not completed.
        if (!inited && LoadLevelScript.isReady) {
            Init();
            inited = true;
        }

        if (set_ui && UIGameBS.Instance != null) {
            // Cleared first so the UI is shown once per request.
            set_ui = false;
            UIGameBS.Instance.ShowUI(0.4f);
        }
    }

}
