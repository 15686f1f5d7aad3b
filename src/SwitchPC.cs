using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script switches the current pc one is talking to. IN response, the entire conversation swithces to the other pc, with some notes about the things that make this pc distinct.

[ActionCategory("3Masters Dialogue")]
[Tooltip("NOT FOR USE IN INTRIGUES: When in a normal conversation, you can switch to another pc as a conversation option. Use a PC portraitchange to preview this switch when the reply option is mouseovered.If the PC isn't in the party ATM, the reply will be greyed out, as ineligable. Make sure this action is added high on the action list, with other checks.")] 
public class SwitchPC : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;

	[Tooltip("If this character isn't currently in the party, this pc reply option will be greyed out.")]
	public  FsmGameObject onewpc;

	
	/// <summary>
	/// switchpc also runs during preview; per the tooltip that pass greys the reply when onewpc is
	/// not in the party, so keep it among the checks.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Then I call it.
		diagscript.switchpc(onewpc.Value);
		
		Finish ();
	}
	
}
