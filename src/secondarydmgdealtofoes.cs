/*
 * Secondary damage check that passes a target only when its bispc side differs from the
 * attacker's.
 */
using UnityEngine;

public class secondarydmgdealtofoes : secondarydamagecheck {
	
	public override bool secondarydmg(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		if(targettocheck.bispc != attacker.bispc){
			return true;
		}
		return false;
	}
}
