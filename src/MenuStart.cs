/*
 * Sets up the start menu. Awake resets sound and starts looping background music chosen by time of
 * day, and each enable fills the menu labels with localized text.
 */
using System;
using Assets.Script.Audio;
using BigTwo.NgonNgu;
using Manager;
using UnityEngine;
using UnityEngine.UI;

public class MenuStart : MonoBehaviour {
    AudioSource AudioBackground;

    public Text TitleBarText;
    public Text MakeMoneyIconText;
    public Text LeaderboardIconText;
    public Text SettingIconText;
    public Text AchievementText;

    void Awake() {
        Singleton<Manager.Audio>.Instance.ResetSound();
        PlayBackgroundMusic();
    }

    void OnEnable() {
        TitleBarText.text = NgonNguFactory.Instance.ClubPoker;
        MakeMoneyIconText.text = NgonNguFactory.Instance.MakeMoney;
        LeaderboardIconText.text = NgonNguFactory.Instance.Leaderboard;
        SettingIconText.text = NgonNguFactory.Instance.Setting;
        AchievementText.text = NgonNguFactory.Instance.ThanhTich;
    }
    void PlayBackgroundMusic() {
        // Takes the first AudioSource found in the scene, so the clip goes to whichever source
        // that search returns.
        AudioBackground = FindObjectOfType<AudioSource>();

        int hour = DateTime.Now.Hour;
        string time = "morning";
        // Hours 0 to 11 map to morning, 12 to 16 to afternoon and 17 to 23 to night, so 16:59 is
        // afternoon and 17:00 is night.
        if (hour < 12) {
            time = "morning";
        } else if (hour < 17) {
            time = "afternoon";
        } else {
            time = "night";
        }

        Background background = Background.GetBackground();
        AudioBackground.clip = Resources.Load<AudioClip>(background.GetBackgroundAudioUrl(time));
        AudioBackground.loop = true;
        AudioBackground.Play();
    }
}
