using UnityEngine;

public class gridnull : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the object in the scene but never drawn.
		GetComponent<Renderer>().enabled=false;
	}
}
