/*
 * Requests a MakeMoney rewarded video from the shared video manager.
 */
using UnityEngine;

public class VideoPlatform : MonoBehaviour {
	public void PlayVideoAd(){
		AdVideoManager.Instance.PlayAdVideo (TypePromoteVideo.MakeMoney);
	}
}
