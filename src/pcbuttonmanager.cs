/*
 * Holds a reference to a button prefab; its Start is empty.
 */
using UnityEngine;

public class pcbuttonmanager : MonoBehaviour {
	
	public GameObject pcbuttonprefab;
	
	void Start () {
		
	}
	
	
}
