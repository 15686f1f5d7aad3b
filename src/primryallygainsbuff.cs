/*
 * Buff check that passes only the primary target, and only when it shares the attacker's bispc
 * side.
 */
using UnityEngine;

public class primryallygainsbuff : gainbuffcheck {
	
	public override bool getbuffed(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		if(targettocheck == primarytarget && targettocheck.bispc == attacker.bispc){
			return true;
		}
		return false;
	}
}
