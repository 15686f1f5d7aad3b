/*
 * When OnActivate is called, prints the received flag and this GameObject.
 */
using UnityEngine;

public class heloo : MonoBehaviour {

	private void OnActivate(bool boxyes){
		print(boxyes);
		print(this.gameObject);
	}
}
