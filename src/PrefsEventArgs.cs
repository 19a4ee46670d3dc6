/*
 * Event data that carries a single key string, keyPrefs, fixed at construction.
 */
using System;

public class PrefsEventArgs : EventArgs
{
    public string keyPrefs;

    public PrefsEventArgs(string key)
    {
        keyPrefs = key;
    }
}
