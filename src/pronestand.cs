/*
 * On entering the state, plays special animation 0, clears the reaction flag and updates the
 * character's home grid, if thischar is set.
 */
using UnityEngine;

public class pronestand : StateMachineBehaviour {
	
	public charactercombatmovement thischar;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(thischar != null){
			thischar.firespecialanimation(0);
			thischar.anim.SetBool("reaction", false);
			thischar.newhomegrid();
		}
	}
}
