using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script switches the current npc one is talking to, isntead of taking a convo to task like switchpc, this just switches the npc, moving them to the 'talking position'

[ActionCategory("3Masters Dialogue")]
[Tooltip("Only for use outside of intrigues- switches which npc you're talking to.")] 
public class SwitchNPC : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;

	[Tooltip("The new NPC, who's now talking. Remember, this is only for non-intrgue conversation bits!")]
	public FsmGameObject onewnpc;

	/// <summary>
	/// No bispreview check, so the new npc goes to the master on every entry, preview included.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//Now I call it
		diagscript.switchnpc(onewnpc.Value);
		
		Finish ();
	}
	
}
