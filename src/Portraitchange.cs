using System.Security.Cryptography;
using HutongGames.PlayMaker;

using UnityEngine;
using UnityEngine.UI;

//this script changes the portrait of a pc or npc, or resets it to the default.

[ActionCategory("3Masters Dialogue")]
[Tooltip("Change the portrait of a PC or NPC, or return the portrait to the default by leaving the field blank.")] 
public class Portraitchange : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("Tick this if the portrait is for an npc- otherwise, leave it unticked.")]
	public FsmBool bisnpc;
	
	[Tooltip("This is the new texture for the portrait. Leave it blank to reset the portrait to the character default.")]
	public FsmTexture tnewpic;
	

	
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Now I call for the change in the dialogue panels
		if (tnewpic.Value != null)
			{
				// A null texture is the reset signal, so an empty portrait cannot be set; bisnpc
				// picks the npc side over the pc side.
				diagscript.setportrait(bisnpc.Value, tnewpic.Value);
			}
		
		else
			{
				// Reached when the texture field is blank; restores the default for the side
				// bisnpc selects.
				diagscript.setportraitdefault(bisnpc.Value);
			}
		
		Finish ();
	}
	
}
