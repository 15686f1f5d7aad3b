using System.Security.Cryptography;
using HutongGames.PlayMaker;
using UnityEngine;

//this script adds an icon to the pc reply

[ActionCategory("3Masters Dialogue")]
[Tooltip("Add an icon to the reply. Make sure you place this AFTER the dialogue action. Icons represent things like factions, classes, and key points in intrigues like Secrets and Pressure Points.")] 
public class PCIcon : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("This is the Icon. It should be a prefab gameobject from the Icons Prefabs folder.")]
	public FsmGameObject oicon;


	
	
	/// <summary>
	/// The icon attaches to the reply the dialogue action built. With no bispreview check it
	/// reaches the master on both passes.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Then I call the icon
		diagscript.pcicon(oicon.Value);
		
		Finish ();
	}
	
}
