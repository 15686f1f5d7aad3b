/*
 * Animator state behaviour that shows a move's aura on the character partway through the state and
 * swaps it for a burst effect later. On entry it takes the aura and burst prefabs for the
 * combatant's fighting style from combatmaster's current move. Updates spawn the aura, parented to
 * the character, once normalized time reaches fspawntime. Past fdeletetime they destroy it and
 * spawn the burst at tburstloc, which has to be set in the inspector. Exit repeats that cleanup
 * for a state that ends early.
 */
using UnityEngine;

public class moveaura : StateMachineBehaviour {
	public float fspawntime;
	public float fdeletetime;
	public Transform tauraloc;
	public Transform tburstloc;
	private bool bgo = false;
	private combatmaster combatscript;
	private charactercombatsheet thiscombatant;
	
	private Transform tauraspawned;
	private Transform tburstspawned;
	private Transform taura;
	private Transform tburst;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Arms the single aura spawn for this entry of the state.
		bgo = true;
		combatscript = animator.GetComponent<charactercombatmovement>().combatscript;
		thiscombatant = animator.GetComponent<charactercombatsheet>();
		
		tauraloc = animator.gameObject.transform;
		taura = combatscript.currentmove.findsfxbystyle(thiscombatant.FightingStyle).taura;
		tburst = combatscript.currentmove.findsfxbystyle(thiscombatant.FightingStyle).tburst;
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// The aura spawns only while bgo is true, so once per entry.
		if (bgo == true && stateInfo.normalizedTime >= fspawntime && combatscript.currentmove.MoveSfxByStyle.Length > 0) {
			tauraspawned = Instantiate(taura, tauraloc.position, tauraloc.rotation) as Transform;
			tauraspawned.parent = tauraloc;
			bgo = false;
		}
		
		// Runs only after the aura step has cleared bgo.
		if (bgo == false && stateInfo.normalizedTime >= fdeletetime && (combatscript.currentmove && combatscript.currentmove.MoveSfxByStyle.Length > 0)) {
			if(tauraspawned != null){
				Destroy(tauraspawned.gameObject);
			}
			
			if(tburst != null){
				tburstspawned = Instantiate(tburst, tburstloc.position, tburstloc.rotation) as Transform;
				// One burst an entry: none again next frame, nor on exit.
				tburst = null;
			}
		}
	}
		
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		//catches if the movement didn't continue to the end of the move
		if(combatscript.currentmove && combatscript.currentmove.MoveSfxByStyle.Length > 0){
			if(tauraspawned != null){
				Destroy(tauraspawned.gameObject);
			}
			
			if(tburst != null){
				tburstspawned = Instantiate(tburst, tburstloc.position, tburstloc.rotation) as Transform;
			}
		}
	}
}
