using UnityEngine;

public class combatspecs : MonoBehaviour {
	public combatgridmain thiscombatsgrid;	// The hexgrid this battle is fought on
	public charactercombatsheet[] combatfoes = new charactercombatsheet[0];	// The enemy lineup, filled from the front
	public Transform[] tfoelocations = new Transform[0];	// The grid cells the foes start on, one per foe
	public Transform[] tPClocations = new Transform[0];	// The grid cells the party starts on, one per pc
}
