/*
 * Draws the experience bar. Every frame it reads the fill percentage from UserDataStorage,
 * stretches the fill part along x, moves the right end cap to the end of the fill and shows
 * current and next-level experience as text.
 */
using UnityEngine;

public class ExpBarBS : MonoBehaviour {
	public StateBar _bar;
	public GameObject _right_end;
	public GameObject _left_end;
	public GameObject _fill;
	private UISprite _fill_sprite;
	public UILabel _txt;
	public UILabel _level_txt;
	public float prev_percent;

    private float full_size;

	// Use this for initialization
	void Start () {
		_fill_sprite = _fill.GetComponent<UISprite>();
		_bar.right_edge = _right_end;

        // The fill's width at start is taken as 100%, so its scale in the scene must be the full
        // bar width.
        full_size = _bar.fill_part.transform.localScale.x;

        prev_percent = UserDataStorage.GetExpBarPercent();
	}
	
	// Update is called once per frame
	void Update () {
        prev_percent = UserDataStorage.GetExpBarPercent();
		UpdateByPercent(prev_percent);
		_txt.text = "" + UserDataStorage.exp + "/" + UserDataStorage.NextLevelExp;
	}
	
	public float padding = 3f;
	public void UpdateByPercent(float _percent){
        var _inner_size = _bar.frame.transform.localScale - new Vector3(padding * 2, padding * 2, padding * 2);
		var _old_size = _bar.fill_part.transform.localScale;
		var _result = Vector3.Scale(_inner_size, new Vector3(_percent, _percent, _percent));

		var scale = _bar.fill_part.transform.localScale;
		scale.x = full_size * _percent;		
		_bar.fill_part.transform.localScale = scale;

		scale = _left_end.transform.localScale;
		_old_size = _bar.fill_part.transform.localScale;
		// The cap sits at 95% of the fill width from the fill's position. With full_size 200 and
		// percent 0.5, the fill is 100 wide and the cap sits 95 along.
		_right_end.transform.localPosition = _bar.fill_part.transform.localPosition
			+ new Vector3(_old_size.x - _old_size.x*0.05f, 0, 0);

	}
}
