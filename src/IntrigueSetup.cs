using System.Security.Cryptography;
using HutongGames.PlayMaker;

//This sets up an intrigue

[Tooltip("Basic setup for an intrigue. Place before any other intrigue actions! ")]
[ActionCategory("3Masters Dialogue")]
public class IntrigueSetup : FsmStateAction
{
	
	//Refrences ect...

	private statemachinedialogue diagscript;
	private convodeets convoscript;

	/// <summary>
	/// Runs once on entry and finishes at once, since all the setup work happens inside the master
	/// script.
	/// </summary>
	public override void OnEnter()
	{

		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		  diagscript = convoscript.masterscript;
		
		//Now I call the master a conversation start

		diagscript.intriguesetup();


		Finish ();
	}
	
}
