/*
 * Animator state behaviour that, on entry, passes fstart and fend to the character's
 * specialmovepath, then calls touchdown once normalized time reaches fend.
 */
using UnityEngine;

public class specialmove : StateMachineBehaviour {
	public float fstart;
	public float fend;
	
	[HideInInspector]
	public charactercombatmovement thischar;
	[HideInInspector]
	public bool bgo = false;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		bgo = true;
		if(thischar != null){
			thischar.specialmovepath(fstart, fend);
		}
		
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// bgo limits touchdown to one call per entry, and thischar must be assigned by this point.
		if(bgo == true && stateInfo.normalizedTime >= fend){
			thischar.touchdown();
			bgo = false;
		}
	}
}
