using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The lock over a map island. The island is locked until its id is in the saved open islands;
/// while locked the lock shows and a tap on it offers the island in UnlockIslandWindow.
/// </summary>
public class LockedIslandScript : MonoBehaviour
{
    public int island_id;

    public bool locked
    {
        get { return !UserDataStorage.isIslandOpened(island_id); }
    }

    /// <summary>
    /// Lowest island id first.
    /// </summary>
    public static int CompareIslands(LockedIslandScript a, LockedIslandScript b)
    {
        return a.island_id.CompareTo(b.island_id);
    }

    public void Open()
    {
        gameObject.active = false;
    }

    public void Close()
    {
        gameObject.active = true;
    }

    /// <summary>
    /// Called when the camera has reached the island just bought: the lock shrinks away, then the
    /// map is drawn again, which opens this island and shows its levels.
    /// </summary>
    public void OpenWithAnimation()
    {
        HOTween.To(transform, 1f, new TweenParms().Prop("localScale", Vector3.zero)
                                                  .OnComplete(() => { LocationMapManager.GetInstance().Init(); }));
    }

    void OnVirtualClick()
    {
        if (locked)
        {
            UnlockIslandWindowScript window = (UnlockIslandWindowScript)WindowManager.GetWindow("UnlockIslandWindow");
            window.Island_To_Unlock = island_id;
            WindowManager.ShowWindow("UnlockIslandWindow", true);
        }
    }
}
