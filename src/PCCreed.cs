using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script changes the pc's current creed upon reply choice

[ActionCategory("3Masters Dialogue")]
[Tooltip("Changes the Creed the PC has active. Uses one integer, which indexes their array of creeds. Since this null checks the creed list on a pc, make sure it's above non-check events, with the other checks!")] 
public class PCCreed : FsmStateAction {
	
	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("This int refrences the pc's array of creeds: the main script also adds the creed's name to this reply's dialogue.")]
	public FsmInt creedint;
	
	
	/// <summary>
	/// creedint is passed on unchanged and indexes the pc's creed array, so keep it within that
	/// array's length.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Now I call it
		diagscript.newcreed(creedint.Value);
		
		
		Finish ();
	}
	
}
