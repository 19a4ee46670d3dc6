/*
 * Relabels the settings popup from NgonNguFactory strings each time it is enabled, and opens the
 * ReportLink string on request.
 */
using UnityEngine;
using UnityEngine.UI;
using BigTwo.NgonNgu;

public class SettingPopup : MonoBehaviour
{


	public Text SoundText;
	public Text VoiceText;
	public Text LanguageText;
	public Text ReportText;
	public Text TitleText;

	void OnEnable()
	{
		SetText();
	}

	private void SetText()
	{
		TitleText.text = NgonNguFactory.Instance.Setting.ToUpper();
		SoundText.text = NgonNguFactory.Instance.Sound;
		VoiceText.text = NgonNguFactory.Instance.Voice;
		LanguageText.text = NgonNguFactory.Instance.Language_Name_Avatar;
		ReportText.text = NgonNguFactory.Instance.ReportError;
	}

	public void OpenReport()
	{
		// Application.OpenURL receives whatever ReportLink holds, and the platform decides how to
		// open it.
		Application.OpenURL(NgonNguFactory.Instance.ReportLink);
	}
}
