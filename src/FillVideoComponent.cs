/*
 * Drives the Animator of the ad offer object. OnEnable copies the shared _speedFill into the
 * "speedFill" parameter; VideoPromoteManager sets that value just before it instantiates the
 * offer. Setting finishAppear to true sets "doneAppear".
 */
using BigTwo.NgonNgu;
using UnityEngine;
using UnityEngine.UI;

public class FillVideoComponent : MonoBehaviour{

    public static float _speedFill = 1f;

    Animator animator;

    /// <summary>
    /// Always reads false. Assigning true calls FinishAppear, and assigning false does nothing.
    /// </summary>
    public bool finishAppear {
        get { return false; }
        set {
            if (value)
            {
                FinishAppear();
            }
        }
    }
    private void OnEnable()
    {
        animator = GetComponent<Animator>();
        animator.SetFloat("speedFill", _speedFill);
    }

    public void FinishAppear()
    {
        animator.SetBool("doneAppear", true);

    }
}
