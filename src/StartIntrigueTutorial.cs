using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script starts the intrigue tutorial.

[ActionCategory("3Masters Dialogue")]
public class StartIntrigueTutorial : FsmStateAction {
	/// <summary>
	/// Sets a static flag shared by every owner, not tied to this FSM.
	/// </summary>
	public override void OnEnter()
	{
		intriguetutemaster.bisintute = true;

		Finish ();
	}
}
