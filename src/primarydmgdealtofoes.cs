/*
 * Primary damage check that passes a target only when its bispc side differs from the attacker's.
 */
using UnityEngine;

public class primarydmgdealtofoes : primarydamagecheck {
	
	public override bool primarydmg(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		if(targettocheck.bispc != attacker.bispc){
			return true;
		}
		return false;
	}
}
