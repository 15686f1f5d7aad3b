using System.Security.Cryptography;
using HutongGames.PlayMaker;

//this script adds alternative text to a pc reply, based on the tags of its knacks.

[ActionCategory("3Masters Dialogue")]
[Tooltip("This adds alternative text, based on the tags of the knack that can be chosen for this specific pcreply. Put it before pcdialogue, but after checks (including the tag actions themselves). Replaces the line entirely.")] 
public class PCtagalttext : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;

	[Tooltip("A tag, or tags, on knacks associated with this pcreply, which will prompt the text to be altered.")]
	public FsmString stags;
	
	[Tooltip("This index string refers to the line of dialogue spoken here, as found on the dialogue text file for this scene, in the current language. Replaces the normal line.")]
	public FsmString sdialogueindex;
	
	[Tooltip("The impact value of the dialogue. This measures how well this npc reacts to this line of dialogue. It's a bool, false is 'weak/-', while true is 'strong/+'")]
	public FsmBool bdialogueimpact;
	
	/// <summary>
	/// Ignored unless the reply also carries a SequenceOfReplies action, which then acts as the
	/// base sequence.
	/// </summary>
	[Tooltip("This sequences of alt text to have their bias/impact revealed. I.E. if you click on the first one, the impact on the next one in sequence is revealed when it pops up. ONLY FIRES if there is a sequence action on the pcreply, which then counts as the base pcreply sequence.")]
	public FsmInt isequence;
	
	/// <summary>
	/// Goes after the knack check because the tags it matches come from the chosen knacks, and
	/// before the dialogue action whose line it replaces.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//I call the master to input the alternative text.
		diagscript.pctagalttext(stags.Value, sdialogueindex.Value, bdialogueimpact.Value, isequence.Value);
		
		Finish ();
	}
	
}
