/*
 * Handles the Escape key, which Unity also raises for the Android back button. Each press opens a
 * confirmation dialog chosen by the active scene's name: quit the app from the menu, or go back to
 * the previous level from play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using BigTwo.NgonNgu;

public class ExitGame : MonoBehaviour {
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The two checks use Contains and are not exclusive, so a scene name containing both
            // words runs both handlers.
            if (SceneManager.GetActiveScene().name.Contains("MenuStart")) {
                ThoatMenuStart();
            }
            if (SceneManager.GetActiveScene().name.Contains("Play")) {
                ThoatPlay();
            }
        }
    }

    public void ThoatMenuStart(){
		// Once at least SoVanBaiChoiDeReview games are played and the rate_us switch is still on,
		// a three-callback dialog replaces the plain exit prompt. The first callback opens the
		// store page, the second offers feedback, and the third only asks to exit.
		if(BigTwo.GameManager.Instance.SoVanDaChoi >= Const.SoVanBaiChoiDeReview && Switcher.Get("rate_us")){
			NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.RateUsRequire, "Ok", NgonNguFactory.Instance.No, NgonNguFactory.Instance.Later, NgonNguFactory.Instance.RateUs, () => 
				{
					// The first two paths turn rate_us off so the prompt never returns; the third
					// path leaves it on for the next exit.
					Switcher.Set("rate_us", false);
					Application.OpenURL("market://details?id="+Application.identifier);
					NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.ExitGame, () => Singleton<ScreenFaderSingleton>.Instance.FadeAndQuitApplication());
				}, 
					() =>
				{
					Switcher.Set("rate_us", false);
					NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.FeedbackRequire,
								() => Application.OpenURL(NgonNguFactory.Instance.ReportLink),
								() => NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.ExitGame,() => Singleton<ScreenFaderSingleton>.Instance.FadeAndQuitApplication()));
				}, 
					() => NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.ExitGame, () => Singleton<ScreenFaderSingleton>.Instance.FadeAndQuitApplication()));
		} else {
			NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.ExitGame, () => Singleton<ScreenFaderSingleton>.Instance.FadeAndQuitApplication());
		}
    }

    public void ThoatPlay(){
		NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.BackToMenu, () => Singleton<ScreenFaderSingleton>.Instance.FadeAndLoadPreviousLevel());
    }
}
