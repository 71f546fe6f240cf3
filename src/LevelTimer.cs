/*
 * Shows elapsed or remaining level time on the UILabel of its own object, updated every
 * FixedUpdate while running. Static methods drive the single registered instance: StartTime begins
 * counting, Stop and Resume bracket pauses whose length is excluded, and Reset restarts from zero.
 * The displayed value is the elapsed time times a direction of 1 or -1, plus an offset that only
 * survives in colonization mode.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour {
    private static LevelTimer _instance;
    private static int _direction_coef = 1; //1 - forward, -1 - backward
    private float _start_time;
    /// <summary>
    /// Seconds added to the displayed time; because it is static, it persists across instances.
    /// </summary>
    private static float _delta_time;
    private string _time_text;
    private float __current_time;
    private float _current_time
    {
        get
        {
            return __current_time;
        }
        set
        {
            __current_time = value;
        }
    }
    private float _pause_start_time;
    private float _pause_time;
    /// <summary>
    /// Total length of finished pauses, subtracted from the elapsed time.
    /// </summary>
    private float _pause_full_time;
    private UILabel tf;
    private bool _stopped;

	void Start()
    {
        _instance = this;
        _start_time = Time.time;
        _pause_time = 0f;
        _pause_full_time = 0f;
        _stopped = true;
        tf = gameObject.GetComponent<UILabel>();
	}

    void FixedUpdate()
    {
        TimerIteration();
    }

    private void TimerIteration()
    {
        if (!Stopped())
        {
            // Example: started at 10 s, stopped at 40 s and resumed at 55 s; at 70 s this gives 70
            // - 10 - 15 = 45.
            _current_time = Time.time - _start_time - _pause_full_time;
			// Outside colonization mode the offset is cleared on every tick, so AddTime and
			// StartWithTime only take effect in that mode.
			if (UserDataStorage.mode != Level.LevelMode.COLONIZATION) {
				_delta_time = 0;
			}
            // Counting down: with an offset of 120 and direction -1, after 30 s this gives 90,
            // shown as "01:30".
            float _res = _direction_coef * _current_time + _delta_time;
            _time_text = GetString(_res);
            tf.text = _time_text;
        }
        else
        {
            // Tracks only the current pause; Resume folds it into _pause_full_time. It is sampled
            // once per fixed step, so the excluded time is accurate to one step.
            _pause_time = Time.time - _pause_start_time;
        }
    }

    public static void AddTime(float time)
    {
        _delta_time += time;
    }

    public static void StartWithTime(float delta_time_ = 0f)
    {
        _delta_time = delta_time_;
    }

    public static void GoBack()
    {
        _direction_coef = -1;
    }

    public static void GoForward()
    {
        _direction_coef = 1;
    }

    /// <summary>
    /// Clears the start time, pauses and offset but leaves the stopped flag and direction
    /// unchanged.
    /// </summary>
    public static void Reset()
    {
        if (_instance == null)
        {
            return;
        }
        Debug.Log("LevelTimer: Resume");
	    _instance._start_time = Time.time;
	    _instance._pause_time = 0f;
	    _instance._pause_full_time = 0f;
	    _instance._pause_start_time = Time.time;
        _delta_time = 0f;
    }

    public static void Stop()
    {
        // Only the first Stop of a pause records its start, so repeated calls do not shorten it.
        if (_instance != null && !Stopped())
        {
            _instance._stopped = true;
            _instance._pause_start_time = Time.time;
        }
    }

    public static void Resume()
    {
        if (_instance != null)
        {
            _instance._stopped = false;
            _instance._pause_full_time += _instance._pause_time;
            _instance._pause_time = 0f;
            _instance._pause_start_time = 0f;
        }
    }

    public static bool Stopped()
    {
        if (_instance == null)
        {
            return true;
        }
        // The timer also counts as stopped until the UI is ready; StartTime then clears what that
        // wait measured.
        return _instance._stopped || !UIGameBS.Instance.ui_ready;
    }

    public static void StartTime()
    {
        if (_instance == null)
        {
            return;
        }
        _instance._stopped = false;
	    _instance._start_time = Time.time;
	    _instance._pause_time = 0f;
	    _instance._pause_full_time = 0f;
        _instance.transform.parent.BroadcastMessage("onLevelTimerStarted");
    }

    public static float GetLevelTime()
    {
        if (_instance == null)
        {
            return 0f;
        }
        // Floors the same value the label shows, so 89.7 becomes 89.
        return Mathf.FloorToInt(_direction_coef * _instance._current_time + _delta_time);
    }

    public static float GetFactTime()
    {
        if (_instance == null)
        {
            return 0f;
        }
        // Running time without direction or offset.
        return Mathf.FloorToInt(_instance._current_time);
    }

    public static string GetString(float time_)
    {
        // Minutes are not capped, so 125 s gives "02:05" and 6000 s gives "100:00".
        int _inMin = (int)(time_ / 60);
        int _inSec = (int)(time_ % 60);
        string _res_1 = (_inMin > 9 ? "" + _inMin : "0" + _inMin);
        string _res_2 = (_inSec > 9 ? "" + _inSec : "0" + _inSec);
        return _res_1 + ":" + _res_2;
    }

    public static LevelTimer GetInstance()
    {
        return _instance;
    }
}
