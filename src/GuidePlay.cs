/*
 * Shows a guide popup with the given text, routes each active child button to one callback, and
 * plays the hide animation on request. A lazily found cached instance gives other code access.
 */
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
            // Unity's null check is also true for a destroyed object, so a destroyed instance
            // prompts a new scene search.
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

        foreach (Button bt in GetComponentsInChildren<Button>())
        {
            bt.enabled = true;
            // The action of an earlier call is dropped, so a press runs only this one.
            bt.onClick.RemoveAllListeners();
            bt.onClick.AddListener(delegate { onClick(); });
        }    
    }

    public void DisableGuideCollider()
    {
        foreach (Button bt in GetComponentsInChildren<Button>())
        {
            // This stops presses without removing listeners, which stay until the next ShowGuide
            // call replaces them.
            bt.enabled = false;
        }
    }

    public void DisAppearGuide()
    {
        objGuide.GetComponent<Animation>().Play("disAppearGuide");
    }
}
