/*
 * Shows a badge with the number of available lab items or unclicked achievements, and hides it
 * when that number is zero.
 */
using UnityEngine;

public class CountAvailableScript : MonoBehaviour 
{
	public SceneManager.Scene type;
	private UILabel _countLabel;
	private UILabel countLabel
	{
		get
		{
			// The child "CountLabel" is looked up once and cached.
			if (_countLabel == null)
			{
				_countLabel = transform.FindChild("CountLabel").gameObject.GetComponent<UILabel>();
			}
			return _countLabel;
		}
	}
	private void Start()
	{
		initCount();
	}
	
	public void initCount()
	{
		int count = 0;
		// Other scene types keep a count of 0, which hides the badge.
		switch(type)
		{
			case SceneManager.Scene.LABORATORY:
				count = LabItemManager.AvailableLabItemsCount;
				break;
			case SceneManager.Scene.ACHIEVE_LIST:
				count = UserDataStorage.CountNotSclickedAchieves();
				break;
		}
		countLabel.text = count.ToString();
		gameObject.SetActiveRecursively(count>0);
	}
}
