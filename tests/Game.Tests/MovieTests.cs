/*
 * Tests intro and in-level movies, text effects, in-level message labels and a tile path puzzle.
 * Each is built from bare objects in code and driven by Host frames, mouse events and sent
 * messages. Go and Add make named objects; other helpers make cameras and a prefab.
 * BuildLevelMovie and StartLevel prepare a level scene and game UI that a movie can halt and
 * release. Field, Piece and Drag lay out five tiles and drag a piece over them. Time moves only
 * through Host.Step and Run, so every asserted alpha, position and callback count depends on the
 * seconds run between asserts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Movies, text effects, in-level texts and the flow puzzle.</summary>
public class MovieTests : TestBase
{
    static GameObject Go(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // With a null parent the object stays at the root of the scene.
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    static void Click(Vector3 at)
    {
        // Press and release at one screen point, one 0.02 s frame each. No Run follows, so asserts
        // right after see only these two frames.
        Host.Mouse(at, true);
        Host.Step(0.02f);
        Host.Mouse(at, false);
        Host.Step(0.02f);
    }

    static void Scene(string name)
    {
        // Registers an empty builder under the name so Application.LoadLevel can load it; the
        // scene then holds only what the test adds afterwards.
        Host.Scene(name, () => { });
        Application.LoadLevel(name);
    }

    static Camera OrthoCamera(string name)
    {
        var cam = Add<Camera>(name);
        // Size 5 at z -10 looks toward objects placed at z 0.
        cam.orthographic = true;
        cam.orthographicSize = 5;
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    // ---- the intro slideshow ----

    static List<UISprite> IntroPrefab()
    {
        // Builds the intro under NewGameMovieUI: the movie with a 100 by 100 collider to catch
        // clicks, a text label and three frame sprites. It is registered with Host.Prefab so
        // ShowStartMovie can create it.
        var root = Go("NewGameMovieUI");
        var movie = Add<MovieInGameStart>("StartGameMovie", root);
        movie.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        movie.MovieText = Add<UILabel>("Text", root);
        movie.MovieFrames = new List<UISprite>();
        for (int i = 0; i < 3; i++)
            movie.MovieFrames.Add(Add<UISprite>("Frame" + i, root));
        Host.Prefab("NewGameMovieUI", root);
        return movie.MovieFrames;
    }

    static float Alpha(UIWidget w) { return w.color.a; }

    [Fact]
    public void IntroFadesFramesInTurnClickSkipsAheadAndEndRemovesIt()
    {
        OrthoCamera("Camera");
        IntroPrefab();
        // ATTACK is set first so the end of the movie can be seen to reset the mode to DEFAULT.
        UserDataStorage.mode = Level.LevelMode.ATTACK;

        MovieInGameStart.ShowStartMovie();
        var movie = MovieInGameStart.instance;
        var frames = movie.MovieFrames;
        Assert.Equal(0, Alpha(frames[0]));
        // By 1.4 s frame 0 is fully in, frame 1 is still hidden and the first intro text shows.
        Run(1.4f);
        Assert.Equal(1, Alpha(frames[0]), 2);
        Assert.Equal(0, Alpha(frames[1]), 2);
        Assert.Equal(Localization.instance.Get("#MovieIntro_1"), movie.MovieText.text);

        // Without a click frame 2 would be in only after its show time (about 3.3 s); the click
        // starts the change at once.
        Click(new Vector3(640, 360, 0));
        Run(1.1f);
        Assert.Equal(0, Alpha(frames[0]), 2);
        Assert.Equal(1, Alpha(frames[1]), 2);
        Assert.Equal(Localization.instance.Get("#MovieIntro_2"), movie.MovieText.text);

        // Six more seconds bring frame 2 fully in and finish the movie, which removes
        // NewGameMovieUI.
        Run(6f);
        Assert.Equal(1, Alpha(frames[2]), 2);
        Assert.Null(GameObject.Find("NewGameMovieUI"));
        Assert.Equal(Level.LevelMode.DEFAULT, UserDataStorage.mode);
    }

    [Fact]
    public void AClickDuringAFadeMovesOnOnce()
    {
        OrthoCamera("Camera");
        IntroPrefab();
        MovieInGameStart.ShowStartMovie();
        var frames = MovieInGameStart.instance.MovieFrames;
        Run(1f);
        // Frame 0 fades in; the click ends the fade and moves on to frame 1, which then shows for twice its time.
        Click(new Vector3(640, 360, 0));
        // Frame 2 is still out 2 s after the click because frame 1's doubled show time is running.
        // By 4.2 s after the click frame 2 is in and the movie still exists, so the click moved on
        // exactly one frame.
        Run(2f);
        Assert.Equal(1, Alpha(frames[1]), 2);
        Assert.Equal(0, Alpha(frames[2]), 2);
        Run(2.2f);
        Assert.Equal(1, Alpha(frames[2]), 2);
        Assert.Equal(Localization.instance.Get("#MovieIntro_3"), MovieInGameStart.instance.MovieText.text);
        Assert.NotNull(GameObject.Find("NewGameMovieUI"));
    }

    // ---- level movies ----

    class LevelMovie
    {
        /// <summary>
        /// Handles to the movie and to the parts the asserts read: the hero sprite, the speech
        /// label and the spline camera transform.
        /// </summary>
        public MovieAtLevel movie;
        public UISprite hero;
        public UILabel speech;
        public Transform camera;
    }

    static LevelMovie BuildLevelMovie(string scene, string name)
    {
        // Loads an empty scene of the given name and sets up a ready game UI with a level timer
        // child, so the movie has a UI and timer to halt.
        Scene(scene);
        var ui = Add<UIGameBS>("UI");
        UIGameBS.Instance = ui;
        ui.ui_ready = true;
        var timer = Add<LevelTimer>("Timer", ui.gameObject);
        timer.gameObject.AddComponent<UILabel>();
        var m = NewLevelMovie(name);
        // The timer is resumed only after the first frame, so it is running when the movie starts
        // and the test can see the movie stop it.
        Host.Step(0.02f);
        LevelTimer.Resume();
        return m;
    }

    static LevelMovie NewLevelMovie(string name)
    {
        var m = new LevelMovie();
        m.movie = Add<MovieAtLevel>(name);
        var go = m.movie.gameObject;
        m.movie.mfade = Add<UISprite>("Fade", go).gameObject;
        m.hero = Add<UISprite>("Hero", go);
        m.speech = Add<UILabel>("Speech", go);
        m.speech.gameObject.AddComponent<UILocalize>();
        m.movie.widgets = new UIWidget[] { m.hero, m.speech };
        // One key per widget in order. The hero has an empty key, and the speech label is expected
        // to end up with the #speech_1 text.
        m.movie.speech_keys = new[] { "", "#speech_1" };
        m.movie.leftAppearence = new UIWidget[0];
        m.movie.skipBtn = Go("SkipBtn", go);
        m.movie.ui_camera = Add<Camera>("MovieUICamera", go);
        // The UI camera starts off; the test sees it turn on when the camera flight ends.
        m.movie.ui_camera.gameObject.SetActive(false);
        m.movie.spline_controller = Add<SplineController>("MovieCamera", go);
        m.camera = m.movie.spline_controller.transform;
        m.movie.spline_controller.points = new[] { Go("P0").transform, Go("P1").transform, Go("P2").transform };
        // Three points 10 units apart, x 0 to 20, flown in 2 s. At 1 s the camera is between 0 and
        // 20, and by 2.1 s it is at 20.
        for (int i = 0; i < 3; i++)
            m.movie.spline_controller.points[i].position = new Vector3(i * 10, 0, 0);
        m.movie.spline_controller.duration = 2;
        return m;
    }

    /// <summary>Starts the example level (scene "Level_x_5") with what the action adds, as the map starts a level.</summary>
    static void StartLevel(System.Action addMovie)
    {
        LevelScene.RegisterPrefabs();
        // The movie is added after the level is built but before the first frame, so it already
        // exists when the level starts.
        LevelInitiator.StartNormal(false);
        UserDataStorage.mode = Level.LevelMode.DEFAULT;
        LevelScene.Build("Level_x_5");
        addMovie();
        Host.Step(0.02f);
    }

    static LevelMovie StartLevelWithMovie()
    {
        LevelMovie m = null;
        // The lambda assigns m while StartLevel runs it, so m is set by the time StartLevel
        // returns.
        StartLevel(() => m = NewLevelMovie("5Movie"));
        return m;
    }

    [Fact]
    public void LevelStartPlaysItsMovieBeforeTheBattle()
    {
        var m = StartLevelWithMovie();
        // The hero shows by 3.2 s while the game UI is held not ready. By 12.7 s the movie has
        // ended, the UI is ready and 5Movie is no longer registered.
        Run(3.2f);
        Assert.True(m.hero.gameObject.activeSelf);
        Assert.False(UIGameBS.Instance.ui_ready);
        Run(9.5f);
        Assert.True(UIGameBS.Instance.ui_ready);
        Assert.Null(Movie.GetMovie("5Movie"));
    }

    [Fact]
    public void LevelStartDropsAMovieAlreadySeen()
    {
        // Recording movie 5 as complete before the level starts makes the level drop 5Movie and
        // have the UI ready within 0.1 s.
        UserDataStorage.AddMovieComplete(5);
        StartLevelWithMovie();
        Assert.Null(Movie.GetMovie("5Movie"));
        Run(0.1f);
        Assert.True(UIGameBS.Instance.ui_ready);
    }

    [Fact]
    public void LevelMoviePlaysWidgetsWithTimerHaltedAndSkipRecordsItSeen()
    {
        var m = BuildLevelMovie("Level_x_5", "5Movie");
        Movie.StartMovie("5Movie");
        // Right after StartMovie the timer still runs; it counts as stopped only once frames have
        // passed.
        Assert.False(LevelTimer.Stopped());
        Run(1f);
        Assert.True(LevelTimer.Stopped());
        // Timeline checked below: the camera reaches x 20 and the UI camera turns on by 2.1 s. The
        // hero appears between 2.1 and 3.1 s, and the speech between 3.1 and 4.2 s.
        Assert.True(m.camera.position.x > 0 && m.camera.position.x < 20);
        Run(1.1f);
        Assert.True(m.movie.ui_camera.gameObject.activeSelf);
        Assert.Equal(20, m.camera.position.x, 3);
        Assert.False(m.hero.gameObject.activeSelf);
        Run(1f);
        Assert.True(m.hero.gameObject.activeSelf);
        Assert.False(m.speech.gameObject.activeSelf);
        Run(1.1f);
        Assert.True(m.speech.gameObject.activeSelf);
        Assert.Equal(Localization.instance.Get("#speech_1"), m.speech.text);
        Assert.False(UserDataStorage.IsMovieComplete(5));

        // A click once the widgets show skips the movie: level 5 is recorded as seen and the movie
        // is gone.
        Click(new Vector3(10, 10, 0));
        Assert.True(UserDataStorage.IsMovieComplete(5));
        Assert.Null(Movie.GetMovie("5Movie"));
    }

    [Fact]
    public void SkippingTheLastLevelSceneRecordsItSeen()
    {
        Scene("Level_x_7");
        var movie = Add<MovieAtLastLevel>("7Movie");
        movie.mfade = Go("Fade", movie.gameObject);
        movie.widgets = new UIWidget[0];
        movie.skipBtn = Go("SkipBtn", movie.gameObject);
        Host.Step(0.02f);
        Movie.StartMovie("7Movie");
        // ButtonClick is sent with the skip button as its argument, taking the button path without
        // any mouse input.
        movie.SendMessage("ButtonClick", movie.skipBtn);
        Assert.True(UserDataStorage.IsMovieComplete(7));
        Assert.Null(Movie.GetMovie("7Movie"));
    }

    [Fact]
    public void LevelMovieWatchedThroughIsShownAndClicksBeforeTheWidgetsDoNotSkip()
    {
        var m = BuildLevelMovie("Level_x_6", "6Movie");
        Movie.StartMovie("6Movie");
        // A click right after the start, before any widget shows, does not skip: the movie is
        // still registered.
        Click(new Vector3(10, 10, 0));
        Assert.NotNull(Movie.GetMovie("6Movie"));
        // Watched through over 12.5 s, the movie records level 6 as seen, keeps IsShown true and
        // turns the fade off.
        Run(12.5f);
        Assert.True(m.movie.IsShown);
        Assert.True(UserDataStorage.IsMovieComplete(6));
        Assert.False(m.movie.mfade.activeSelf);
    }

    [Fact]
    public void StandartMovieFliesTheCameraThenShowsTheUIAndEnds()
    {
        StandartMovie movie = null;
        StartLevel(() => {
            movie = Add<StandartMovie>("StandartMovie");
            movie.spline_controller = Add<SplineController>("Cam", movie.gameObject);
            // Two points, (0,0,0) and (0,8,0), flown in 1 s. At 0.5 s the camera is between them
            // and the UI is not ready. By 1.1 s it is at y 8, the movie has stopped and is
            // unregistered, and the UI is ready.
            movie.spline_controller.points = new[] { Go("A").transform, Go("B").transform };
            movie.spline_controller.points[1].position = new Vector3(0, 8, 0);
            movie.spline_controller.duration = 1;
        });
        var ui = UIGameBS.Instance;
        Run(0.5f);
        Assert.True(StandartMovie.IsPlaying());
        Assert.False(ui.ui_ready);
        float y = movie.spline_controller.transform.position.y;
        Assert.True(y > 0 && y < 8);
        Run(0.6f);
        Assert.False(StandartMovie.IsPlaying());
        Assert.True(ui.ui_ready);
        Assert.Equal(8, movie.spline_controller.transform.position.y, 3);
        Assert.Null(Movie.GetMovie("StandartMovie"));
    }

    // ---- text effects ----

    static UILabel Label(string name)
    {
        var label = Add<UILabel>(name);
        // Scale 2 lets the effects be seen growing the label from 0 back to its own scale.
        label.transform.localScale = new Vector3(2, 2, 1);
        return label;
    }

    [Fact]
    public void SparksTextScalesTheTextInBesideASparkThenCallsBack()
    {
        var parent = Go("Panel");
        var label = Label("Title");
        label.transform.parent = parent.transform;
        // The label starts inactive; the effect turns it on.
        label.gameObject.active = false;
        var spark = Go("SparkPrefab");
        int calls = 0;

        // The effect sets the text, activates the label at x scale 0 and moves the spark to layer
        // 8. It also places a copy named spark under the label's parent at z -5. After 0.32 s the
        // scale is back at 2 and the callback has run once.
        EffectsScript.ShowSparksText(label.gameObject, spark, "Victory", () => calls++);
        Assert.True(label.gameObject.active);
        Assert.Equal("Victory", label.text);
        Assert.Equal(0, label.transform.localScale.x);
        Assert.Equal(8, spark.layer);
        var copy = parent.transform.Find("spark");
        Assert.NotNull(copy);
        Assert.Equal(-5, copy.position.z, 3);

        Run(0.32f);
        Assert.Equal(2, label.transform.localScale.x, 3);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void TextScaleAndScaleAppearanceGrowToTheirScaleThenCallBack()
    {
        var label = Label("Text");
        var panel = Label("Panel");
        int calls = 0;
        EffectsScript.ShowTextScale(label.gameObject, "Go", () => calls++);
        // The callbacks add 1 and 10 so the sum shows which ran: 0 at 0.3 s and 11 at 0.52 s means
        // each ran exactly once.
        EffectsScript.ShowScaleAppearance(panel.gameObject, () => calls += 10);
        Run(0.3f);
        Assert.Equal(0, calls);
        Run(0.22f);
        Assert.Equal(11, calls);
        Assert.Equal("Go", label.text);
        Assert.Equal(2, label.transform.localScale.y, 3);
        Assert.Equal(2, panel.transform.localScale.y, 3);
    }

    [Fact]
    public void WriteTextShowsLettersOneByOneThenCallsBack()
    {
        var label = Label("Text");
        bool done = false;
        EffectsScript.WriteTextInFieldWithEffect(label.gameObject, "Hello", () => done = true);
        // Two frames of 0.021 s show He; 0.1 s more in 0.021 s steps brings the rest of Hello and
        // the callback.
        Host.Step(0.021f);
        Host.Step(0.021f);
        Assert.Equal("He", label.text);
        Assert.False(done);
        Run(0.1f, 0.021f);
        Assert.Equal("Hello", label.text);
        Assert.True(done);
    }

    [Fact]
    public void EffectsWithNoTargetStillCallBack()
    {
        int calls = 0;
        // With a null target each effect still runs its callback before any frame is stepped,
        // giving 3 calls.
        EffectsScript.ShowSparksText(null, null, "x", () => calls++);
        EffectsScript.ShowTextScale(null, "x", () => calls++);
        EffectsScript.WriteTextInFieldWithEffect(null, "x", () => calls++);
        Assert.Equal(3, calls);
    }

    // ---- in-level texts ----

    [Fact]
    public void FirstCaptureTextFadesInThenOutAgain()
    {
        var label = Add<UILabel>("FirstCaptureText");
        label.gameObject.AddComponent<FirstCaptureTextBS>();
        // After its first frame the label is hidden until Show. It then reaches full alpha within
        // 1.1 s and is back at 0 by 5.2 s.
        Host.Step(0.02f);
        Assert.False(label.gameObject.active);

        FirstCaptureTextBS.Show("First capture!");
        Assert.True(label.gameObject.active);
        Assert.Equal("First capture!", label.text);
        Run(1.1f);
        Assert.Equal(1, label.alpha, 2);
        Run(4.1f);
        Assert.Equal(0, label.alpha, 2);
    }

    [Fact]
    public void RightOrWrongTextShowsInItsColorAndHidesAfterTwoSeconds()
    {
        var label = Add<UILabel>("CorrectWrongText");
        var text = label.gameObject.AddComponent<CorrectWrongText>();
        Host.Step(0.02f);
        // Alpha starts at 0 after the first frame.
        Assert.Equal(0, label.alpha);

        // Wrong and then right are shown at once. The wrong call sets the component's wrong_color;
        // the later call replaces the text, and alpha holds at 1 until just over 2 s pass.
        CorrectWrongText.ShowCorrect(false);
        Assert.Equal(Localization.instance.Get("#wrong"), label.text);
        Assert.Equal(text.wrong_color, label.color);
        CorrectWrongText.ShowCorrect(true);
        Assert.Equal(Localization.instance.Get("#correct"), label.text);
        Assert.Equal(1, label.alpha);
        Run(2.05f);
        Assert.Equal(0, label.alpha);
    }

    // ---- the flow puzzle ----

    static Obstacle Thing(string name, Tile tile)
    {
        // The test sees whether the obstacle was used by reading whether its sprite or collider is
        // still enabled.
        var thing = Add<Obstacle>(name, tile.gameObject);
        thing.gameObject.AddComponent<UISprite>();
        thing.gameObject.AddComponent<BoxCollider>();
        return thing;
    }

    /// <summary>Tiles 1 unit wide along x at 0..4: a crystal on 1, an obstacle on 2, a destination on 3.</summary>
    static Tile[] Field()
    {
        OrthoCamera("MainCamera");
        // The test finds CrystalStateTf by name to read the crystal count.
        Add<UILabel>("CrystalStateTf");
        Add<MainFieldController>("Field");
        var tiles = new Tile[5];
        for (int i = 0; i < tiles.Length; i++) {
            tiles[i] = Add<Tile>("Tile" + i);
            tiles[i].transform.position = new Vector3(i, 0, 0);
            tiles[i].transform.localScale = new Vector3(1, 1, 1);
        }
        // Crystal and rock are both Obstacle components; which is which comes only from the tile
        // field each is put in.
        tiles[1].resource = Thing("Crystal", tiles[1]);
        tiles[2].obstacle = Thing("Rock", tiles[2]);
        tiles[3].destination = Add<Destination>("Home", tiles[3].gameObject);
        return tiles;
    }

    static PlayerController Piece(Vector3 at)
    {
        // In the tests, tiles on the piece's path read Marked 3 and cleared tiles read 0.
        var piece = Add<PlayerController>("Piece_3");
        piece.transform.position = at;
        Host.Step(0.02f);
        return piece;
    }

    /// <summary>Presses the piece (ButtonListener's message) and drags over the tiles; then lets go if asked.</summary>
    static void Drag(PlayerController piece, bool release, params Tile[] over)
    {
        // ButtonMouseDown is sent directly, then the mouse is held over each tile for one frame.
        // The release on the last tile needs at least one tile in over.
        piece.gameObject.SendMessage("ButtonMouseDown", piece.gameObject);
        foreach (var tile in over) {
            Host.Mouse(Camera.main.WorldToScreenPoint(tile.transform.position), true);
            Host.Step(0.02f);
        }
        if (release) {
            Host.Mouse(Camera.main.WorldToScreenPoint(over[over.Length - 1].transform.position), false);
            Host.Step(0.02f);
        }
    }

    [Fact]
    public void PathToADestinationCollectsTheCrystalAndSpendsItOnTheObstacle()
    {
        var tiles = Field();
        var piece = Piece(tiles[0].transform.position);
        // Path 0-1-2-3 picks up the crystal on 1, spends it on the rock on 2 and ends at the
        // destination on 3. Resources are back at 0, the crystal sprite and rock collider are off,
        // tiles 0-3 are marked, the piece is at x 3 and tile 4 is untouched.
        Drag(piece, true, tiles[0], tiles[1], tiles[2], tiles[3]);

        Assert.Equal(0, FlowLevelData.resources);
        Assert.Equal("0", GameObject.Find("CrystalStateTf").GetComponent<UILabel>().text);
        Assert.False(tiles[1].resource.GetComponent<UISprite>().enabled);
        Assert.False(tiles[2].obstacle.GetComponent<BoxCollider>().enabled);
        Assert.All(new[] { tiles[0], tiles[1], tiles[2], tiles[3] }, t => Assert.Equal(3, t.Marked));
        Assert.Equal(3, piece.transform.position.x, 3);
        Assert.Equal(0, tiles[4].Marked);
    }

    [Fact]
    public void PathWithoutADestinationClears()
    {
        var tiles = Field();
        // The piece starts off the field at (4, 3). While the drag over tiles 1 and 4 is held,
        // tile 4 is marked and the piece sits at y 0.
        var piece = Piece(new Vector3(4, 3, 0));
        Drag(piece, false, tiles[1], tiles[4]);
        Assert.Equal(3, tiles[4].Marked);
        Assert.Equal(0, piece.transform.position.y, 3);

        // Releasing on tile 4, which has no destination, clears the path and the marks and returns
        // the piece to y 3 with no crystal kept.
        Host.Mouse(Camera.main.WorldToScreenPoint(tiles[4].transform.position), false);
        Host.Step(0.02f);
        Assert.Empty(piece.path);
        Assert.Equal(0, tiles[4].Marked);
        Assert.Equal(3, piece.transform.position.y, 3);
        Assert.Equal(0, FlowLevelData.resources);

        // A path that reaches the destination over the obstacle before the crystal clears, and takes nothing.
        Drag(piece, true, tiles[2], tiles[1], tiles[3]);
        Assert.Empty(piece.path);
        Assert.Equal(0, FlowLevelData.resources);
        // Both sprites stay enabled, so neither the crystal nor the rock was used.
        Assert.True(tiles[1].resource.GetComponent<UISprite>().enabled);
        Assert.True(tiles[2].obstacle.GetComponent<UISprite>().enabled);
    }
}
