using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script ends the intrigue, causing victory.

[ActionCategory("3Masters Dialogue")]
[Tooltip("Place this on a PCReply when clicking it will declare victory, normally after clicking a 'pressure break' PCReply just previously. ")] 
public class PCVictory : FsmStateAction {
	
	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	//clicking this
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Then I call for victory
		diagscript.intriguevictory();
		
		// No bispreview check, so the state holding this must only be reached after a click.
		Finish ();
	}
	
}
