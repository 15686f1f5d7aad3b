/*
 * Prints a message naming this object whenever a collider enters its trigger.
 */
using UnityEngine;

public class triggermoo : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		print (gameObject+"moo! the trigger as been entered!!");
	}
}
