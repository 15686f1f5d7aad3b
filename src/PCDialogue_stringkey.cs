using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script allows us to acutally change the pc dialogue

[ActionCategory("3Masters Dialogue")]
[Tooltip("This variant of PCDialogue allows you to enter a string key isntead of an int key. This is NOT a place to enter actual dialogue! But it does allow you to organize your dialoge by keys more complex then a number.")] 
public class PCDialogue_stringkey : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("This index string refers to the line of dialogue spoken here, as found on the dialogue text file for this scene, in the current language.")]
	public FsmString sdialogueindex;
	
	[Tooltip("The impact value of the dialogue. This measures how well this npc reacts to this line of dialogue. It's a bool, false is 'weak/-', while true is 'strong/+'")]
	public FsmBool bdialogueimpact;

	
	/// <summary>
	/// sdialogueindex is a key into the scene's dialogue file for the current language. With no
	/// bispreview check, the line reaches the master on both passes.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		

		//Now I call the master to input the information, and return it to the npc quote.
		
			diagscript.pcdialogue(sdialogueindex.Value, bdialogueimpact.Value);
		


		Finish ();
	}
	
}
