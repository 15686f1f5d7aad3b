using System.Security.Cryptography;
using HutongGames.PlayMaker;

//This handles setting up for a new node, usually a state, having been cleared by the dialoguecheck node.

[ActionCategory("3Masters Dialogue")]
[Tooltip("Prepares for the new set of pc reply options, and cleans up after the NPC checks.")] 
public class NewNode : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	/// <summary>
	/// Use only after the NPC checks have passed; the master prepares for the next set of pc
	/// replies here.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		  diagscript = convoscript.masterscript;
		
		//Now i send this to the npc dialgoue panel.
		diagscript.newnode();

		Finish ();
	}
	
}
