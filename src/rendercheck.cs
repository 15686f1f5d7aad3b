/*
 * Forwards this renderer's visibility changes to the charactercombatsheet on its parent, which
 * must have one.
 */
using UnityEngine;

public class rendercheck : MonoBehaviour {
	
	private charactercombatsheet charcombatsheet;
	
	void Start(){
		charcombatsheet = transform.parent.GetComponent<charactercombatsheet>();
	}
	
	void OnBecameInvisible() {
		charcombatsheet.goInvisible();
    }

    void OnBecameVisible() {
        charcombatsheet.goVisible();
    }
}
