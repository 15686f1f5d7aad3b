using UnityEngine;

/// <summary>
/// Has no fields or behaviour; it only serves as a marker component.
/// </summary>
public class titledata : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
