using UnityEngine;

/// <summary>
/// Start and Update have no bodies, so this component has no effect.
/// </summary>
public class pcbasics : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
