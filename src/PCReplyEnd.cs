using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script allows us to trigger end of pc reply options

[ActionCategory("3Masters Dialogue")]
[Tooltip("Put this at the end of each PCreply, it cheaks a bool and moves the state on to one of two transitions.")] 
public class PCReplyEnd : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("Event to send if the pc replies are being set up- it chains to the next reply to set up, or the wait node.")]
	public FsmEvent nextsetup;
	
	[Tooltip("Event to send when the reply is actually clicked.")]
	public FsmEvent replychosen;
	
	/// <summary>
	/// bispreview picks the branch: true while replies are laid out, set false by WaitForReply once
	/// the list is done, so one state serves both passes.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//I determine wether this is currently setting up, based on diagscript bool 'bispreview'
		
		//if I'm setting up,
		if (diagscript.bispreview == true)
		{
			//I go to the next setup
			Fsm.Event(nextsetup);
		}
		//otherwise, the reply has been clicked, and I trigger that event
		else 
		{
			Fsm.Event(replychosen);
		}

		Finish ();
	}
	
}
