using UnityEngine;

public class hazardgridmain : MonoBehaviour {
	/// <summary>
	/// Only holds a reference to the gui script for now.
	/// </summary>
	public adventureguimain guiscript;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
