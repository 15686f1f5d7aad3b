using UnityEngine;

public class secondarydamagecheck : MonoBehaviour {
	
	/// <summary>
	/// The base check always refuses the secondary damage.
	/// </summary>
	public virtual bool secondarydmg(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker){
		bool bcandmg=false;
		return bcandmg;
	}
}
