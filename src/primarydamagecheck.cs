using UnityEngine;

public class primarydamagecheck : MonoBehaviour {
	
	/// <summary>
	/// The base check always refuses the primary damage.
	/// </summary>
	public virtual bool primarydmg(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		bool bcandmg=false;
		return bcandmg;
	}
}
