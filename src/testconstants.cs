using UnityEngine;

/// <summary>
/// Holds a compile-time constant so other scripts can read it without an instance.
/// </summary>
public class testconstants1 : MonoBehaviour {

	public const string booyah="<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<booyah! constants work!!!";

}

public class testconstants2 : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Reads the constant through the type name, since const members are implicitly static.
		print (testconstants1.booyah);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
