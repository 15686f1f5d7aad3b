using UnityEngine;

public class combatbane : banedata {
	//clauses fired when this bane is added or removed, stops at the first empty one
	public combatclause[] clauselist = new combatclause[0];
}
