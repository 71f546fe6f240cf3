/*
 * Sets up the in-level interface. Start finds or loads the UI object, binds three skill buttons to
 * skill types and gives the state panel to the dome attack manager. It also registers each child
 * of centerUI whose name contains "window", together with that window's script. The static Show
 * methods look windows up by name through the single stored instance, so they work only after
 * Start has run. Update turns left-button releases on named objects into window or skill calls,
 * except while the fade object is active. Pausing or quitting ends an analytics session, and
 * resuming starts one.
 */
using UnityEngine;
using System.Collections;

public class LevelUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start. Every static Show method dereferences it.
    /// </summary>
    private static LevelUIManager _instance;
    private GameObject _ui;
    /// <summary>
    /// Keyed by window object name, with each value a boxed WindowData. A missing key yields null,
    /// and casting null back to WindowData throws.
    /// </summary>
    private Hashtable _windows = new Hashtable();
    private Camera _cam;
    private SkillScript[] skills;
    private struct WindowData
    {
        public GameObject mainGameObject;
        public BaseWindowScript bws;
    };

    private GameObject fade;
	
	void OnApplicationQuit()
    {
        FlurryAndroid.onEndSession();
		Debug.Log("END SESSION");


    }
	
	void OnApplicationPause(bool pause) {
    if (pause){
		FlurryAndroid.onEndSession();
	}else{
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, FlurryAndroid.useTestAds);
	}
}
	
    void Start()
    {
        _instance = this;
        _ui = GameObject.Find("UI");

        //While has no Level.unity
        if (_ui == null && _ui == null)
        {
            // When the scene has no UI object, the UI prefab is loaded from Resources and renamed
            // so the later lookups by path find it.
            _ui = Instantiate(Resources.Load("UI")) as GameObject;
            _ui.name = "UI";
        }
        // Needs _ui and must run before the window scan.
        HardCodePlace();
        _cam = Util.GetCamByName("Camera");

        fade = Util.GetChildByNameHierarchy(_ui.transform, "centerUI.Fade");
        fade.active = false;
        GameObject CenterUI = Util.GetChildByName(_ui.transform, "centerUI");

        foreach (Transform tf in CenterUI.transform)
        {
            // Case-insensitive substring match. Each matching object must carry a component named
            // after it plus Script (PauseWindow needs PauseWindowScript); otherwise bws is null
            // and the next line throws. A duplicate name makes Hashtable.Add throw.
            if (tf.gameObject.name.ToLower().IndexOf("window") > -1)
            {
                WindowData w = new WindowData();
                w.mainGameObject = tf.gameObject;
                w.bws = (BaseWindowScript)tf.gameObject.GetComponent(tf.gameObject.name + "Script");
                w.bws.camera = _cam;
                w.bws.fade = fade;
                _windows.Add(tf.gameObject.name, w);
            }

        }

    }
    void HardCodePlace()
    {
		// SkillLevel.Init is called before any AddGameObjectToSkill.
		SkillLevel.Init();
        Util.GetChildByNameHierarchy(_ui.transform, "centerUI.mainTitleTF").active = false;
        SkillLevel.AddGameObjectToSkill(Util.GetChildByNameHierarchy(_ui.transform, "rightUI.Skills.Skill1"), SkillLevel.Type.BOOST_PRODUCTION);
        SkillLevel.AddGameObjectToSkill(Util.GetChildByNameHierarchy(_ui.transform, "rightUI.Skills.Skill2"), SkillLevel.Type.BOOST_UNIT);
        SkillLevel.AddGameObjectToSkill(Util.GetChildByNameHierarchy(_ui.transform, "rightUI.Skills.Skill3"), SkillLevel.Type.TOWER_GOD_MODE);
        
        GameObject GameManagers = Util.GetChildByName(transform, "GameManagers");

        GameObject domeAttackObj = Util.GetChildByName(GameManagers.transform, "DomeAttackManager");

        DomeAttackBS dab = domeAttackObj.GetComponent<DomeAttackBS>();

        dab.statePanel = Util.GetChildByNameHierarchy(_ui.transform, "bottomUI.StatePanel");

    }
    public static void ShowBankWindow()
    {
        BankWindowScript bws = (BankWindowScript)((WindowData)_instance._windows["BankWindow"]).bws;
        bws.Show();

    }
    public static void ShowLevelUpWindow()
    {
        LevelUpWindowScript lus = (LevelUpWindowScript)((WindowData)_instance._windows["LevelUpWindow"]).bws;
        lus.Show();

    }
    public static void ShowPauseWindow()
    {
        ((WindowData)_instance._windows["PauseWindow"]).bws.Show();

    }

    public static void ShowGameOverWinner()
    {
        // The winner and loser paths add the same rows and differ only in the winner flag.
        GameOverWindowScript gws = (GameOverWindowScript)((WindowData)_instance._windows["GameOverWindow"]).bws;
        gws.winner = true;
        gws.AddLineData("Time", LevelTimer.GetString( LevelTimer.GetLevelTime() ), 100);
        gws.AddLineData("Killed", "" + 10, 120);
        gws.AddLineData("Produced", "" + 15, 130);
        gws.AddLineData("Lost", "" + 25, 0);
        gws.AddLineData("Total", "", 250,true);
        gws.Show();

    }

    public static void ShowGameOverLooser()
    {
        GameOverWindowScript gws = (GameOverWindowScript)((WindowData)_instance._windows["GameOverWindow"]).bws;
        gws.winner = false;
        gws.AddLineData("Time", LevelTimer.GetString(LevelTimer.GetLevelTime()), 100);
        gws.AddLineData("Killed", "" + 10, 120);
        gws.AddLineData("Produced", "" + 15, 130);
        gws.AddLineData("Lost", "" + 25, 0);
        gws.AddLineData("Total", "", 250, true);
        gws.Show();

    }


    void Update()
    {
        if (fade.active)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0))
        {

            Util.MouseObjInfo info = Util.GetMouseObjectInfo(_cam);
            // Every object under the cursor is checked, so one release can set off several actions
            // when several named objects are hit.
            for (int i = 0; i < info.gameObjs.Length; i++)
            {
                if (info.gameObjs[i].name == "PauseBtn")
                {
                    ShowPauseWindow();
                }
                if (info.gameObjs[i].name == "winTestBtn")
                {
                    ShowGameOverWinner();
                }
                if (info.gameObjs[i].name == "looseTestBtn")
                {
                    ShowGameOverLooser();

                }
                if (info.gameObjs[i].name == "levelupTestBtn")
                {
                    ShowLevelUpWindow();
                }
                if (info.gameObjs[i].name == "bankTestBtn")
                {
                    ShowBankWindow();
                }
                // Any object whose name contains skill, in any case, is passed to UseSkill.
                if (info.gameObjs[i].name.ToLower().IndexOf("skill") >-1)
                {
                   UseSkill(info.gameObjs[i]);
                }
            }
        }
    }
    void UseSkill(GameObject gmo)
    {
        // Walks up to the ancestor whose name contains skill, then maps Skill1 to Skill3 to their
        // skill types for the player. Any other name does nothing.
        GameObject skill = Util.GetParentByPartOfName(gmo.transform,"skill");
        switch (skill.name)
        {   
            case "Skill1":
            SkillLevel.UseSkill(SkillLevel.Type.BOOST_PRODUCTION,SquadData.OwnerType.PLAYER);
            break;
            case"Skill2":
			SkillLevel.UseSkill(SkillLevel.Type.BOOST_UNIT,SquadData.OwnerType.PLAYER);
            break;
            case "Skill3":
			SkillLevel.UseSkill(SkillLevel.Type.TOWER_GOD_MODE,SquadData.OwnerType.PLAYER);
            break;

        }

    }
}
