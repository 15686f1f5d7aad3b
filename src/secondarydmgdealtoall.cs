/*
 * Secondary damage check that passes every target, including those on the attacker's own side.
 */
using UnityEngine;

public class secondarydmgdealtoall : secondarydamagecheck {
	
	public override bool secondarydmg(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		return true;
	}
}
