using UnityEngine;

public class zoneeffects : MonoBehaviour {

	public GameObject ozonesound;
	public GameObject ozoneparticle;
	public GameObject ozonesingleparticle;


	/// <summary>
	/// Holds seven stat values per zone.
	/// </summary>
	public int[] izonestats=new int[7];
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
