/*
 * When clicked, turns off the collider on this game object.
 */
using UnityEngine;

public class testdisablescript : MonoBehaviour {

	void OnClick() 
	{
		Collider copcolider=gameObject.GetComponent<Collider>();
		copcolider.enabled=false;
	}
}
