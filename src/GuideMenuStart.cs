/*
 * Maps start-menu tutorial steps to touch targets. After the base NextState advances state, the
 * new value picks which listTouch entry gets its collider and "hand" marker.
 */
using UnityEngine;

public class GuideMenuStart : GuideGame
{
    public override void NextState()
    {
        base.NextState();
        // state is read after the increment. Step 1 enables target 0, step 2 lets the next tap
        // advance, and steps 3–4 show hands on targets 1–2 without colliders. Steps 5–12 enable
        // target state - 1, so step 5 enables target 4.
        switch(state)
        {
            case 1:
                EnableCollider(0);
                EnableHand(0);
                break;
            case 2:
                flagTouchNext = true;
                break;
            case 3:
            case 4:
                EnableHand(state - 2);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
                EnableCollider(state - 1);
                EnableHand(state - 1);
                break;
        }
        if (lilyState == LilyState.GUIDE) objGuide.SetActive(true);
    }

    public void NextSelectPopup()
    {
        // The flag works once: SetTrueFlag arms it, and this call clears it whether or not it
        // advanced.
        if(flagSelectPopup) NextState();
        flagSelectPopup = false;
    }

    public void SetTrueFlag()
    {
        flagSelectPopup = true;
    }

    public void OnOffPlayPopup()
    {
        switch (lilyState)
        {
            case LilyState.GUIDE:
                objGuide.SetActive(true);
                NextState();
                break;
            case LilyState.CHAT:
                objGuide.SetActive(false);
                break;
        }
        
    }
}
