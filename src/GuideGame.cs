/*
 * Runs a guide character that speaks through a chat bubble (objChat, with its text in objText) and
 * steps through a scripted tutorial. lilyState picks the mode. In GUIDE, NextState shows listTexts
 * in order and disables every touch target. In CHAT, taps show random lines from NgonNguFactory.
 * Subclasses override NextState to switch on colliders and "hand" markers of listTouch entries per
 * step, and flagTouchNext decides whether OnClickNext may advance.
 */
using UnityEngine;
using UnityEngine.UI;
using BigTwo.NgonNgu;

public class GuideGame : MonoBehaviour {

    /// <summary>
    /// Searches the scene for a GuideMenuStart on every access, with no caching. Unity returns null
    /// when none is active.
    /// </summary>
    public static GuideGame Instance
    {
        get
        {
            return FindObjectOfType<GuideMenuStart>();
        }
    }

    public GameObject[] listTouch;
    public string[] listTexts;
    public GameObject objGuide;
    public GameObject objChat;
    public GameObject objText;
    /// <summary>
    /// Index of the next listTexts entry. NextState post-increments it, and GuideMenuStart reads
    /// the increased value to choose a target.
    /// </summary>
    public int state;
    /// <summary>
    /// While false, OnClickNext ignores taps. EnableCollider clears it, so the step waits for the
    /// enabled target instead.
    /// </summary>
    public bool flagTouchNext;
    public bool flagSelectPopup;
    public enum LilyState
    {
        GUIDE, CHAT, GUIDE_PLAY
    }
    public LilyState lilyState = LilyState.CHAT;

 
    /// <summary>
    /// Enters GUIDE mode with all listTouch colliders off and greets the player by the stored
    /// "playerName". If the object is enabled afterwards, OnEnable's WelcomeBack resets the mode to
    /// CHAT.
    /// </summary>
    public void StartGuide()
    {
        SetFalseAllCollider();
        objChat.SetActive(false);
        objGuide.SetActive(true);
        objText.GetComponent<Text>().text = NgonNguFactory.Instance.XinChao + " " + ZPlayerPrefs.GetString("playerName") + "! " + NgonNguFactory.Instance.FirstMeeting;
        objChat.SetActive(true);
        objChat.GetComponent<Animator>().Play("Appear");
        lilyState = LilyState.GUIDE;
    }

    void OnEnable()
    {
        WelcomeBack();
    }

    public void WelcomeBack()
    {
        objChat.SetActive(false);
        objGuide.SetActive(true);
        objText.GetComponent<Text>().text = NgonNguFactory.Instance.Chao + " " + ZPlayerPrefs.GetString("playerName") + "! " + NgonNguFactory.Instance.WelcomeBack;
        objChat.SetActive(true);
        objChat.GetComponent<Animator>().Play("Appear");
        lilyState = LilyState.CHAT;
    }

    public virtual void NextState()
    {
        switch (lilyState)
        {
            case LilyState.GUIDE:
                // Once all texts have been shown, the next call switches to CHAT and shows
                // nothing. With three texts, calls one to three show them, and the fourth call
                // (state 3) switches mode.
                if (state >= listTexts.Length)
                {
                    lilyState = LilyState.CHAT;
                }
                else
                {
                    SetFalseAllCollider();
                    SetFalseAllHand();
                    ChangeText(listTexts[state++]);
                }
                break;
            case LilyState.CHAT:
                ToggleChat(RandomChat());
                break;
        }  
    }

    public void TurnOffChat()
    {
        // In GUIDE mode the bubble stays open, so a tap cannot dismiss tutorial text.
        if (lilyState == LilyState.GUIDE) return;
        if(objChat.activeSelf) objChat.SetActive(false);
    }

    public void ToggleChat(string chatOn)
    {
        if (objChat.activeSelf)
        {
            TurnOffChat();
        }
        else
        {
            ChangeText(chatOn);
        }
    }



    public void SexyAction()
    {
        switch (lilyState)
        {
            case LilyState.GUIDE:
                OnClickNext();
                break;
            case LilyState.CHAT:
                ChangeText(RandomSexyChat());
                break;
        }
    }

    public virtual void SetFalseAllCollider()
    {
        foreach (GameObject obj in listTouch)
        {
            if (obj.GetComponent<BoxCollider2D>() != null)
                obj.GetComponent<BoxCollider2D>().enabled = false;
            if (obj.GetComponent<CircleCollider2D>() != null)
                obj.GetComponent<CircleCollider2D>().enabled = false;
        }
    }

    public virtual void SetFalseAllHand()
    {
        foreach (GameObject obj in listTouch)
        {
            // Find with a plain name looks only at direct children named "hand".
            Transform hand = obj.transform.Find("hand");
            if (hand != null)
                hand.gameObject.SetActive(false);
        }
    }

    public virtual void EnableCollider(int indexTouch)
    {
        if (listTouch[indexTouch].GetComponent<BoxCollider2D>() != null)
            listTouch[indexTouch].GetComponent<BoxCollider2D>().enabled = true;
        if (listTouch[indexTouch].GetComponent<CircleCollider2D>() != null)
            listTouch[indexTouch].GetComponent<CircleCollider2D>().enabled = true;
        flagTouchNext = false;
    }

    public virtual void EnableHand(int indexTouch)
    {
        Transform hand = listTouch[indexTouch].transform.Find("hand");
        if (hand != null)
            hand.gameObject.SetActive(true);
    }

    public virtual void OnClickNext()
    {
        if (flagTouchNext)
        {
            NextState();
        }
    }

    public void ChangeText(string text)
    {
        objChat.SetActive(false);
        objText.GetComponent<Text>().text = text;
        objChat.SetActive(true);
        objChat.GetComponent<Animator>().Play("Appear");
    }

    public string RandomChat()
    {
        // Range with int arguments excludes the upper bound, so r runs from 0 to GuideChatCount -
        // 1.
        int r = Random.Range(0, NgonNguFactory.GuideChatCount);
        return NgonNguFactory.Instance.GuideChat(r);
    }

    public string RandomSexyChat()
    {
        int r = Random.Range(0, NgonNguFactory.GuideChatSexCount);
        return NgonNguFactory.Instance.LilySexy(r);

    }
}
