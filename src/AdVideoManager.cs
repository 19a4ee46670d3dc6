/*
 * Plays rewarded videos through a list of ad networks and pays out rewards. Awake queues an
 * Adcolony network and then a Unity one. PlayAdVideo records the video type and plays the first
 * network that reports a loaded ad; each network's callbacks clear the watching flag and raise
 * OnAdRewarded and OnAdFinished. When nothing is loaded for a MakeMoney video, a loading board
 * opens, connectivity is checked, and ReLoadAd polls until an ad is ready, time runs out or
 * StopPlay sets forceStop. A reward increments a watch counter and, for MakeMoney, adds
 * VideoSalary to the stored chips.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class AdVideoManager : Singleton<AdVideoManager> {
	/// <summary>
	/// Budget for ReLoadAd's polling loop.
	/// </summary>
	float timeInit = 15;

	TypePromoteVideo typeVideo = TypePromoteVideo.MakeMoney;
	Config.Parameters _parameter = new Config.Parameters ();

	public event System.EventHandler<System.EventArgs> OnAdRewarded = delegate(object a, System.EventArgs b) { };
	public event System.EventHandler<System.EventArgs> OnAdFinished = delegate(object a, System.EventArgs b) { };
	/// <summary>
	/// Set when a network starts playing and cleared by every closing callback except a failed
	/// load; it blocks a second playback and gates rewards.
	/// </summary>
	private bool _watchingVideo;
	List<MyAd.MyAdNetwork> ListNetwork = new List<MyAd.MyAdNetwork> ();

	void Awake(){
		// Two calls are needed because each call adds one network, chosen by the current list
		// size.
		AddNetworkQueue ();
		AddNetworkQueue ();
	}

	public void AddNetwork(string nameNetwork){
		MyAd.MyAdNetwork network = new MyAd.MyAdNetwork (nameNetwork);
		network.CreateAd ();
		ListNetwork.Add (network);
		HandleResultCallBack (network);
	}

	public void AddNetworkQueue(){
		string network = "Adcolony";
		// The list size selects the next network; at two or more nothing is added, so the later
		// calls from IsReady change nothing.
		switch (ListNetwork.Count) {
		case 0:
			network = "Adcolony";
			break;
		case 1:
			network = "Unity";
			break;
		default:
			return;
		}

		AddNetwork (network);
	}

	public bool IsReady(){
		bool anyLoaded = false;
		foreach (var network in ListNetwork) {
			if (network.IsLoaded ()) {
				anyLoaded = true;
			}
		}
		AddNetworkQueue ();

		return anyLoaded;
	}

	public void LoadAd(){
		foreach (var network in ListNetwork) {
			network.LoadAd("");
		}
	}

	public void SwitchGame(){
	}

	public void PlayAdVideo(TypePromoteVideo type){
		typeVideo = type;
		PlayIfAvailable ();
	}

	private void PlayIfAvailable(){
		if (_watchingVideo) {
			return;
		}
		if (IsReady ()) {
			foreach (var network in ListNetwork) {
				// List order sets priority, so Adcolony is tried before Unity.
				if (network.IsLoaded ()) {
					network.PlayAd ();
					_watchingVideo = true;
					forceStop = false;
					return;
				}
			}

		}

		// Other video types give up silently when no ad is loaded.
		if (typeVideo != TypePromoteVideo.MakeMoney) {
			return;
		}

		NotiBoard.OpenLoading(BigTwo.NgonNgu.NgonNguFactory.Instance.Loading, () => {
			StopPlay();
		});
		CheckNetworkAvailble (() => {
			StartCoroutine(ReLoadAd());
		}, () => {
			NotiBoard.OpenNoti(BigTwo.NgonNgu.NgonNguFactory.Instance.MustHaveConnect);
		});
	}

	private void CheckNetworkAvailble(System.Action success, System.Action failed){
		StartCoroutine(Util.checkInternetConnection((isConnected) => {
			if (isConnected){
				success();
			} else {
				failed();
			}
		}));
	}

	IEnumerator ReLoadAd () {
		LoadAd ();
		float timeWatch = timeInit;
		float timeWait = 0.5f;
		while (!IsReady () && !forceStop){
			// Each pass costs the 0.5 s wait plus the frame time, so the budget of 15 runs out
			// after fewer than 30 passes, about 15 s of real time or less.
			timeWatch -= Time.deltaTime + timeWait;
			if (timeWatch < 0) {
				NotiBoard.OpenNoti(BigTwo.NgonNgu.NgonNguFactory.Instance.PleaseRetry, BigTwo.NgonNgu.NgonNguFactory.Instance.Failed);
				yield break;
			}
			yield return new WaitForSeconds(timeWait);
		}
		NotiBoard.DestroyNoti ();
		if (!forceStop) {
			// Replays through PlayAdVideo now that IsReady has reported a loaded network.
			PlayAdVideo (typeVideo);
		}
		// Cleared so that a cancel during this wait does not block the next attempt.
		forceStop = false;
	}

	private void HandleResultCallBack(MyAd.MyAdNetwork network){
		network.OnAdRewarded += (sender, args) => {
			// Rewards count only for a playback started here, not for stray callbacks.
			if (_watchingVideo) {
				OnRewardedHandle ();
				OnAdRewarded (sender, args);
				OnAdFinished (sender, args);
				_watchingVideo = false;
			}
		};
		network.OnAdSkipping += (sender, args) => {
			Debug.Log("The ad was skipped before reaching the end.");
			NotiBoard.OpenNoti (BigTwo.NgonNgu.NgonNguFactory.Instance.VideoSkiped, BigTwo.NgonNgu.NgonNguFactory.Instance.Alert);

			OnAdFinished (sender, args);
			_watchingVideo = false;
		};
		network.OnAdLimited += (sender, args) => {
			NotiBoard.OpenNoti (BigTwo.NgonNgu.NgonNguFactory.Instance.CantShowVideo, BigTwo.NgonNgu.NgonNguFactory.Instance.Error);
			Debug.LogError("The ad failed to be shown.");

			OnAdFinished (sender, args);
			_watchingVideo = false;
		};
		network.OnAdLoaded += (sender, args) => {

		};
		network.OnAdFailedToLoad += (sender, args) => {

			// A failed load reports finished but leaves _watchingVideo unchanged.
			OnAdFinished (sender, args);
		};
		network.OnAdOpening += (sender, args) => {
			
		};
		network.OnAdStarted += (sender, args) => {
			
		};
		network.OnAdClosed += (sender, args) => {
			OnAdFinished (sender, args);
			_watchingVideo = false;
		};
		network.OnAdLeavingApplication += (sender, args) => {
			OnAdFinished (sender, args);
			_watchingVideo = false;
		};
	}

	private void OnRewardedHandle()
	{
		// Counts every rewarded video, whatever its type.
		ZPlayerPrefs.SetFloat ("timeWatchVideo", ZPlayerPrefs.GetFloat ("timeWatchVideo") + 1);
		ZPlayerPrefs.Save ();
		switch (typeVideo) {
		case TypePromoteVideo.DoubleBet:
			case TypePromoteVideo.DoubleWin:
			case TypePromoteVideo.DecreaseLose:
			// These three types get no payout here; only the counter above changes.
			break;
		case TypePromoteVideo.MakeMoney:
			NotiBoard.OpenNoti(BigTwo.NgonNgu.NgonNguFactory.Instance.Watched + "\n" + BigTwo.NgonNgu.NgonNguFactory.Instance.WasRewarded + " " + _parameter.VideoSalary.ToString("N0", Const.CultureXu) + " " + BigTwo.NgonNgu.NgonNguFactory.Instance.Currency , ()=>{
				// Level-up handling runs from the notice's callback, with a further callback that
				// spawns the level-up particles.
				Config.LevelManager.XuLyLevelUp(null, () => {
					Instantiate(Resources.Load("Particles/Levelup"));
				}, null);
			});
			ZPlayerPrefs.SetLong ("chipPlayer", ZPlayerPrefs.GetLong ("chipPlayer") + _parameter.VideoSalary);
			ZPlayerPrefs.Save ();
			// Refreshes an open coin popup so it shows the new balance.
			GameObject makeMoney = GameObject.Find ("PopupThemXu");
			if (makeMoney != null && makeMoney.activeSelf) {
				makeMoney.GetComponent<PopupThemXu>().SetText ();
			}
			break;
		}
	}
	private bool forceStop;
	public void StopPlay(){
		// Read by ReLoadAd; also set when the loading board is cancelled.
		forceStop = true;
	}
}
