/*
 * Shows a tutorial hint at the bottom of the screen, with its text taken from localization by
 * tutorial type. showTutorWindow decides whether the hint may appear and binds the OK button.
 * Show, OnCompleteWindowShow and Hide turn the delayed children on only after showing completes
 * and turn them off again on hide.
 */
using UnityEngine;
using Holoville.HOTween;

public class TutorialWindowScript : BaseWindowScript 
{
	public GameObject[] childs_to_delay_activate;
	
	private UILabel _tutorTitle;
	private UILabel _tutorDescr;
	
	private Transform _bottomObjects;
	
	UILabel tutorTitle
	{
		get 
		{
			if (_tutorTitle == null)
			{
				// The title and description labels are looked up under From_Bottom_Objects and
				// then cached.
				_tutorTitle = bottomObjects.FindChild("TutorialTitle_TF").gameObject.GetComponent<UILabel>();
			}
			return _tutorTitle;
		}
	}
	
	UILabel tutorDescr
	{
		get 
		{
			if (_tutorDescr == null)
			{
				_tutorDescr = bottomObjects.FindChild("TutorialDescr_TF").gameObject.GetComponent<UILabel>();
			}
			return _tutorDescr;
		}
	}
	
	Transform bottomObjects
	{
		get 
		{
			if (_bottomObjects == null)
			{
				_bottomObjects = transform.Find("From_Bottom_Objects");
			}
			return _bottomObjects;
		}
	}
	
	public void showTutorWindow(string tutorType, bool showAnyway = false)
	{
		// The key is built as #<type>_tutorial_descr, so the type lab gives #lab_tutorial_descr.
		string tutor_descr = ("#"+tutorType+"_tutorial_descr");
		tutorDescr.text = Localization.instance.Get(tutor_descr);
		
		bool canShow = false;
		// For lab and first_activate, a one-time flag is read and cleared even when the window is
		// not shown; first_lab_item and any other type appear only with showAnyway.
		switch (tutorType)
		{
		case "lab":
			canShow = UserDataStorage.isFirstInLab;
			UserDataStorage.isFirstInLab = false;
			break;
		case "first_activate":
			canShow = UserDataStorage.isFirstActivate;
			UserDataStorage.isFirstActivate = false;
			break;
		case "first_lab_item":
			canShow = false;
			break;
		}
		
		canShow = canShow || showAnyway;
		
		// A window that is already shown is left as it is.
		if (!this.isShown && canShow)
		{
			WindowManager.ShowWindow("TutorialWindow", true);
			
			// The OK handler is removed before it is rebound, so only one action runs: lab_descr
			// leads to the laboratory and every other type just closes.
			RemoveFuncFromButton(Util.GetChildByName(bottomObjects, "OkBtn"));
			
			if (tutorType == "lab_descr")
			{
				AddFuncToButton(Util.GetChildByName(bottomObjects, "OkBtn"), goToLaboratory);
			}
			else
			{
				AddFuncToButton(Util.GetChildByName(bottomObjects, "OkBtn"), OnCloseBtnClicked);
			}
		}
	}
	
	void Start () 
	{
		// The hidden position of the bottom container is 600 units below its placed position.
		hiddenDownContainerPos = new Vector3(downPositionContainer.localPosition.x, downPositionContainer.localPosition.y - 600, downPositionContainer.localPosition.z);
		
		Init();
		
		AddFuncToButton(Util.GetChildByName(bottomObjects, "BtnClose"), OnCloseBtnClicked);
		AddFuncToButton(Util.GetChildByName(bottomObjects, "OkBtn"), OnCloseBtnClicked);
	}
	
	public override void Show ()
	{
		// Hands the delayed children to the base show; OnCompleteWindowShow turns them on once
		// showing completes.
		base.Show(childs_to_delay_activate);
	}
	
	protected override void OnCompleteWindowShow ()
	{
		base.OnCompleteWindowShow();
		
		foreach (GameObject go in childs_to_delay_activate)
		{
			go.SetActiveRecursively(true);
		}
	}
	
	//Закрытие по кнопку закрытие экрана
	public override void OnCloseBtnClicked ()
	{
		Hide();
	}
	
	//Спрятать
	public override void Hide()
	{
		// The ease type is set and the delayed children are switched off before base.Hide runs.
		downObjectsEaseType = EaseType.EaseInCubic;
		
		foreach (GameObject go in childs_to_delay_activate)
		{
			go.SetActiveRecursively(false);
		}
		
		base.Hide();
	}
	
	void goToLaboratory()
	{
		// isFirstInLab is cleared before the laboratory loads, so the lab tutorial's flag check
		// fails there.
		Hide();
		UserDataStorage.isFirstInLab = false;
		SceneManager.LoadLaboratory();
	}
}
