/*
 * On entry, this fetches the master dialogue script through the owner's convodeets and forwards
 * the sequence number, stage and end flag to its sequence method, then finishes. Which reply of
 * the sequence shows, and how the stage advances, is decided there, not here.
 */
using System.Security.Cryptography;

using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

//this script allows us to define a sequence of repleis.

[ActionCategory("3Masters Dialogue")]
[Tooltip("A simple variable set that determines which of a sequence of replies should be visible, based on which ones have already been used. This allows a pc to progress through several statements about an issue without more complex string based variables being set up. All replies in a sequence also reveal their Impact/Bias at the same time. ALWAYS TESTS AS NULL, so put it with other null tests. For use on PC replies")] 
public class SequenceOfReplies : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;

	[Tooltip("Which sequence is used. Only one reply of a given sequence will be visible, and the sequence 'stage' will be ++ iterated when a sequence reply is clicked.")]
	public FsmInt isequence;
	
	[Tooltip("Which stage of the sequence. The original stage 0, or others beyond that.")]
	public FsmInt istage;
	
	[Tooltip("If this is the last reply in the sequence, then it isn't replaced since there's nothing to replace it, and it can be re-chosen by the player. Leave false at end of sequence for a one use convo sequence.")]
	public FsmBool bsequenceend;
	
	/// <summary>
	/// The values are read fresh on every entry, so a sequence or stage bound to an FSM variable is
	/// seen as it stands at that moment.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//I call the master to input the sequence information.
		diagscript.sequence(isequence.Value, istage.Value, bsequenceend.Value);
		
		// Finish is called with no event sent, so the state moves on to its next action whatever
		// the sequence test decided.
		Finish ();
	}
	
}
