using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script allows us to test a pc dialgoue to see if it's greyed out or not this is incredibly important for complex dialogue.

[ActionCategory("3Masters Dialogue")]
[Tooltip("Checks to see if a pc dialogue should be greyed out, or not present at all. Put it after 'new pc reply' but before all other actions on a pc reply state!")] 
public class PCDialogueChecks : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
		//the check info
	[Tooltip("If all of these tests are not passed, the reply option will be either greyed out and unselectable, OR not appear at all (null). Add 'null_' to the check strings to check a null event. If you only want some tests to be null, use an extra pccheck action, and Put the null checks above the non-nul checks in the action list.")]
    public FsmString teststrings; //the strings for the tests
	
	[Tooltip("When doing a bool test, this is the value you want/the value that will allow the node to fire. If the variable has yet to be set up, it will count as false.When doing an int check, tick this to test is the int value is equal to or above the target beloe, or leave it unticked for the opposite.")]
	public FsmBool testbool
    ;
	
	[Tooltip("This int checks a single int test. If you test an int, only use one string up above! You can use multiple pccheck actions if need be.")]
	public FsmInt testint;
	
	[Tooltip("The target for the test, if it's not the current npc or pc. If left blank, it will default to current targets, such as the active pc and the npc they're talking to.")]
	public FsmGameObject otesttarget;



	
	/// <summary>
	/// Unlike NPCChecks this sends no event, so a failed check never leaves the state or skips
	/// later actions here.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		// Checks run only during the preview pass, so once the reply has been clicked they cannot
		// block it.
		if (diagscript.bispreview == true)
			{
				// The return value is not used here; greying or nulling the reply is left to the
				// master.
				diagscript.dialoguecheck(teststrings.Value, testbool.Value, testint.Value, otesttarget.Value);
			}
		
		Finish ();
	}
	
}
