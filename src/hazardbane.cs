using UnityEngine;
using HutongGames.PlayMaker;

public class hazardbane : MonoBehaviour {
	
	[HideInInspector]
	public string sbanename;
	public string[] sbanetags=new string[5];//starts from 0
	
	// Use this for initialization
	void Awake () {
		// Uses the localized text for the object name when one exists, else the raw name.
		if(Localization.Get(gameObject.name)!=null){
			sbanename=Localization.Get(gameObject.name);
		}else{
			sbanename=gameObject.name;
		}
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
