/*
 * Primary damage check that passes every target, including those on the attacker's own side.
 */
using UnityEngine;

public class primrydmgdealtoall : primarydamagecheck {
	
	public override bool primarydmg(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		return true;
	}
}
