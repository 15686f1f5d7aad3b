/*
 * Base character sheet holding five bane slots, with their durations in a matching parallel array.
 */
using UnityEngine;

public class characterbasesheet : MonoBehaviour {
    public int ibanecount;
    public banedata[] banelist = new banedata[5];
    public int[] ibanedurations = new int[5];


    void Start () {
	   
	}
	
	void Update () {
	
	}

}
