// Stand-in for NGUI 2's localization: the texts of Resources/Localization.txt, one "key = value" line each.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
    static Localization current;
    Dictionary<string, string> texts;

    /// <summary>The scene's Localization, created on first use if there is none.</summary>
    public static Localization instance
    {
        get {
            if (current == null) {
                current = (Localization)FindObjectOfType(typeof(Localization));
                if (current == null)
                    current = new GameObject("Localization").AddComponent<Localization>();
            }
            return current;
        }
    }

    /// <summary>The text for key; the key itself when there is none.</summary>
    public string Get(string key)
    {
        if (texts == null)
            texts = Load();
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }

    // Lines "key = value" ("\n" in a value is a line break); other lines are skipped.
    static Dictionary<string, string> Load()
    {
        var dict = new Dictionary<string, string>();
        var asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
        if (asset == null || asset.text == null)
            return dict;
        foreach (string line in asset.text.Split('\n')) {
            int eq = line.IndexOf('=');
            if (eq > 0)
                dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
        return dict;
    }
}

/// <summary>Puts the text of key into the UILabel on its object when it starts, and again when re-enabled.</summary>
public class UILocalize : MonoBehaviour
{
    public string key;
    bool hasStarted;

    void OnEnable()
    {
        if (hasStarted)
            Localize();
    }

    void Start()
    {
        hasStarted = true;
        Localize();
    }

    void Localize()
    {
        GetComponent<UILabel>().text = Localization.instance.Get(key);
    }
}
