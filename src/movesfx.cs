using UnityEngine;

public class movesfx : MonoBehaviour {

	/// <summary>
	/// Only holds the aura and burst prefab references; Start and Update have no bodies.
	/// </summary>
	public Transform taura;
	public Transform tburst;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
