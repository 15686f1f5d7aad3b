using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script lets the pc leave the intrigue hub and pair up with one of the npcs.

[ActionCategory("3Masters Dialogue")]
[Tooltip("The PC Laaves the intrigue hub, and 'partners up' with one of the npcs active in the intrigue. This action doubles as a null check: A reply with this on it won't even spawn unless the hub it's pointing to is unoccupied. Make sure you put this high in the action list, right after any other checks.")] 
public class PCLeaveHub : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;

	[Tooltip("The npc/slot the pc will 'pair up' with.")]
	public FsmInt npcint;
	
	/// <summary>
	/// npcint is an intrigue slot, not an object. pcleavehub runs on the preview pass and after the
	/// click alike, so the master tells the two apart.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Then i know that the pc is always the owner, and that they themselves can't 'leave'
		//So I just send the slot to the master script
		diagscript.pcleavehub(npcint.Value);
		
		Finish ();
	}
	
}
