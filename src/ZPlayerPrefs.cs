using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs under keys of their own (the key behind a prefix), so that a PlayerPrefs value of the
/// same name is another value; a long is stored as a string. Every Set raises Change with the key.
/// The password and salt are kept but nothing is encrypted.
/// </summary>
public static class ZPlayerPrefs
{
    public static event EventHandler<PrefsEventArgs> Change;

    private static string _password;
    private static string _salt;

    private const string Prefix = "ZPlayerPrefs.";

    public static void Initialize(string password, string salt)
    {
        _password = password;
        _salt = salt;
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(Prefix + key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(Prefix + key, value);
        OnChange(key);
    }

    public static long GetLong(string key)
    {
        string s = PlayerPrefs.GetString(Prefix + key);
        return s == "" ? 0 : long.Parse(s);
    }

    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(Prefix + key, value.ToString());
        OnChange(key);
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(Prefix + key);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(Prefix + key, value);
        OnChange(key);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(Prefix + key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(Prefix + key, value);
        OnChange(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    private static void OnChange(string key)
    {
        if (Change != null)
        {
            Change(null, new PrefsEventArgs(key));
        }
    }
}
