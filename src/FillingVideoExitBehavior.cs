using UnityEngine;

/// <summary>
/// Signals that the video fill animation has finished when its state exits.
/// </summary>
public class FillingVideoExitBehavior : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		VideoPromoteManager.FillingDone ();
	}
}
