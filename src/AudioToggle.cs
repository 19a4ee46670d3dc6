/*
 * Syncs a toggle with a stored switch chosen by its parent's name, and writes changes back through
 * the two public handlers.
 */
using UnityEngine.UI;
using UnityEngine;

public class AudioToggle : MonoBehaviour {
	private Toggle toggle;

	void OnEnable(){
		toggle = GetComponent<Toggle>();

		// "AmThanh" and any unlisted parent read "sound"; only "GiongNoi" reads "giong_noi".
		if (transform.parent.name == "AmThanh") { //am thanh
			if (Switcher.Get ("sound")) {
				toggle.isOn = true;
			} else {
				toggle.isOn = false;
			}
		} else if (transform.parent.name == "GiongNoi") {//giong noi
			if (Switcher.Get ("giong_noi")) {
				toggle.isOn = true;
			} else {
				toggle.isOn = false;
			}
		} else {
			if (Switcher.Get ("sound")) {
				toggle.isOn = true;
			} else {
				toggle.isOn = false;
			}
		}
	}

	public void ToggleAudio(bool b){
		Switcher.Set ("sound", b);
		Singleton<Manager.Audio>.Instance.ResetSound ();
	}

	public void ToggleVoice(bool b){
		Switcher.Set ("giong_noi", b);
	}
}
