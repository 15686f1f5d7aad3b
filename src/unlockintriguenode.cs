using System.Security.Cryptography;
using HutongGames.PlayMaker;

using UnityEngine;
using UnityEngine.UI;

//this script unlocks or locks a node of the intrigue.


[ActionCategory("3Masters Dialogue")]
[Tooltip("Unlocks a node of the intrigue, so that it can be viewed and manipulated with techniques, ect. It's best not to use this on the same action as the techniques/knacks, but if you msut, put it BEFORE the knack action.")] 
public class unlockintriguenode : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("This is the node of the intrigue that you are unlocking, ie, which number on that web of numbers between the npcs.")]
	public FsmInt iintriguenode;
	
	/// <summary>
	/// Defaults to true, so a new action unlocks unless this is cleared.
	/// </summary>
	[Tooltip("Wether you're unlocking, or locking the node.")]
	public FsmBool bunlock = true;
	
	/// <summary>
	/// No bispreview check, so the lock or unlock is applied on every entry, preview included.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Uunlock a node
		diagscript.unlockintriguenode(iintriguenode.Value, bunlock.Value);
		
		
		Finish ();
	}
	
}
