// PlayMaker's Send Message action as scene FSMs use it: on entering its state it calls the named
// method on the FSM's own object, then finishes.
using HutongGames.PlayMaker;

public class SendMessageAction : FsmStateAction
{
	public string functionName;

	public SendMessageAction(string functionName) { this.functionName = functionName; }

	public override void OnEnter()
	{
		Owner.SendMessage(functionName);
		Finish();
	}
}
