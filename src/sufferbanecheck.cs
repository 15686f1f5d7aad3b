using UnityEngine;

public class sufferbanecheck : MonoBehaviour {
	
	/// <summary>
	/// The base check always refuses the bane.
	/// </summary>
	public virtual bool sufferbane(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		bool bcansuffer=false;
		return bcansuffer;
	}
}
