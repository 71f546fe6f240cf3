/*
 * Maps a level mode to its icon sprite names and per-mode keys from an XML table, matching the
 * mode's integer value against "mode_id". Init reads the table once, each lookup calls it if
 * needed, and an unknown mode gives an empty string.
 */
using UnityEngine;

public class IconModeData : MonoBehaviour {
	private static XMLHelper helper = new XMLHelper();
	
	private static bool inited = false;

	public static void Init()
	{
		if (!inited)
		{
			helper.ReadXML("XML/mode_icon", false);
			inited = true;
		}
	}
	
	public static string GetNormalName(Level.LevelMode mode)
	{
		if (!inited) Init();
		
		Node item = helper.FindItemWithValues("mode_id", System.Convert.ToString((int) mode));
		
		if (item != null)
			return item.GetValue("name_icon");
		else
			return string.Empty;
	}

	public static string GetPressedName(Level.LevelMode mode)
	{
		// For an unknown mode this gives just "press_".
		return "press_" + GetNormalName(mode);
	}

	public static string GetKey(Level.LevelMode mode, string c)
	{
		if (!inited) Init();
		
		Node item = helper.FindItemWithValues("mode_id", System.Convert.ToString((int) mode));
		
		if (item != null)
			return item.GetValue("key_" + c);
		else
			return string.Empty;
	}
}
