/*
 * Builds UI windows from code under a "Windows" root, seen by an orthographic camera, and drives
 * them with clicks, static show calls and frames to check the window queue, labels, rewards and
 * scene changes. Node and Add create child paths on demand, Button gives each clickable its own x
 * so raycasts hit one collider, and Click presses and releases on two frames. Begin adds the
 * WindowManager after the windows, then Settle steps a frame and finishes all HOTween tweens so
 * each assertion sees a window's final state. User data is loaded after TestBase's reset, so
 * money, exp and clicked rewards start from the stored user in each test.
 */
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

/// <summary>
/// Windows, buttons, prices and panels. Each test builds the windows it needs below a
/// WindowManager object, seen by an orthographic UI camera where one world unit is one pixel.
/// </summary>
public class WindowTests : TestBase
{
    /// <summary>
    /// Root that every window is built under; Build replaces it when the map scene loads.
    /// </summary>
    GameObject root;
    Camera cam;
    /// <summary>
    /// Count of buttons made in this test; each new test instance starts at 0.
    /// </summary>
    int buttons;

    public WindowTests()
    {
        // Runs after TestBase's constructor, so the user is loaded into the freshly restored
        // statics.
        UserDataStorage.LoadUser();
        Build();
    }

    void Build()
    {
        root = new GameObject("Windows");
        cam = new GameObject("Camera").AddComponent<Camera>();
        cam.orthographic = true;
        // An orthographic size of 360 shows 360 units above and below the centre, so at one unit
        // per pixel the view is 720 pixels high.
        cam.orthographicSize = 360;
        // Placed at z = -100 looking along +z, so windows at z = 0 are in front of it.
        cam.transform.position = new Vector3(0, 0, -100);
    }

    // ---- scene building

    static GameObject Node(GameObject parent, string path)
    {
        // Each segment reuses a child of that name if it exists and creates it otherwise, so
        // "RewardPrice/crystal" and then "RewardPrice/reward_price_tf" share one RewardPrice node.
        foreach (string name in path.Split('/')) {
            Transform found = parent.transform.Find(name);
            if (found == null) {
                found = new GameObject(name).transform;
                found.parent = parent.transform;
            }
            parent = found.gameObject;
        }
        // Returns the last node of the path.
        return parent;
    }

    static T Add<T>(GameObject parent, string path) where T : Component
    {
        // Calling it twice on the same path adds a second component to the same object.
        return Node(parent, path).AddComponent<T>();
    }

    // A clickable child, each at its own place so no two overlap.
    GameObject Button(GameObject parent, string path)
    {
        GameObject go = Node(parent, path);
        // The collider makes the object hit by the click raycast.
        go.AddComponent<BoxCollider>();
        // Buttons advance 20 units each from -580: the first is at -580, the second at -560, and
        // so on, so no two share a point.
        go.transform.localPosition = new Vector3(++buttons * 20 - 600, 0, 0);
        return go;
    }

    void Click(GameObject go)
    {
        // Clicks aim at the button's world position through the UI camera, not the main camera.
        Vector3 p = cam.WorldToScreenPoint(go.transform.position);
        Host.Mouse(p, true);
        Host.Step(0.02f);
        // Press and release come in separate frames at the same point.
        Host.Mouse(p, false);
        Host.Step(0.02f);
    }

    // Adds the manager (after its windows, as in a scene), starts everything and ends every motion.
    void Begin()
    {
        root.AddComponent<WindowManager>();
        // One frame starts the windows and manager, then every tween is ended.
        Settle();
    }

    static void Settle()
    {
        // One frame so that newly added scripts run before tweens are finished.
        Host.Step(0.02f);
        // HOTween.Complete returns how many tweens it finished; looping until it returns 0 also
        // ends any tween begun as earlier ones ended.
        while (HOTween.Complete() > 0) { }
    }

    static string Loc(string key) { return Localization.instance.Get(key); }

    /// <summary>
    /// The path is relative to the window, e.g. "FreeBtn/Label".
    /// </summary>
    static string Text(BaseWindowScript w, string path) { return w.transform.Find(path).GetComponent<UILabel>().text; }

    DailyWindowScript Daily()
    {
        GameObject w = Node(root, "DailyWindow");
        // Labels the daily window writes to: title, text, bonus and the free button's caption.
        foreach (string l in new[] { "titleTF", "textTF", "bonusTF", "FreeBtn/Label" })
            Add<UILabel>(w, l);
        Add<UISprite>(w, "ArrowlSpr");
        Add<UISprite>(w, "crystalSpr");
        Button(w, "BtnClose");
        Button(w, "FreeBtn");
        // The script is added last, after every child it looks up exists.
        return w.AddComponent<DailyWindowScript>();
    }

    ErrorWindowScript Error()
    {
        GameObject w = Node(root, "ErrorWindow");
        Button(w, "BtnClose");
        Button(w, "OkBtn");
        // The script's label fields are set before any frame runs, so it sees them on its first
        // update.
        ErrorWindowScript e = w.AddComponent<ErrorWindowScript>();
        e.ErrorTitle = Add<UILabel>(w, "Title");
        e.ErorDescr = Add<UILabel>(w, "Descr");
        e.ErrorBtnlabel = Add<UILabel>(w, "OkBtn/Label");
        return e;
    }

    T Plain<T>(string name) where T : BaseWindowScript
    {
        // A window with only a close button.
        GameObject w = Node(root, name);
        Button(w, "BtnClose");
        return w.AddComponent<T>();
    }

    FreeRewardWindowScript FreeReward(string name = "FreeRewardWindow")
    {
        GameObject w = Node(root, name);
        // Each entry is "button name:reward name"; the reward name is what RewardBtnScript uses.
        string[] rewards = { "FlurryBtn:watch_video", "TapjoyBtn:tap_joy", "FacebookBtn:facebook_post", "EmailBtn:invite_friend",
                             "LikeBtn:facebook_group", "TwitterBtn:twitter" };
        foreach (string r in rewards) {
            string[] p = r.Split(':');
            GameObject b = Node(w, p[0]);
            // Price sprite and label share the RewardPrice node of each button.
            Add<UISprite>(b, "RewardPrice/crystal");
            Add<UILabel>(b, "RewardPrice/reward_price_tf");
            // The clickable part is "Image Button", with a UIImageButton that the tests expect to
            // be disabled once a reward is granted.
            Button(b, "Image Button").AddComponent<UIImageButton>();
            b.AddComponent<RewardBtnScript>().reward_name = p[1];
        }
        // A starting height of 400 that the window resizes by store, to 300 or 150 in the layout
        // test.
        Node(w, "BackgroundPanel").transform.localScale = new Vector3(1, 400, 1);
        Button(w, "BtnClose");
        FreeRewardWindowScript f = w.AddComponent<FreeRewardWindowScript>();
        GameObject fab = new GameObject("FlyingReward");
        // The template is inactive and registered with Host as the "FlyingReward" prefab; spawned
        // copies are told apart by their "(Clone)" suffix.
        fab.active = false;
        fab.AddComponent<FlyingReward>();
        Add<UILabel>(fab, "Label");
        Host.Prefab("FlyingReward", fab);
        f.flyingRewardFab = fab;
        return f;
    }

    TutorialWindowScript Tutorial()
    {
        GameObject w = Node(root, "TutorialWindow");
        GameObject bottom = Node(w, "From_Bottom_Objects");
        Add<UILabel>(bottom, "TutorialTitle_TF");
        Add<UILabel>(bottom, "TutorialDescr_TF");
        Button(bottom, "OkBtn");
        Button(bottom, "BtnClose");
        TutorialWindowScript t = w.AddComponent<TutorialWindowScript>();
        // The container the window slides up and down; the tutorial test measures its local y.
        t.downPositionContainer = bottom.transform;
        // The "Hand" child is the object whose activation is delayed.
        t.childs_to_delay_activate = new[] { Node(w, "Hand") };
        return t;
    }

    /// <summary>
    /// Stars and crystals are summed so that reward checks do not depend on which currency a button
    /// pays in.
    /// </summary>
    static float Money() { return UserDataStorage.stars + UserDataStorage.crystals; }

    static PriceBS Price(GameObject parent, string path)
    {
        PriceBS p = Add<PriceBS>(parent, path);
        // Label, star and crystal parts the price component is given.
        p._txt = Add<UILabel>(p.gameObject, "Txt");
        p._star = Node(p.gameObject, "Star");
        p._crystal = Node(p.gameObject, "Crystal");
        return p;
    }

    /// <summary>
    /// Both the window's flag and its object's active state must be set.
    /// </summary>
    static bool Shown(BaseWindowScript w) { return w.isShown && w.gameObject.active; }

    // ---- reward pop-ups

    [Fact]
    public void DailyPopUpsFillTheirTextsAndIconThenClose()
    {
        DailyWindowScript w = Daily();
        Begin();
        // Begin leaves a window inactive until something shows it.
        Assert.False(w.gameObject.active);

        DailyWindowScript.ShowDailyBonus();
        // Settling finishes the opening tween before the texts and sprites are checked.
        Settle();
        Assert.True(Shown(w));
        Assert.Equal(Loc("#DailyBonusTitle"), Text(w, "titleTF"));
        Assert.Equal(Loc("#DailyBonusMessage"), Text(w, "textTF"));
        Assert.Equal("+" + UserDataStorage.GetDailyBonus(), Text(w, "bonusTF"));
        Assert.Equal(Loc("#TakeIt"), Text(w, "FreeBtn/Label"));
        Assert.True(w.transform.Find("crystalSpr").GetComponent<UISprite>().enabled);
        // The daily bonus shows the crystal sprite and hides the arrow.
        Assert.False(w.transform.Find("ArrowlSpr").GetComponent<UISprite>().enabled);

        // While it shows, the next pop-up rewrites it in place instead of queueing it again.
        DailyWindowScript.ShowAllModesCompletedBonus(31);
        // Still one queue entry: the mastered-level bonus reused the open window.
        Assert.Single(WindowManager.instance.windowsQueue);
        // Level 31 gives 3 stars in its default mode: 3 x 5 = 15 crystals, doubled.
        Assert.Equal("+30", Text(w, "bonusTF"));
        // The level name is placed into the message at "%lev_name%".
        Assert.Equal(Loc("#LevelMasteredDescr").Replace("%lev_name%", Loc("#name_level_31")), Text(w, "textTF"));
        DailyWindowScript.ShowSponsorBonus(7);
        // The sponsor bonus shows its amount as given, with a plus sign.
        Assert.Equal("+7", Text(w, "bonusTF"));
        Assert.Equal(Loc("#SponsorWindowTitle"), Text(w, "titleTF"));

        // Util.GetChildByName finds the free button among the window's children.
        Click(Util.GetChildByName(w.transform, "FreeBtn"));
        Settle();
        Assert.False(w.gameObject.active);
        // Closing removes the window from the queue as well as hiding it.
        Assert.Empty(WindowManager.instance.windowsQueue);
    }

    // ---- WindowManager and BaseWindowScript rules

    [Fact]
    public void QueuedWindowsWaitTheirTurnAndAtOnceWindowsOpenInFront()
    {
        NoMoneyWindowScript noMoney = Plain<NoMoneyWindowScript>("NoMoneyWindow");
        BankWindowScript bank = Plain<BankWindowScript>("BankWindow");
        ErrorWindowScript error = Error();
        GameObject fade = new GameObject("Fade");
        bank.fade = fade;
        Begin();

        WindowManager.ShowWindow("BankWindow");
        // Passing true twice still queues the window only once, behind the bank.
        WindowManager.ShowWindow("NoMoneyWindow", true);
        WindowManager.ShowWindow("NoMoneyWindow", true);
        Settle();
        Assert.True(Shown(bank));
        // The bank's fade object is switched on while the bank shows.
        Assert.True(fade.active);
        Assert.False(noMoney.isShown);
        // Queue order: the open bank first, then the waiting no-money window.
        Assert.Equal(new BaseWindowScript[] { bank, noMoney }, WindowManager.instance.windowsQueue);

        ErrorWindowScript.ShowErrorWindow(ErrorWindowScript.ERROR_TYPE.NO_ADS_AVAILABLE);
        Settle();
        Assert.True(Shown(error) && Shown(bank));
        // The error window jumps to the front while the bank stays open beneath it.
        Assert.Same(error, WindowManager.instance.windowsQueue[0]);

        // The bank's close button is under the error window's; each closes only its own window.
        Click(Util.GetChildByName(error.transform, "OkBtn"));
        Settle();
        Assert.False(error.gameObject.active);
        // With the bank still open, closing the error does not release the queued window.
        Assert.False(noMoney.isShown);
        Click(Util.GetChildByName(bank.transform, "BtnClose"));
        Settle();
        Assert.False(bank.gameObject.active);
        // Closing the bank switches its fade off and opens the next queued window.
        Assert.False(fade.active);
        Assert.True(Shown(noMoney));

        WindowManager.CloseAllWindows();
        Settle();
        Assert.False(noMoney.gameObject.active);
        // CloseAllWindows also empties the queue, including the waiting window.
        Assert.Empty(WindowManager.instance.windowsQueue);
    }

    [Fact]
    public void PauseWindowPausesWhileOpenAndGameOverListsTheRows()
    {
        PauseWindowScript pause = Plain<PauseWindowScript>("PauseWindow");
        GameOverWindowScript over = Plain<GameOverWindowScript>("GameOverWindow");
        Add<UILabel>(over.gameObject, "titleTF");
        Add<UILabel>(over.gameObject, "linesTF");
        Begin();

        pause.Show();
        Settle();
        // Showing the pause window sets the global pause flag, and closing it clears it.
        Assert.True(PauseBS.Pause);
        Click(Util.GetChildByName(pause.transform, "BtnClose"));
        Settle();
        Assert.False(PauseBS.Pause);
        Assert.False(pause.gameObject.active);

        // A lost game, with a plain row and a row flagged true.
        over.winner = false;
        over.AddLineData("Killed", "10", 120);
        over.AddLineData("Total", "", 250, true);
        over.Show();
        Settle();
        Assert.Equal(Loc("#Defeat"), Text(over, "titleTF"));
        // The expected text is the literal result for these two rows, including the blank line
        // before the flagged row.
        Assert.Equal("Killed 10 0\n\nTotal  0\n", Text(over, "linesTF"));
        // Host is given a map scene with an empty build so that the close button's level load can
        // complete.
        Host.Scene(SceneManager.LOCATIONS_SCENE, () => { });
        Click(Util.GetChildByName(over.transform, "BtnClose"));
        // Closing the game-over window loads the map.
        Assert.Equal(SceneManager.LOCATIONS_SCENE, Application.loadedLevelName);
    }

    // ---- free rewards

    [Fact]
    public void FreeRewardLayoutFollowsTheStore()
    {
        FreeRewardWindowScript play = FreeReward("Play");
        // A step lays out the first window while isAmazon is still false after the reset.
        Host.Step(0.02f);
        NUserData.isAmazon = true;
        // The second window is built with the store flag set, so the two layouts can be compared.
        FreeRewardWindowScript amazon = FreeReward("Amazon");
        Host.Step(0.02f);

        // On the default store the video button is gone and the offers button stays.
        Assert.Null(play.transform.Find("FlurryBtn"));
        Assert.NotNull(play.transform.Find("TapjoyBtn"));
        Assert.Equal(130, play.transform.Find("TwitterBtn").localPosition.y);
        Assert.Equal(300, play.transform.Find("BackgroundPanel").localScale.y);
        // On the Amazon store the offers button goes, the email button moves to y 390 and the
        // background shrinks to 150.
        Assert.Null(amazon.transform.Find("TapjoyBtn"));
        Assert.Equal(390, amazon.transform.Find("EmailBtn").localPosition.y);
        Assert.Equal(150, amazon.transform.Find("BackgroundPanel").localScale.y);

        RewardBtnScript twitter = play.transform.Find("TwitterBtn").GetComponent<RewardBtnScript>();
        // The button's reward comes from RewardData by its reward name, and its label shows it
        // with a plus sign.
        Assert.Equal(RewardData.getRewardValueByName("twitter"), twitter.reward);
        Assert.Equal("+" + twitter.reward, twitter.transform.Find("RewardPrice/reward_price_tf").GetComponent<UILabel>().text);
        // The crystal icon is shown only when the reward is paid in crystals.
        Assert.Equal(twitter.money_type == UserDataStorage.MoneyType.CRYSTAL, twitter.transform.Find("RewardPrice/crystal").gameObject.active);
    }

    [Theory]
    [InlineData("TwitterBtn", "Etcetera: web view")]
    [InlineData("EmailBtn", "Etcetera: e-mail")]
    public void SocialRewardIsGrantedOnceAfterThreeSeconds(string button, string logged)
    {
        FreeRewardWindowScript w = FreeReward();
        Begin();
        WindowManager.ShowWindow("FreeRewardWindow", true);
        Settle();
        RewardBtnScript reward = w.transform.Find(button).GetComponent<RewardBtnScript>();
        GameObject image = reward.transform.Find("Image Button").gameObject;
        float money = Money();

        Click(image);
        // Each button logs its own action on the click, matched by the prefix from the test data.
        Assert.Contains(Host.Log, l => l.StartsWith(logged));
        // 2.5 s of 0.02 s frames (125 frames) passes without any reward.
        Run(2.5f);
        Assert.Equal(money, Money());
        // One more second, 3.5 s in all, and the reward has been paid once.
        Run(1);
        Assert.Equal(money + reward.reward, Money());
        Assert.True(UserDataStorage.HasClickedFreeReward(reward.reward_name));
        // Once granted, the button is disabled, its price turns grey and a FlyingReward clone
        // shows the amount.
        Assert.False(image.GetComponent<UIImageButton>().enabled);
        Assert.Equal(Color.gray, reward.transform.Find("RewardPrice/reward_price_tf").GetComponent<UILabel>().color);
        FlyingReward flying = Object.FindObjectsOfType(typeof(FlyingReward)).Cast<FlyingReward>().Single(f => f.name.EndsWith("(Clone)"));
        Assert.Equal("+" + reward.reward, flying.GetComponentsInChildren<UILabel>()[0].text);

        // A second click after 4 s adds nothing.
        Click(image);
        Run(4);
        Assert.Equal(money + reward.reward, Money());
    }

    [Fact]
    public void OffersAndSocialLoginGrantNothingAndNoInternetOpensTheError()
    {
        FreeRewardWindowScript w = FreeReward();
        ErrorWindowScript error = Error();
        // The SponsorPay object handles the offers button, which logs that there are no offers.
        new GameObject("SponsorPay").AddComponent<SponsorPaySDKDemo>();
        Begin();
        WindowManager.ShowWindow("FreeRewardWindow", true);
        Settle();
        float money = Money();

        GameObject offers = w.transform.Find("TapjoyBtn/Image Button").gameObject;
        Click(offers);
        Assert.Contains("SponsorPay: offer wall (no offers)", Host.Log);
        GameObject facebook = w.transform.Find("FacebookBtn/Image Button").gameObject;
        Click(facebook);
        // The Facebook login fails, which raises an alert with the localized title and message.
        Run(4);
        Assert.Contains(Host.Log, l => l.StartsWith("Etcetera: alert " + Loc("#ErrorTitle") + ": " + Loc("#FacebookLoginFailed")));
        // Neither failed action disables its button or pays anything.
        Assert.True(offers.GetComponent<UIImageButton>().enabled && facebook.GetComponent<UIImageButton>().enabled);
        Assert.Equal(money, Money());

        // With no network the Twitter click opens the error window instead of the web view.
        Host.Reachability = NetworkReachability.NotReachable;
        Click(w.transform.Find("TwitterBtn/Image Button").gameObject);
        Settle();
        Assert.True(Shown(error));
        Assert.Equal(Loc("#error_no_inet_descr"), error.ErorDescr.text);
        Run(4);
        // Nothing is paid after the error either.
        Assert.Equal(money, Money());
    }

    // ---- error window

    [Fact]
    public void ErrorWindowPerTypeDropsASecondErrorAndRestartQuits()
    {
        // On the map, an error closes the open windows first.
        Host.Scene(SceneManager.LOCATIONS_SCENE, Build);
        // Loading the map runs Build through the scene action, so the root and camera are new
        // before the windows below are made.
        Application.LoadLevel(SceneManager.LOCATIONS_SCENE);
        NoMoneyWindowScript other = Plain<NoMoneyWindowScript>("NoMoneyWindow");
        ErrorWindowScript w = Error();
        Begin();
        WindowManager.ShowWindow("NoMoneyWindow");
        Settle();

        ErrorWindowScript.ShowErrorWindow(ErrorWindowScript.ERROR_TYPE.NO_VIDEO_AVAILABLE);
        Settle();
        Assert.True(Shown(w));
        // On the map the error closes the open no-money window before showing itself.
        Assert.False(other.isShown);
        Assert.Equal(Loc("#error_window_title"), w.ErrorTitle.text);
        Assert.Equal(Loc("#error_no_video_desrc"), w.ErorDescr.text);
        Assert.Equal(Loc("#Ok"), w.ErrorBtnlabel.text);

        ErrorWindowScript.ShowErrorWindow(ErrorWindowScript.ERROR_TYPE.PURCHASE_FAILED);
        // A second error while one is open is dropped; the first description stays.
        Assert.Equal(Loc("#error_no_video_desrc"), w.ErorDescr.text);
        Click(Util.GetChildByName(w.transform, "OkBtn"));
        Settle();
        Assert.False(w.gameObject.active);
        // The OK button of an ordinary error only closes the window.
        Assert.False(Host.QuitCalled);

        // Raised while the device still reports a route (a server that does not answer).
        ErrorWindowScript.ShowErrorWindow(ErrorWindowScript.ERROR_TYPE.NO_INTERNET);
        Settle();
        Assert.Equal(Loc("#error_no_inet_descr"), w.ErorDescr.text);
        // A no-internet error relabels the button to restart the game.
        Assert.Equal(Loc("#restart_game"), w.ErrorBtnlabel.text);
        Click(Util.GetChildByName(w.transform, "OkBtn"));
        // Clicking it quits the application.
        Assert.True(Host.QuitCalled);
    }

    // ---- tutorial window

    [Fact]
    public void LabTutorialShowsOnceAndLabDescriptionLeadsToTheLab()
    {
        TutorialWindowScript t = Tutorial();
        Begin();
        // Begin registers the tutorial window with SceneManager.
        Assert.Same(t, SceneManager.tutorWindow);
        UserDataStorage.isFirstInLab = true;

        t.showTutorWindow("lab");
        Host.Step(0.02f);
        // After one frame the hand is still inactive; it is switched on only once the tweens
        // finish.
        Assert.False(t.childs_to_delay_activate[0].active);
        Settle();
        Assert.True(Shown(t));
        Assert.True(t.childs_to_delay_activate[0].active);
        Assert.Equal(Loc("#lab_tutorial_descr"), t.transform.Find("From_Bottom_Objects/TutorialDescr_TF").GetComponent<UILabel>().text);
        // The container's resting position while the tutorial shows.
        Vector3 rest = t.downPositionContainer.localPosition;
        Click(Util.GetChildByName(t.downPositionContainer, "OkBtn"));
        Settle();
        Assert.False(t.gameObject.active);
        // Closing slides the container 600 units down from rest.
        Assert.Equal(rest.y - 600, t.downPositionContainer.localPosition.y);

        t.showTutorWindow("lab");
        Settle();
        // With the lab tutorial already seen, a second request shows nothing.
        Assert.False(t.isShown);

        Host.Scene(SceneManager.LABORATORY_SCENE, () => { });
        // The description variant is asked for with true, so it shows again and brings the
        // container back to rest.
        t.showTutorWindow("lab_descr", true);
        Settle();
        Assert.Equal(rest, t.downPositionContainer.localPosition);
        Click(Util.GetChildByName(t.downPositionContainer, "OkBtn"));
        // Its OK button loads the laboratory scene and updates SceneManager.curScene.
        Assert.Equal(SceneManager.LABORATORY_SCENE, Application.loadedLevelName);
        Assert.Equal(SceneManager.Scene.LABORATORY, SceneManager.curScene);
    }

    // ---- panels and badges

    ItemInfo Info()
    {
        GameObject panel = Node(root, "ItemInfoPanel");
        ItemInfo info = panel.AddComponent<ItemInfo>();
        info.tooltipp = Node(panel, "Tooltip");
        foreach (string b in new[] { "Anchor/BankBtn", "Anchor/FreeBtn", "Anchor/MapBtn", "TopLeftAnchor/PremiumAccBtn", "TopLeftAnchor/QuestionLabBtn" }) {
            // Each button's ButtonListener sends clicks to the info panel.
            Button(info.tooltipp, b).AddComponent<ButtonListener>().receiver = panel;
            // Only the bank and free buttons get localized labels.
            if (b.Contains("Bank") || b.Contains("Free"))
                Add<UILabel>(info.tooltipp, b + "/Label").gameObject.AddComponent<UILocalizeFonts>();
        }
        info.tooltippTF = Add<UILabel>(panel, "TF");
        info.tooltippTF.gameObject.AddComponent<UILocalizeFonts>();
        info.tooltipTitleTF = Add<UILabel>(panel, "Title");
        info.tooltipTitleTF.gameObject.AddComponent<UILocalizeFonts>();
        info.tooltippBG = Node(panel, "BG");
        return info;
    }

    [Fact]
    public void ItemInfoButtonsFollowTheSceneAndOpenTheirWindows()
    {
        // The scene is set before Begin, so the panel's first layout is the laboratory's.
        SceneManager.curScene = SceneManager.Scene.LABORATORY;
        ItemInfo info = Info();
        BankWindowScript bank = Plain<BankWindowScript>("BankWindow");
        PremiumAccountWindowScript premium = Plain<PremiumAccountWindowScript>("PremiumAccountWindow");
        TutorialWindowScript tutorial = Tutorial();
        GameObject lab = new GameObject("LabMainContainer");
        LabItemManager manager = lab.AddComponent<LabItemManager>();
        // The lab manager starts with no items and leaves the drag panel height alone.
        manager.Items = new System.Collections.Generic.List<LabItemBS>();
        manager.AdjustDragPanelHeight = false;
        Add<UILabel>(lab, "ResetBtn/BuyOrUpgLabel");
        Price(lab, "ResetBtn/ResetLabPrice");
        Begin();
        // In the laboratory the map and lab-help buttons show.
        Assert.True(info._mapBtn.active);
        Assert.True(info._questionLabBtn.active);
        // The bank button's label reads the localized "more stars" text.
        Assert.Equal(Loc("#more_stars"), info._bankBtn.transform.Find("Label").GetComponent<UILabel>().text);

        Click(info._bankBtn);
        Settle();
        Assert.True(Shown(bank));
        // Button presses play a sound, which Host logs.
        Assert.Contains(Host.Log, l => l.StartsWith("Sound " + SoundManager.PRESS_BUTTON));
        Click(info._questionLabBtn);
        Settle();
        // While the bank is open, the help button does not open the tutorial.
        Assert.False(tutorial.isShown);
        Click(Util.GetChildByName(bank.transform, "BtnClose"));
        Settle();
        Click(info._questionLabBtn);
        Settle();
        // With the bank closed the same click shows the tutorial.
        Assert.True(Shown(tutorial));
        WindowManager.CloseAllWindows();
        Settle();

        SceneManager.curScene = SceneManager.Scene.LOCATIONS;
        // Re-running the set-up after a scene change switches the buttons: on the map the premium
        // button shows and the map and help buttons hide.
        info.initButtonsAndTexts();
        Assert.False(info._mapBtn.active);
        Assert.False(info._questionLabBtn.active);
        Assert.True(info._premiumAccBtn.active);
        Click(info._premiumAccBtn);
        Settle();
        Assert.True(Shown(premium));
        WindowManager.CloseAllWindows();
        Settle();

        SceneManager.curScene = SceneManager.Scene.LABORATORY;
        info.initButtonsAndTexts();
        // Back in the laboratory the premium button is hidden again.
        Assert.False(info._premiumAccBtn.active);
        Host.Scene(SceneManager.LOCATIONS_SCENE, () => { });
        // The map button loads the map scene and sets curScene to LOCATIONS.
        Click(info._mapBtn);
        Assert.Equal(SceneManager.LOCATIONS_SCENE, Application.loadedLevelName);
        Assert.Equal(SceneManager.Scene.LOCATIONS, SceneManager.curScene);
    }

    [Fact]
    public void BadgeCountsWhenItStartsAndCoolDownFills()
    {
        CountAvailableScript count = Add<CountAvailableScript>(root, "Badge");
        Add<UILabel>(count.gameObject, "CountLabel");
        // The badge counts for the map scene.
        count.type = SceneManager.Scene.LOCATIONS;
        CoolDownScript cool = Add<CoolDownScript>(root, "CoolDown");
        cool.gameObject.AddComponent<UIFilledSprite>();
        // One frame lets the badge count and the cool-down hide.
        Host.Step(0.02f);

        Assert.Equal("0", count.transform.Find("CountLabel").GetComponent<UILabel>().text);
        // A count of 0 is written and the badge hides itself.
        Assert.False(count.gameObject.active);

        Assert.False(cool.gameObject.active);
        cool.Show();
        // Value goes straight to the fill amount.
        cool.Value = 0.25f;
        Assert.Equal(0.25f, cool.GetComponent<UIFilledSprite>().fillAmount);
        cool.Hide();
        Assert.False(cool.gameObject.active);
    }

    [Fact]
    public void ExpBarFillsByTheStoredExperience()
    {
        ExpBarBS bar = Add<ExpBarBS>(root, "ExpBar");
        bar._bar = Add<StateBar>(bar.gameObject, "Bar");
        bar._bar.fill_part = Node(bar.gameObject, "Bar/Fill");
        // The fill's starting x scale of 200 is the full width the bar scales from.
        bar._bar.fill_part.transform.localScale = new Vector3(200, 10, 1);
        bar._bar.frame = Node(bar.gameObject, "Bar/Frame");
        bar._right_end = Node(bar.gameObject, "Right");
        bar._left_end = Node(bar.gameObject, "Left");
        bar._fill = Add<UISprite>(bar.gameObject, "FillSprite").gameObject;
        bar._txt = Add<UILabel>(bar.gameObject, "Txt");
        // Experience is set before the frames, so the bar reads 30 when it starts.
        UserDataStorage.exp = 30;
        Host.Step(0.02f);
        // Two frames let the bar set up and then lay itself out.
        Host.Step(0.02f);

        float percent = UserDataStorage.GetExpBarPercent();
        Assert.Equal(200 * percent, bar._bar.fill_part.transform.localScale.x, 3);
        // The right end sits at 95% of the fill width; at half a bar the fill is 100 wide and the
        // end at 95.
        Assert.Equal(200 * percent * 0.95f, bar._right_end.transform.localPosition.x, 3);
        // The text is current over next-level experience, e.g. "30/" followed by NextLevelExp.
        Assert.Equal(UserDataStorage.exp + "/" + UserDataStorage.NextLevelExp, bar._txt.text);
    }
}
