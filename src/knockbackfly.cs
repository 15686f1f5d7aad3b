using UnityEngine;

public class knockbackfly : StateMachineBehaviour {
	public float fstart;
	public float fend;
	
	[HideInInspector]
	public charactercombatmovement thischar;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Flies the character to its forced move destination between this state's normalized
		// start and end times. The landing is left to the pronestand state.
		if(thischar != null){
			thischar.fknockbackpath(fstart, fend);
		}
	}
}
