using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script ends the reply setup/preview and waits for the player's reply.

[ActionCategory("3Masters Dialogue")]
[Tooltip("This waits for the reply, and ends the setup/preview state.")] 
public class WaitForReply : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	/// <summary>
	/// Ends the preview pass: from here PCReplyEnd sends replychosen, and NewPCReply and
	/// PCDialogueChecks do nothing.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//yay I'm done with the list!
		diagscript.bispreview = false;
		
		//I update the panels
		tablecheck tablechecker = diagscript.odialogueparent.GetComponent<tablecheck>();
		// Clearing bhasupdated asks the panels' tablecheck to refresh now the whole reply list is
		// built.
		tablechecker.bhasupdated = false;
		
		Finish ();
	}
	
}
