/*
 * Animator behaviour for reaction states: entry clears reactionstack, and every update from 90
 * percent of normalized time onward clears reaction.
 */
using UnityEngine;

public class reactionevents : StateMachineBehaviour {
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (stateInfo.normalizedTime >= 0.9){
			animator.SetBool("reaction", false);
		}
	}
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool("reactionstack", false);
	}
}
