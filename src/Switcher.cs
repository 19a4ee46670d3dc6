/*
 * Keeps boolean switches in two static dictionaries. SwitchEachGame holds switches that are never
 * persisted, and SwitchSaved holds switches written to PlayerPrefs. The first Awake fills in
 * defaults, then, unless this is the first run, replaces each saved entry with its PlayerPrefs
 * value. Set and Toggle change the matching dictionary and then call Save, which rewrites every
 * SwitchSaved entry. Values are stored inverted: true is written as 0 and false as 1, so a key
 * that was never written reads back as true.
 */
using System.Collections.Generic;
using UnityEngine;

public class Switcher : MonoBehaviour
{
    static Dictionary<string, bool> SwitchEachGame = new Dictionary<string, bool>();
    static Dictionary<string, bool> SwitchSaved = new Dictionary<string, bool>();
    static bool inited = false;

    private void Awake()
    {
        // Runs on every Awake, even after the dictionaries are built.
        DeviceUniqueIdentifier.PrefsInit();
        // The flag is static, so only the first Switcher builds the dictionaries. A second run
        // would throw on the duplicate Add calls.
        if (inited) return;
        // Get Save Data & Apply Each Setting
        if (ZPlayerPrefs.GetInt("first_run") == 0 && (PlayerPrefs.GetInt("first_run") == 0))
        {
            SwitchSaved["first_run"] = true;
        }
        else
        {
            SwitchSaved["first_run"] = false;
        }

        SwitchSaved.Add("sound", true);
        SwitchSaved.Add("giong_noi", true);
        SwitchSaved.Add("nap_card", false);
        SwitchSaved.Add("first_video", false);
        SwitchSaved.Add("first_div_card", false);
        SwitchSaved.Add("login_fb", false);
        SwitchSaved.Add("rate_us", true);
        SwitchSaved.Add("cancelUpdate", false);

        SwitchEachGame.Add("replay", false);

        // Stored ints replace the defaults: 0 gives true, anything else gives false. A key never
        // saved reads 0 and becomes true even if its default is false, for example nap_card.
        if (!Get("first_run"))
        {
            // Keys are copied to an array first, because assigning values while enumerating the
            // Keys collection would invalidate the enumerator.
            string[] keys = new string[SwitchSaved.Count];
            SwitchSaved.Keys.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                if (PlayerPrefs.GetInt(key)==0)
                {
                    SwitchSaved[key] = true;
                }
                else
                {
                    SwitchSaved[key] = false;
                }
            }
        }

        inited = true;
    }

    public static bool Get(string key)
    {
        // Per-game switches are checked first, so a key in SwitchEachGame shadows the same key in
        // SwitchSaved.
        if (SwitchEachGame.ContainsKey(key))
        {
            return SwitchEachGame[key];
        }

        if (SwitchSaved.ContainsKey(key))
        {
            return SwitchSaved[key];
        }

        Debug.LogError(string.Format("Get key {0} doesn't exist!", key));
        return false;
    }

    public static void Set(string key, bool value)
    {
        if (SwitchEachGame.ContainsKey(key))
        {
            SwitchEachGame[key] = value;
        }
        else if (SwitchSaved.ContainsKey(key))
        {
            SwitchSaved[key] = value;
        }
        else
        {
            // An unknown key is added to SwitchSaved, so it is persisted from then on.
            SwitchSaved.Add(key, value);
        }

        Save();
    }

    public static void Toggle(string key)
    {
        if (SwitchEachGame.ContainsKey(key))
        {
            SwitchEachGame[key] = !SwitchEachGame[key];
        }
        else if (SwitchSaved.ContainsKey(key))
        {
            SwitchSaved[key] = !SwitchSaved[key];
        }
        else
        {
            // An unknown key is logged, but Save still runs.
            Debug.LogError(string.Format("Toggle key {0} doesn't exist!", key));
        }

        Save();
    }

    /// <summary>
    /// Writes only SwitchSaved, so "replay" is never stored.
    /// </summary>
    public static void Save()
    {
        foreach(KeyValuePair<string,bool> setting in SwitchSaved)
        {
            if(setting.Value)
            {
                PlayerPrefs.SetInt(setting.Key, 0);
            }
            else
            {
                PlayerPrefs.SetInt(setting.Key, 1);
            }
        }

        PlayerPrefs.Save();
    }
}
