using UnityEngine;

/// <summary>
/// Destroys the animated object when its state exits.
/// </summary>
public class DisAppearBehavior : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		GameObject.Destroy (animator.gameObject);
	}
}
