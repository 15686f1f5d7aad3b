/*
 * Overridable buff-eligibility check whose base version answers false for every target.
 */
using UnityEngine;

public class gainbuffcheck : MonoBehaviour {
	
	public virtual bool getbuffed(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		bool bcanbuff=false;
		return bcanbuff;
	}
}
