/*
 * Pre-fills the name field with any saved player name and sets localized texts on enable. Saving
 * stores a non-empty name and moves on to avatar selection; otherwise it shows a brief message.
 */
using System;
using BigTwo.NgonNgu;
using UnityEngine;
using UnityEngine.UI;

public class InputName : MonoBehaviour {
	public InputField inputName;
	public GameObject ChonAvatar;

	public Text WelcomeText;
	public Text InputFieldText;
	public Text ButtonText;
	public Text NoteText;
	void OnEnable(){
		String savedName = ZPlayerPrefs.GetString("playerName");
		if(savedName != ""){
			inputName.text = savedName;
		}
		WelcomeText.text = NgonNguFactory.Instance.Welcome;
		InputFieldText.text = NgonNguFactory.Instance.EnterHere;
		ButtonText.text = NgonNguFactory.Instance.ButtonNext;
		NoteText.text = NgonNguFactory.Instance.MaximumCharacterName;
	}

	public void SavePlayerName () {
		// Only an exactly empty string is rejected; a name of spaces is accepted.
		if(inputName.text != ""){
			ChonAvatar.SetActive(true);
			gameObject.SetActive(false);

			ZPlayerPrefs.SetString("playerName", inputName.text);
			ZPlayerPrefs.Save();
		} else {
			NotiBoard.FadeText(NgonNguFactory.Instance.NameNotBlank);
		}
	}
}
