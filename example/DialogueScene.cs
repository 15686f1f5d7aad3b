// Scene `dialogue`: a conversation with the Warden and an intrigue with the Magistrate, their
// FSMs built of the dialogue actions. `send U1 startdialogue Warden` (or Magistrate)
// starts one, as talking to the NPC would; `click Replies/reply N` picks a reply.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using static SceneParts;

/// <summary>
/// DialogueScene builds a conversation scene. U1 carries the party and the dialogue master, and
/// each talking NPC gets a disabled PlayMakerFSM. Conversation and Intrigue fill those FSMs with
/// node and reply states.
/// </summary>
public static class DialogueScene
{
	public static GameObject[] Build()
	{
		// No battle here: the combat flag, raised from the start, is down as after a battle.
		combatmaster.bisincombat = false;
		var u1 = new GameObject("U1");
		var walk = u1.AddComponent<walkmaster>();
		var master = u1.AddComponent<statemachinedialogue>();

		// The NPC and PC line labels and both portraits all sit under one Dialogue panel.
		var panel = Make("Dialogue", u1.transform);
		master.lbnpcquote = Make("NPC Line", panel.transform).AddComponent<UILabel>();
		master.lbpcquote = Make("PC Line", panel.transform).AddComponent<UILabel>();
		master.npcportrait = Make("NPC Portrait", panel.transform).AddComponent<UITexture>();
		master.pcportrait = Make("PC Portrait", panel.transform).AddComponent<UITexture>();
		var replies = Make("Replies", panel.transform);
		replies.AddComponent<UITable>();
		replies.AddComponent<tablecheck>();
		// The Replies table is the parent that odialogueparent points at.
		master.odialogueparent = replies;

		// Prefabs: a reply and an icon, kept out of the world's way.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		var reply = Make("Reply", prefabs.transform);
		reply.AddComponent<UILabel>();
		reply.AddComponent<dialoguereply>();
		master.oreplyprefab = reply;
		var coin = Make("Coin", prefabs.transform);
		// The coin icon is used by the r_toll reply's PCIcon.
		coin.AddComponent<UISprite>().spriteName = "coin";

		var party = Make("Party", u1.transform);
		// Each knack is index-aligned with its type and tag string. For Aldric, Threaten is
		// critical/bold, Flatter is supportive/gentle and Recall Law is critical/lore. Aldric has
		// 3 gold.
		GameObject aldric = Pc("Aldric", 3, new[] { "Honour", "Mercy" },
			new[] { "Threaten", "Flatter", "Recall Law" }, new[] { "critical", "supportive", "critical" }, new[] { "bold", "gentle", "lore" });
		// Bryn has 10 gold. Haggle's tag string "coin,bold" holds two tags.
		GameObject bryn = Pc("Bryn", 10, new[] { "Coin" },
			new[] { "Bribe", "Haggle" }, new[] { "supportive", "critical" }, new[] { "coin", "coin,bold" });
		// Dara is not in pcs, so she gets no button or walkmaster slot; only r_dara's SwitchPC
		// reaches her.
		GameObject dara = Pc("Dara", 0, new string[0], new string[0], new string[0], new string[0]);
		GameObject[] pcs = { aldric, bryn };
		for (int i = 0; i < pcs.Length; i++)
		{
			var button = Make("PC Button " + (i + 1), party.transform);
			button.SetActive(false);
			button.AddComponent<UIToggle>().group = 1;
			button.AddComponent<clickpcbutton>().ocontrol = u1;
			Make("Label", button.transform).AddComponent<UILabel>();
			// Party member i takes walkmaster slot i and button i, and walkingpc links it back to
			// that button.
			walk.opcs[i] = pcs[i];
			walk.opcbuttons[i] = button;
			pcs[i].AddComponent<walkingpc>().opcselectbutton = button;
		}

		// The Warden and the Magistrate are the only two NPCs with FSMs. Only the Warden gets a
		// variable, check_npc_calm set true.
		GameObject warden = Npc("Warden", master, "check_npc_calm");
		GameObject scribe = Npc("Scribe", null, null);
		GameObject magistrate = Npc("Magistrate", master, null);
		GameObject envoy = Npc("Envoy", null, null);
		GameObject spy = Npc("Spy", null, null);
		// Order matters here: it matches the slot numbers used in Intrigue (0 Magistrate, 1 Envoy,
		// 2 Spy).
		master.ointriguenpcs = new[] { magistrate, envoy, spy };
		var gate = new GameObject("Gate");
		// The warden_greet state's SetView points at this position.
		gate.transform.position = new Vector3(4, 0, 9);

		// Both builders fill FSMs that Npc left disabled.
		Conversation(warden.GetComponent<PlayMakerFSM>().Fsm, gate, scribe, warden, bryn, dara, coin);
		Intrigue(magistrate.GetComponent<PlayMakerFSM>().Fsm);

		return new[] { u1, prefabs, aldric, bryn, dara, warden, scribe, magistrate, envoy, spy, gate };
	}

	static GameObject Pc(string name, int gold, string[] creeds, string[] knacks, string[] types, string[] tags)
	{
		var pc = new GameObject(name) { tag = "PC" };
		pc.AddComponent<clickoncharacter>();
		pc.AddComponent<basepcinfo>().txpcportrait = new Texture2D(name.ToLower());
		var dv = pc.AddComponent<dialoguevalues>();
		dv.screeds = creeds; dv.sknacks = knacks; dv.sknacktypes = types; dv.sknacktags = tags;
		// Gold is stored as a variable with the given value and flag false.
		Variable(pc, "gold", gold, false);
		return pc;
	}

	// An NPC; one that owns a dialogue FSM gets it disabled, waiting to be talked to.
	static GameObject Npc(string name, statemachinedialogue master, string truevariable)
	{
		var npc = new GameObject(name);
		npc.AddComponent<basenpcinfo>().txpcportrait = new Texture2D(name.ToLower());
		// Every NPC gets a variabledeets, even one with no variables.
		npc.AddComponent<variabledeets>();
		if (truevariable != null) Variable(npc, truevariable, 0, true);
		if (master != null)
		{
			npc.AddComponent<convodeets>().masterscript = master;
			npc.AddComponent<PlayMakerFSM>().enabled = false;
		}
		return npc;
	}

	static void Variable(GameObject go, string name, int value, bool flag)
	{
		// Variable writes into slot ivariablecount of three parallel arrays and then increments
		// the count. For the Warden this puts "check_npc_calm", 0 and true in slot 0.
		var vd = go.GetComponent<variabledeets>() ?? go.AddComponent<variabledeets>();
		vd.svariablenamess[vd.ivariablecount] = name;
		vd.ivariablevals[vd.ivariablecount] = value;
		vd.bvariablebools[vd.ivariablecount] = flag;
		vd.ivariablecount++;
	}

	// An NPC node: its checks and actions, then NewNode; it goes on to the first reply.
	static void Node(Fsm fsm, string name, string firstreply, params FsmStateAction[] actions)
	{
		// NewNode is added after the given actions, so the node's checks run before it. FINISHED
		// then leads to the node's first reply.
		var list = new List<FsmStateAction>(actions) { new NewNode() };
		fsm.AddState(name, list.ToArray()).AddTransition("FINISHED", firstreply);
	}

	/// <summary>
	/// With no arguments, Checks gives an empty test, value false and no fail event. canfail adds
	/// the "fail" event that a state can route on.
	/// </summary>
	static NPCChecks Checks(string test = "", bool value = false, bool canfail = false) =>
		new NPCChecks { teststrings = test, testbool = value, Failevent = canfail ? new FsmEvent("fail") : null };

	// A reply: NewPCReply, its actions, PCReplyEnd chaining to the next reply or going on when chosen.
	static void Reply(Fsm fsm, string name, string next, string chosen, params FsmStateAction[] actions)
	{
		// NewPCReply comes first and PCReplyEnd last, with the reply's own checks and line between
		// them. "next" moves on to the following reply, and "chosen" goes to the target node.
		var list = new List<FsmStateAction> { new NewPCReply() };
		list.AddRange(actions);
		list.Add(new PCReplyEnd { nextsetup = new FsmEvent("next"), replychosen = new FsmEvent("chosen") });
		fsm.AddState(name, list.ToArray()).AddTransition("next", next).AddTransition("chosen", chosen);
	}

	static PCDialogue_stringkey Line(string key, bool impact = true) => new PCDialogue_stringkey { sdialogueindex = key, bdialogueimpact = impact };

	static void Conversation(Fsm fsm, GameObject gate, GameObject scribe, GameObject warden, GameObject bryn, GameObject dara, GameObject coin)
	{
		// The Warden is not angry, so the first node fails its check and the greeting plays.
		fsm.AddState("warden_angry", Checks("check_npc_angry", true, true), new NewNode())
			.AddTransition("fail", "warden_greet").AddTransition("FINISHED", "r_toll");
		// The greeting checks check_npc_calm against true, moves the view to the gate, and changes
		// the NPC portrait to the stern texture.
		Node(fsm, "warden_greet", "r_toll", Checks("check_npc_calm", true),
			new SetView { olocation = gate }, new Portraitchange { bisnpc = true, tnewpic = new Texture2D("warden stern") });
		Node(fsm, "warden_answer", "r_toll", Checks(), new Portraitchange { bisnpc = true });
		Node(fsm, "scribe_talk", "r_toll", Checks(), new SwitchNPC { onewnpc = scribe });
		// warden_bye switches back to the Warden and waits; it has no outgoing transition.
		fsm.AddState("warden_bye", Checks(), new SwitchNPC { onewnpc = warden }, new NewNode(), new WaitForReply());

		// The toll reply tests the gold variable with 5 as testint, and shows the coin icon with
		// its line.
		Reply(fsm, "r_toll", "r_secret", "warden_answer",
			new PCDialogueChecks { teststrings = "gold", testbool = true, testint = 5 }, Line("pc_toll"), new PCIcon { oicon = coin });
		Reply(fsm, "r_secret", "r_ask0", "warden_answer",
			new PCDialogueChecks { teststrings = "null_knows_secret", testbool = true }, Line("pc_secret"));
		// Sequence 0 runs through stages 0, 1 and 2, and stage 2 ends the sequence. Only pc_ask1
		// is a line with impact false.
		Reply(fsm, "r_ask0", "r_ask1", "warden_answer", new SequenceOfReplies { isequence = 0, istage = 0 }, Line("pc_ask0"));
		Reply(fsm, "r_ask1", "r_ask2", "warden_answer", new SequenceOfReplies { isequence = 0, istage = 1 }, Line("pc_ask1", false));
		Reply(fsm, "r_ask2", "r_bryn", "warden_answer", new SequenceOfReplies { isequence = 0, istage = 2, bsequenceend = true }, Line("pc_ask2"));
		// This reply switches to Bryn and shows his portrait.
		Reply(fsm, "r_bryn", "r_dara", "warden_answer",
			new SwitchPC { onewpc = bryn }, new Portraitchange { tnewpic = bryn.GetComponent<basepcinfo>().txpcportrait }, Line("pc_bryn"));
		Reply(fsm, "r_dara", "r_creed", "warden_answer", new SwitchPC { onewpc = dara }, Line("pc_dara"));
		Reply(fsm, "r_creed", "r_scribe", "warden_answer", new PCCreed { creedint = 1 }, Line("pc_creed"));
		// Choosing r_scribe leads to scribe_talk, which goes back to r_toll.
		Reply(fsm, "r_scribe", "r_bye", "scribe_talk", Line("pc_scribe"));
		// The reply chain ends at "wait", which has only a WaitForReply action.
		Reply(fsm, "r_bye", "wait", "warden_bye", Line("pc_bye"));
		fsm.AddState("wait", new WaitForReply());
	}

	static PCknackcheck Knack(string type, string pref = "", int target = 0, bool isnull = false, bool forfail = false, bool musthave = false, string exclude = "") =>
		new PCknackcheck { knacktype = type, knackpreftag = pref, isecondtarget = target, bnull = isnull, btestforfail = forfail, bmusthavetag = musthave, tagtoexclude = exclude };

	static void Intrigue(Fsm fsm)
	{
		// Slots: 0 the Magistrate (the hub), 1 the Envoy, 2 the Spy, then the party.
		fsm.AddState("setup", new IntrigueSetup(), new unlockintriguenode { iintriguenode = 1 }, new StartIntrigueTutorial())
			.AddTransition("FINISHED", "magistrate_hub");
		Node(fsm, "magistrate_hub", "r_press", Checks());
		// This reply checks critical knacks that prefer the bold tag, with second target 1.
		// PCtagalttext gives alternative bold text.
		Reply(fsm, "r_press", "r_lore", "magistrate_pressed", Knack("critical", "bold", 1),
			new PCtagalttext { stags = "bold", sdialogueindex = "pc_press_bold", bdialogueimpact = true }, Line("pc_press"));
		// r_lore and r_nolore share the same critical/lore check with bnull and musthave set. They
		// differ only in btestforfail.
		Reply(fsm, "r_lore", "r_nolore", "magistrate_pressed", Knack("critical", "lore", 0, true, false, true), Line("pc_lore"));
		Reply(fsm, "r_nolore", "r_soothe", "magistrate_pressed", Knack("critical", "lore", 0, true, true, true), Line("pc_nolore", false));
		// Soothe checks supportive knacks with second target 2.
		Reply(fsm, "r_soothe", "r_charm", "magistrate_pressed", Knack("supportive", "", 2), Line("pc_soothe"));
		// Charm checks supportive knacks and excludes the gentle tag.
		Reply(fsm, "r_charm", "r_envoy", "magistrate_pressed", Knack("supportive", "", 0, false, false, false, "gentle"), Line("pc_charm"));
		// PCLeaveHub takes slot 1 (the Envoy) and leads to envoy_talk.
		Reply(fsm, "r_envoy", "r_win", "envoy_talk", new PCLeaveHub { npcint = 1 }, Line("pc_envoy"));
		Reply(fsm, "r_win", "r_yield", "victory", Line("pc_win"));
		Reply(fsm, "r_yield", "wait_hub", "defeat", Line("pc_yield", false));
		fsm.AddState("wait_hub", new WaitForReply());
		Node(fsm, "magistrate_pressed", "r_press", Checks());

		Node(fsm, "envoy_talk", "r_spy", Checks());
		// Asking the Envoy about the spy unlocks intrigue node 2 (the Spy), and choosing it
		// returns to envoy_talk.
		Reply(fsm, "r_spy", "r_back", "envoy_talk", new unlockintriguenode { iintriguenode = 2 }, Line("pc_spy"));
		Reply(fsm, "r_back", "wait_envoy", "envoy_leaves", Line("pc_back"));
		fsm.AddState("wait_envoy", new WaitForReply());
		// PCReturnToHub runs before NewNode, and the node goes on to r_press.
		Node(fsm, "envoy_leaves", "r_press", Checks(), new PCReturnToHub());

		// Victory and defeat each hold a single action and have no transitions.
		fsm.AddState("victory", new PCVictory());
		fsm.AddState("defeat", new PCDefeat());
	}
}
