/*
 * Bane check that passes only the primary target, and only when it is on the attacker's opposite
 * side.
 */
using UnityEngine;

public class primaryfoecopsbane : sufferbanecheck {
	
	public override bool sufferbane(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		if(primarytarget == targettocheck && targettocheck.bispc != attacker.bispc){
			return true;
		}
		return false;
	}
}
