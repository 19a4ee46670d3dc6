/*
 * Reads a device id from the preference store, saving the system device identifier there when none
 * is stored yet, then re-initializes the store with that id.
 */
using UnityEngine;

public class DeviceUniqueIdentifier {
	/// <summary>
	/// Each read runs SinhId again, so it also re-initializes the store.
	/// </summary>
	public static string Id { get { return SinhId(); } }

	public static void PrefsInit() {
		SinhId();
	}

	static string SinhId() {
		ZPlayerPrefs.Initialize ("PREFS_PASSWORD_PLACEHOLDER", "lockDevideId");
		string id = ZPlayerPrefs.GetString ("unique");
		if(id == ""){
			id = SystemInfo.deviceUniqueIdentifier;
			ZPlayerPrefs.SetString("unique", SystemInfo.deviceUniqueIdentifier);
			ZPlayerPrefs.Save();
		}

		ZPlayerPrefs.Initialize ("DEVICE_PREFS_PASSWORD_PLACEHOLDER", id);
		return id;
	}
}
