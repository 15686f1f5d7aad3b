using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script allows us to test if this particular node of dialogue will play or not, and re-start the state we're in if the test fail.

[ActionCategory("3Masters Dialogue")]
[Tooltip("Checks to determine wether this node/state of npc dialogue will run. If not, it immediatly ends this node/state, and moves to the next one. You can use multiple copies of this if need be, but put them all at the start of the state's action list!")] 
public class NPCChecks : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	/// <summary>
	/// Set back to true on each entry, so every entry of this state tests afresh.
	/// </summary>
	private bool btest = true; //the bool acts as test lodgig: If it gets set to false once, it can't get set to true till the next entry.
	
		//the check info
	[Tooltip("This tests wether this npc node will fire- if all of these tests are not passed, the node ends, and the next node is tested. NOTE: only use one string, if you're testing an int, below!ANOTEHR NOTE: remember to preface all check strings on an npc state with 'check_npc' ")]
	public FsmString teststrings; //the strings for the tests
	
	[Tooltip("When doing a bool test, this is the value you want/the value that will allow the node to fire. If the variable has yet to be set up, it will count as false.")]
	public FsmBool testbool;
	
	[Tooltip("This int checks a single int test. If you test an int, only use one string up above! You can use multiple npccheck actions if need be.")]
	public FsmInt testint;
	
	[Tooltip("The target for the test, if it's not the current npc or pc. If left blank, it will default to current targets, such as the active pc and the npc they're talking to.")]
	public FsmGameObject otesttarget;

	[Tooltip("Event to send if any of the checks above fail. This immediatly ends this state and moves on to the next npc node.")]
	public FsmEvent Failevent;
	
	/// <summary>
	/// newnpcquote runs before the test, so every entry prepares a quote whether or not the node
	/// then passes.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		  diagscript = convoscript.masterscript;
		
		//I call the new npc quote, if it fails it will be blank.
		diagscript.newnpcquote();
		
		btest = true;
		//I test only if previous testsing hasn't failed
		if (btest)
		{
			// An empty target field passes null.
			btest = diagscript.dialoguecheck(teststrings.Value, testbool.Value, testint.Value, otesttarget.Value); //this tests the dialogue
		}
		
		//then, only if it's false, I send the reboot event if requested. 
		if (btest == false && Failevent != null) //if I've chosen an event
		{
			// Sending the event moves the state on, which is why the checks must sit at the top of
			// the action list.
			Fsm.Event(Failevent); //send it
		}

		Finish ();
	}
	
}
