/*
 * Offers a rewarded ad at the end of a game. ShowEndGamePromoteWin and ShowEndGamePromoteLose roll
 * a chance. If an ad is ready, ShowPromoteVideo spawns one animated offer button under CanvasObj,
 * shows a guide and plays a looping sound. A click plays the ad and hides the offer. The guide's
 * callback or OnAdFinished ends the offer through FillingDone, and OnAdRewarded applies the reward
 * on RealPlay according to typePromote. The flags are static and shared by every instance:
 * isFillingVideo while an offer is up, isDone false from a click until the ad is rewarded or
 * finished, isRewarded once a reward is paid.
 */
using System;
using BigTwo.NgonNgu;
using UnityEngine;
using UnityEngine.UI;

public class VideoPromoteManager : MonoBehaviour
{
    public float speedShow = 0.2f;
    public GameObject VideoPrefab;
    public GameObject CanvasObj;
    public GameObject TopRight;

    /// <summary>
    /// These are compared with Random.Range(0, 99), which returns 0..98. So probalityDouble 20
    /// shows the offer on rolls 0..19, 20 of 99 outcomes.
    /// </summary>
    public int probalityBet = 80;
    public int probalityDouble=20;
    public int probalityLose=50;

    public TypePromoteVideo typePromote;

    RealPlay _realPlay;

    public static bool isFillingVideo = false;
    public static bool isRewarded = false;
    public static bool isDone = true;

    public static bool isFillingDone
    {
        get { return !isFillingVideo; }
    }

    private static GameObject videoObjUnique = null;
    private static bool hadDoubleBet = false;

    private void Awake()
    {
        _realPlay = GetComponent<RealPlay>();
        // Ad events are subscribed here and removed in OnDestroy.
        AdVideoManager.Instance.OnAdRewarded += OnAdRewarded;
        AdVideoManager.Instance.OnAdFinished += OnAdFinished;
    }

    public bool ShowEndGamePromoteWin()
    {
        // Reset before the roll, so an earlier reward never counts, even when no offer appears.
        isRewarded = false;
        if (UnityEngine.Random.Range(0,99) >= probalityDouble) { 
            return false;
        }

        return ShowPromoteVideo(TypePromoteVideo.DoubleWin);
    }

    public bool ShowEndGamePromoteLose()
    {
        isRewarded = false;
        if (UnityEngine.Random.Range(0, 99) >= probalityLose)
        {
            return false;
        }

        return ShowPromoteVideo(TypePromoteVideo.DecreaseLose);
    }

    /// <summary>
    /// Done You can dispath a type of Promote
    /// </summary>
    /// <param name="type"></param>
    public void ShowVideo(TypePromoteVideo type)
    {
        AdVideoManager.Instance.PlayAdVideo(type);
    }

    private void ChangeText(string t)
    {
        VideoPrefab.GetComponentInChildren<Text>().text = t;
    }

    private bool ShowPromoteVideo(TypePromoteVideo type)
    {
        // When no ad is ready it requests a load and returns false, so the caller continues
        // without an offer.
        if (AdVideoManager.Instance.IsReady())
        {
            // Set before Instantiate, so the new object's FillVideoComponent.OnEnable reads this
            // speed.
            FillVideoComponent._speedFill = speedShow;
            typePromote = type;
            switch (type)
            {
                case TypePromoteVideo.DoubleWin:
                    // The guide's callback ends the offer through FillingDone.
                    GuidePlay.Instance.ShowGuide(NgonNguFactory.Instance.SkipLily, () => { FillingDone(); });
                    // Edits the prefab's text before it is copied below, so the copy shows it.
                    ChangeText(NgonNguFactory.Instance.DoubleReward);
                    break;
                case TypePromoteVideo.DecreaseLose:
                    GuidePlay.Instance.ShowGuide(NgonNguFactory.Instance.SkipLily, () => { FillingDone(); });
                    ChangeText(NgonNguFactory.Instance.Exempt);
                    break;
            }
            // Keeps at most one offer object by destroying the previous one.
            if (videoObjUnique != null)
            {
                Destroy(videoObjUnique);
            }
            videoObjUnique = Instantiate(VideoPrefab);
            // false keeps the prefab's local layout under the canvas.
            videoObjUnique.transform.SetParent(CanvasObj.transform, false);
            isFillingVideo = true;
            videoObjUnique.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Marks the coming ad as started from this offer; OnAdRewarded pays only while
                // isDone is false.
                isDone = false;
                ShowVideo(type);
                videoObjUnique.GetComponent<Button>().enabled = false;
                // Freezes the offer animation. CallDisAppearAnimation sets the speed back to 1 to
                // play DisAppear.
                videoObjUnique.GetComponent<Animator>().speed = 0f;
                videoObjUnique.GetComponent<Button>().enabled = false;
                Manager.Audio.Instance.Stop(); 
                CallDisAppearAnimation();
            });
            Manager.Audio.Instance.PlayAudioRepeat("TikTok");

            return true;
        }
        else
        {
            AdVideoManager.Instance.LoadAd();
            return false;
        }
    }

    /// <summary>
    /// isDone becomes true on every finish, so OnAdRewarded pays out only if it arrives before this
    /// event.
    /// </summary>
    private void OnAdFinished(object sender, EventArgs args)
    {
        isDone = true;
        // After a click isFillingVideo is still true, so the finish reaches FillingDone. That
        // clears the flag, hides the guide and plays "Ding".
        if (!isFillingVideo)
        {
            return;
        }

        FillingDone();
    }

    /// <summary>
    /// The reward depends on this instance's typePromote. DoubleBet changes no coins here but still
    /// counts as rewarded. Only the video the offer started (isDone false since the click) counts.
    /// </summary>
    private void OnAdRewarded(object sender, EventArgs args)
    {
        if (isDone)
        {
            return;
        }
        switch (typePromote)
        {
            case TypePromoteVideo.DoubleWin:
                _realPlay.NhanDoiXu();
                break;
            case TypePromoteVideo.DecreaseLose:
                _realPlay.MienThuaXu();
                break;
            case TypePromoteVideo.DoubleBet:
                break;
            default:
                break;
        }

        // isDone is set here, so a repeated reward event for the same ad pays only once.
        isRewarded = true;
        isDone = true;
    }

    /// <summary>
    /// Clears the reference after starting DisAppear, so a later offer does not Destroy this
    /// object. A second call only hides the guide.
    /// </summary>
    private static void CallDisAppearAnimation()
    {
        if (videoObjUnique != null)
        {
            videoObjUnique.GetComponent<Animator>().speed = 1f;
            videoObjUnique.GetComponent<Animator>().Play("DisAppear");
            videoObjUnique = null;
        }
        GuidePlay.Instance.DisAppearGuide();
    }

    /// <summary>
    /// Static so the guide callback and OnAdFinished can both end the offer. The log shows the
    /// state before it is cleared.
    /// </summary>
    public static void FillingDone()
    {
        Debug.Log("Filling Done: " + isFillingDone);
        isFillingVideo = false;
        CallDisAppearAnimation();
        Manager.Audio.Instance.PlayAudio("Ding");
    }

    /// <summary>
    /// Any exception while unsubscribing is ignored, so destruction continues.
    /// </summary>
    private void OnDestroy()
    {
        try
        {
            AdVideoManager.Instance.OnAdFinished -= OnAdFinished;
            AdVideoManager.Instance.OnAdRewarded -= OnAdRewarded;
        }
        catch (Exception)
        {
        }
    }
}
