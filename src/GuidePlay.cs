using UnityEngine;
using UnityEngine.UI;
using System;

public class GuidePlay : GuideGame
{

    private static GuidePlay _instance;
    public static GuidePlay Instance
    {
        get
        {
            // A destroyed instance also counts as null, forcing a new search.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GuidePlay>();
            }


            return _instance;
        }
    }

    public void ShowGuide(string text, Action onClick)
    {
        objGuide.GetComponent<Animation>().Play("appearGuide");
        objChat.SetActive(false);
        objGuide.SetActive(true);
        objText.GetComponent<Text>().text = text;
        objChat.SetActive(true);
        lilyState = LilyState.GUIDE_PLAY;

        // Buttons under inactive children are skipped and keep their state.
        foreach (Button bt in GetComponentsInChildren<Button>())
        {
            bt.enabled = true;
            // Listeners are never removed here, so a press also runs every action passed to
            // earlier calls.
            bt.onClick.AddListener(delegate { onClick(); });
        }    
    }

    public void DisableGuideCollider()
    {
        foreach (Button bt in GetComponentsInChildren<Button>())
        {
            bt.enabled = false;
        }
    }

    public void DisAppearGuide()
    {
        objGuide.GetComponent<Animation>().Play("disAppearGuide");
    }
}
