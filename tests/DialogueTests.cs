/*
 * Drives the "dialogue" scene through Session command strings and checks the printed UI tree,
 * component fields and static flags that result. Play and Do join what each command prints and
 * strip position fragments, so assertions match labels and states alone. The tests cover several
 * behaviours: failing checks that grey or hide replies, clicks that speak a line and advance the
 * FSM, staged sequences, knack tags, portrait and camera changes, the intrigue hub with its NPC
 * pairing, and victory or defeat closing every dialogue flag. One Session is shared across calls
 * when a test needs raw output or component edits between steps.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DialogueTests
{
	// Plays the commands in a fresh dialogue scene and returns what they printed, reply places left out.
	static string Play(params string[] commands) => Do(new Session("dialogue"), commands);

	/// <summary>
	/// Runs the commands in order on the same session, joins their output, then deletes every " at
	/// (...)" piece, e.g. "reply 3 at (0.0, -100.0, 0.0) label=\"x\"" becomes "reply 3
	/// label=\"x\"".
	/// </summary>
	static string Do(Session session, params string[] commands) =>
		Regex.Replace(string.Concat(commands.Select(session.Do)), @" at \([^)]*\)", "");

	[Fact]
	public void ChecksSkipTheFailingNodeAndGreyOrNullReplies()
	{
		var session = new Session("dialogue");
		session.Do("send U1 startdialogue Warden");
		session.Do("wait 0.1");
		// Calls session.Do directly, not the Do helper, so the position text survives and reply
		// 3's placement at y = -100 can be checked.
		Assert.Contains("reply 3 at (0.0, -100.0, 0.0)", session.Do("show Replies"));
		string seen = Do(session, "click Replies/reply 1", "show Dialogue");
		Assert.Contains("NPC Line label=\"Halt. The gate is closed to strangers.\"", seen);
		Assert.Contains("reply 1 label=\"[808080]Here is your toll.[-]\"", seen);
		Assert.Contains("reply 2 [hidden] label=\"I know what you hide.\"", seen);
		// "[808080]" and "[-]" wrap a label in grey colour markup; reply 7 is greyed, not hidden,
		// while reply 2 carries the [hidden] flag.
		Assert.Contains("reply 7 label=\"[808080]Dara would know what to say.[-]\"", seen);
		// The PC line is expected to stay empty after clicking greyed reply 1.
		Assert.Contains("PC Line label=\"\"", seen);
		// The Warden grows angry; talked to again, his first node tests afresh and passes.
		variabledeets warden = Session.Find("Warden").GetComponent<variabledeets>();
		// Writes straight into the Warden's variable arrays; name, value and count are set
		// together for slot 1.
		warden.svariablenamess[1] = "check_npc_angry"; warden.bvariablebools[1] = true; warden.ivariablecount = 2;
		session.Do("send U1 startdialogue Warden");
		Assert.Contains("label=\"Get out of my sight!\"", session.Do("show NPC Line"));
	}

	[Fact]
	public void AClickSaysTheLineAndMovesTheFsmOn()
	{
		string seen = Play("send U1 startdialogue Warden", "click Replies/reply 8", "show Dialogue", "click Replies/reply 9", "show NPC Line");
		Assert.Contains("PC Line label=\"I act from conviction.\"", seen);
		Assert.Contains("NPC Line label=\"Hm. Go on.\"", seen);
		Assert.Contains("Coin sprite=coin", seen);
		// Reply 8 is expected to change Aldric's creed value to 1, besides printing its line and
		// coin sprite.
		Assert.Equal(1, Session.Find("Aldric").GetComponent<dialoguevalues>().icurrentcreed);
		// The inner quotes are escaped, so the label itself contains quotation marks.
		Assert.Contains("NPC Line label=\"The Scribe looks up from his ledger: \"Names, please.\"\"", seen);
	}

	[Fact]
	public void SequencesShowOneStageAndKeepTheEnd()
	{
		string seen = Play("send U1 startdialogue Warden", "click Replies/reply 3", "show Replies",
			"click Replies/reply 4", "click Replies/reply 5", "show Replies");
		// The trailing + or - is part of the expected label text; after clicking reply 3 it is
		// hidden and reply 4 shows.
		Assert.Contains("reply 3 [hidden] label=\"Why is the gate closed? +\"", seen);
		Assert.Contains("reply 4 label=\"Who gave the order? -\"", seen);
		// Reply 4 appears twice in the joined output, shown in the first snapshot and hidden in
		// the second.
		Assert.Contains("reply 4 [hidden] label=\"Who gave the order? -\"", seen);
		Assert.Contains("reply 5 label=\"Tell me again about the order. +\"", seen);
	}

	[Fact]
	public void KnacksFitTheReplyAndTheirTagsAltTheText()
	{
		// Clicking Bryn changes the speaker, so the replies' knack tags and greying are expected
		// to change.
		string seen = Play("send U1 startdialogue Magistrate", "show Replies", "click Bryn", "show Replies");
		Assert.Contains("reply 1 label=\"Hear me, or the whole court will. (Threaten, Recall Law on Envoy)\"", seen);
		Assert.Contains("reply 2 label=\"The old law says otherwise. (Recall Law)\"", seen);
		Assert.Contains("reply 3 [hidden] label=\"I don't know the law, but I know wrong.\"", seen);
		Assert.Contains("reply 4 label=\"[808080]Your spy has been loyal.[-]\"", seen);
		Assert.Contains("reply 5 label=\"[808080]Let us be reasonable.[-]\"", seen);
		Assert.Contains("reply 2 [hidden] label=\"The old law says otherwise.\"", seen);
		Assert.Contains("reply 3 label=\"I don't know the law, but I know wrong.\"", seen);
		Assert.Contains("reply 5 label=\"Let us be reasonable. (Bribe)\"", seen);
	}

	[Fact]
	public void PortraitsViewsAndTheTalkersChange()
	{
		var session = new Session("dialogue");
		session.Do("send U1 startdialogue Warden");
		Assert.Contains("texture=warden stern", Do(session, "show NPC Portrait"));
		// Starting the dialogue is expected to point walkmaster's static focus at the Warden and
		// fix the view.
		Assert.Equal(new Vector3(4, 0, 9), walkmaster.vfocus);
		Assert.True(walkmaster.bviewfixed);
		// Hovering reply 6 only previews Bryn's portrait; unhovering restores Aldric's.
		session.Do("hover Replies/reply 6");
		Assert.Contains("texture=bryn", Do(session, "show PC Portrait"));
		session.Do("unhover Replies/reply 6");
		Assert.Contains("texture=aldric", Do(session, "show PC Portrait"));
		session.Do("click Replies/reply 6");
		string seen = Do(session, "show Dialogue");
		// Carriage returns are removed so the match holds on any line ending; the trailing \n pins
		// the texture to exactly "warden", not "warden stern".
		Assert.Contains("NPC Portrait texture=warden\n", seen.Replace("\r", ""));
		Assert.Contains("PC Portrait texture=bryn", seen);
		Assert.Contains("reply 1 label=\"Here is your toll.\"", seen);
		session.Do("click Aldric");
		Assert.Contains("texture=aldric", Do(session, "show PC Portrait"));
		session.Do("click Replies/reply 9");
		Assert.Contains("texture=scribe", Do(session, "show NPC Portrait"));
	}

	[Fact]
	public void LeavingTheHubPairsWithAnNpcAndUnlocksANode()
	{
		var session = new Session("dialogue");
		session.Do("send U1 startdialogue Magistrate");
		session.Do("click Replies/reply 6");
		Assert.Contains("texture=envoy", Do(session, "show NPC Portrait"));
		session.Do("click Replies/reply 2");
		string seen = Do(session, "show Dialogue");
		Assert.Contains("texture=magistrate", seen);
		Assert.Contains("reply 4 label=\"Your spy has been loyal. (Flatter on Spy)\"", seen);
		Assert.Contains("reply 6 label=\"A word with the Envoy.\"", seen);
		// The static intrigue-tutorial flag is expected to be set while in the Magistrate's hub.
		Assert.True(intriguetutemaster.bisintute);
		session.Do("click PC Button 2");
		Assert.Contains("PC Button 1 toggle=on", Do(session, "show Party"));
	}

	[Theory]
	[InlineData("reply 7", "Victory: the Magistrate gives way.")]
	[InlineData("reply 8", "Defeat: the party leaves the court.")]
	public void VictoryOrDefeatEndsTheIntrigue(string reply, string outcome)
	{
		string seen = Play("send U1 startdialogue Magistrate", "click Replies/" + reply, "show Dialogue");
		Assert.Contains("NPC Line label=\"" + outcome + "\"", seen);
		// Searches only after the first "Replies" so text earlier in the output cannot match
		// "reply 1".
		Assert.DoesNotContain("reply 1", seen.Substring(seen.IndexOf("Replies")));
		// All three static flags must be false after either outcome.
		Assert.False(statemachinedialogue.bisintrigue || statemachinedialogue.bisindialogue || intriguetutemaster.bisintute);
	}
}
