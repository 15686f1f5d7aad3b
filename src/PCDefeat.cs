using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this ends the intrigue in defeat

[ActionCategory("3Masters Dialogue")]
[Tooltip("Place this on a PCReply when clicking it will admit defeat and take the game to the loading screeen. Normally, thsi is placed on a preset PCReply, after a _defeated check has been made to determine wether any pcs replain unbanished.")] 
public class PCDefeat : FsmStateAction {
	
	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	//clicking this
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Then I call for defeat
        diagscript.intriguedefeat();

		
		// No bispreview check, so intriguedefeat is called on every entry of its state, not only
		// after a click.
		Finish ();
	}
	
}
