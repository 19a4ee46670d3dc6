/*
 * Lists other card games. OnEnable fills the four name labels from NgonNguFactory strings. Button
 * handlers open a developer page, or a store page chosen by a name key.
 */
using UnityEngine;
using UnityEngine.UI;
using BigTwo.NgonNgu;

public class MyAdsApp : MonoBehaviour {
    public GameObject[] ListApp;
    public Text TienLenText;
    public Text PhomText;
    public Text MauBinhText;
    public Text KlondikeText;

    private void OnEnable()
    {
        SetText();
    }

    private void SetText()
    {
        TienLenText.text = NgonNguFactory.Instance.TienLen;
        PhomText.text = NgonNguFactory.Instance.PhomName;
        MauBinhText.text = NgonNguFactory.Instance.BinhName;
        KlondikeText.text = NgonNguFactory.Instance.Klondike;
    }

    public void OpenDeveloperStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    /// <summary>
    /// Only "BigTwo", "phom", "binh" and "klondike" open anything. Any other name, including a
    /// different letter case, does nothing.
    /// </summary>
    public void OpenApp(string name)
    {
        switch (name)
        {
            case "BigTwo":
                // The market scheme is handled by the store app on Android rather than a web page.
                Application.OpenURL("market://details?id=com.solrodor.BigTwooffline");
                break;
            case "phom":
                Application.OpenURL("market://details?id=tala.danh.bai.phom.offline");
                break;
            case "binh":
                Application.OpenURL("market://details?id=danh.bai.mau.binh.offline");
                break;
            case "klondike":
                Application.OpenURL("market://details?id=classic.klondike.solitaire.card.games.free");
                break;
        }
    }
}
