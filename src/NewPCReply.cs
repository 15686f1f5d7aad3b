using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script allows us to start a reply option, which we'll use for various reasons.

[ActionCategory("3Masters Dialogue")]
[Tooltip("Sets up a new PC Reply option, but unlike the npc start, does NOT handle checks. Always put this at the start of the state, before anything else, including checks!")] 
public class NewPCReply : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		  diagscript = convoscript.masterscript;
		
		//Now i send this to the pc replies panel
		if (diagscript.bispreview == true)
			{
				// A reply is only built during the preview pass; on the pass after a click this
				// action just finishes.
				diagscript.newreply();
			}

		Finish ();
	}
	
}
