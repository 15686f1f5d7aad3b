using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script  returns the pc to the main intrige hub, after they've finished talking to the current npc.

[ActionCategory("3Masters Dialogue")]
[Tooltip("This returns the pc to the hub, after they've been talkng to a particular NPC in an intrigue.")] 
public class PCReturnToHub : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;

	/// <summary>
	/// pcenterhub runs on every entry, preview included, because bispreview is not checked here.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Then I call it.
		//This is ONLY used when a hub is occupied by a pc- usually what happens is that once the npc is done talking, they're switched. but atimes an npc will refuse to talk to the pc, and so we need this.
		diagscript.pcenterhub();
		
		Finish ();
	}
	
}
