/*
 * Bane check that passes the primary target alone, whichever side it is on.
 */
using UnityEngine;

public class primarytgtcopsbane : sufferbanecheck {
	
	public override bool sufferbane(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		if(primarytarget == targettocheck){
			return true;
		}
		return false;
	}
}
