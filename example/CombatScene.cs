// Scene `combat`: a skirmish on a hex grid, Aldric and Mira against a Ghoul and a Brute, the turns
// run by the combat master's FSM and the foes' by its AI. A wall with a door splits the grid, a
// Sentry watching beyond it; Aldric acts first. Bark triggers stand under Barks.
// Cells are named "(x, y)": x runs east, y north-east.
using System.Collections.Generic;
using Gamelogic.Grids;
using HutongGames.PlayMaker;
using UnityEngine;
using static SceneParts;

public static class CombatScene
{
	/// <summary>
	/// Build creates every object in one pass and wires each field straight away. The inactive
	/// asset holder comes first, then the grid and fog, then the powers that the characters are
	/// given. The battle specs and party UI follow, and the master with its FSM comes last. The
	/// array it returns holds thirteen roots; neither the Assets holder nor the grid cells are in
	/// it.
	/// </summary>
	public static GameObject[] Build()
	{
		// Powers, banes, effects and prefabs: assets the scene points at, never woken themselves.
		Transform assets = Make("Assets").transform;
		// Any child made under this holder by Make(…, assets) is inactive in the hierarchy, so
		// Unity runs none of its Awake or Start.
		assets.gameObject.SetActive(false);

		// The hex grid: a wall with a door at x 4, a fence and a ledge beyond it.
		GameObject grid = Make("Grid");
		combatgridmain gridscript = grid.AddComponent<combatgridmain>();
		// Indexed [x, y], with 8 columns and 6 rows. Later steps use it to pick start cells, the
		// door cell and the gate's parent.
		var cells = new Transform[8, 6];
		for (int y = 0; y < 6; y++)
			for (int x = 0; x < 8; x++)
			{
				GameObject cell = Make("(" + x + ", " + y + ")", grid.transform);
				// The whole x 4 column is Wall except (4, 3), which is Door. (6, 2) is Fence, and
				// every other cell is Open. For example, (4, 0) gives Wall and (5, 2) gives Open.
				Gridtypes type = x == 4 ? (y == 3 ? Gridtypes.Door : Gridtypes.Wall) : x == 6 && y == 2 ? Gridtypes.Fence : Gridtypes.Open;
				// Only the four cells with x 6–7 and y 4–5 are raised to height 1. For example,
				// (7, 5) gets 1 and (6, 3) gets 0.
				float height = x >= 6 && y >= 4 ? 1f : 0f;
				// Each row moves half a unit east and 0.866 units north of the row below, which
				// gives the hex layout. For example, (2, 3) lands at (3.5, height, 2.598).
				cell.transform.position = new Vector3(x + 0.5f * y, height, 0.866f * y);
				// The door cell (4, 3) also gets "losblocker" rather than "Grid", like the rest of
				// its column.
				cell.tag = x == 4 ? "losblocker" : "Grid";
				// The tile colour is grey for Wall, black for Fence and white for both Open and
				// Door.
				cell.AddComponent<TileCell>().Color = type == Gridtypes.Wall ? Color.grey : type == Gridtypes.Fence ? Color.black : Color.white;
				gridcellscript g = cell.AddComponent<gridcellscript>();
				g.gridtype = type;
				g.fgridheight = height;
				cell.AddComponent<BoxCollider>();
				cell.AddComponent<Renderer>();
				cells[x, y] = cell.transform;
			}
		// The gate is parented under the door cell, so it sits at that cell's transform.
		GameObject gate = Make("Gate", cells[4, 3]);
		// Only "open" has a condition, the bool "gateopen"; "closed" has none.
		gate.AddComponent<Animator>().states = new List<AnimatorState> {
			new AnimatorState { name = "closed", loop = true },
			new AnimatorState { name = "open", loop = true, when = a => a.GetBool("gateopen") } };
		// The door cell's opendoor gets the gate transform, the same object that carries the
		// gateopen animator.
		cells[4, 3].gameObject.AddComponent<opendoor>().thisdoor = gate.transform;

		GameObject fog = Make("FogOfWar");
		FoWManager fow = fog.AddComponent<FoWManager>();
		// With 24 × 14 tiles of 0.5 units from (-1, 0, -1), the fog spans x −1 to 11 and z −1 to
		// 6. That covers every cell position, which runs from x 0 to 9.5 and z 0 to about 4.33.
		fow.WorldMin = new Vector3(-1, 0, -1);
		fow.WorldUnitsPerTileSide = 0.5f;
		fow._numTilesX = 24;
		fow._numTilesZ = 14;
		fog.AddComponent<fowcallbacksmod>();
		GameObject callbacks = Make("FoW Callbacks");
		callbacks.AddComponent<FoWCallbacks>();

		// Powers.
		combatclauseaddbane exposing = Clause<combatclauseaddbane>(assets, "Exposing");
		// The Exposed bane has duration 0 and one stealth clause; through BaneTargets below it
		// lands on the attacker only.
		exposing.banetoinflict = Bane(assets, "Exposed", "Caught in a doorway or a foe's reach.", 0, Clause<combatclausemodstealth>(assets, "Exposed Stealth"));
		exposing.BaneTargets = new[] { TargetTypes.Onlyattacker };
		// Aldric, Mira, the Ghoul, the Brute and the Sentry all share this one Walk power.
		combatmove walk = Power<combatmove>(assets, "Walk", "Move up to 3 hexes.", "One foot before the other.");
		walk.ispeed = 3;
		// accessablegrids, MoveTypesByGrid and AnimByGridType all have two entries, index-paired.
		// Open runs with animation 0, and Door runs with Breach. Breach is the same constant the
		// character animator's "breach" state checks on "special".
		walk.accessablegrids = new[] { Gridtypes.Open, Gridtypes.Door };
		walk.MoveTypesByGrid = new[] { Movetypes.Run, Movetypes.Run };
		walk.AnimByGridType = new[] { 0, Breach };
		// reactiongrids and clauselist each have two entries, and both entries of clauselist are
		// the same Exposing clause.
		walk.reactiongrids = new[] { Gridtypes.Door, Gridtypes.Threatened };
		walk.clauselist = new combatclause[] { exposing, exposing };

		combatclauseaddbane dazing = Clause<combatclauseaddbane>(assets, "Dazing");
		combatclausemodaccuracy dazedclause = Clause<combatclausemodaccuracy>(assets, "Dazed Accuracy");
		dazedclause.iaccuracymod = -2;
		// The Dazed bane has duration 1 and carries the −2 accuracy clause made just above.
		dazing.banetoinflict = Bane(assets, "Dazed", "Accuracy -2 while dazed.", 1, dazedclause);
		dazing.BaneTargets = new[] { TargetTypes.Primarytarget };
		dazing.banetoinflict.negatebanes[0] = dazing.banetoinflict;	// dazes don't stack
		// Push moves the primary target 1 hex away from the attacker.
		attackforcedmovement push = Clause<attackforcedmovement>(assets, "Push");
		push.bpushfromattacker = true;
		push.fmovetype = ForcedMoveTypes.Push;
		push.iFMrange = 1;
		push.FMTargets = new[] { TargetTypes.Primarytarget };
		// The Scorch zone object sits under Assets, so it stays inactive. Its duration is 1, with
		// a 0.2 wait, one Flames particle and a defence-reducing clause.
		combatzonescript scorch = Make("Scorch", assets).AddComponent<combatzonescript>();
		scorch.iduration = 1;
		scorch.fwaittime = 0.2f;
		scorch.ZoneParticleByStyle = new[] { Make("Flames", assets) };
		scorch.clauselist = new combatclause[] { Clause<combatclausereducedefence>(assets, "Scorched Defence") };
		// One hit effect is shared by every attack. Its single particle entry matches the one
		// weapon type, Slash, that Character gives every combatant.
		attackhitfx hitfx = Make("Hit", assets).AddComponent<attackhitfx>();
		hitfx.ParticleByWeaponType = new[] { Make("Spark", assets) };
		// Smite deals 5 damage with crit factor 2 to one target in melee. The next three lines add
		// the daze, the push and the scorch zone.
		combatattack smite = Attack(assets, "Smite", "A blow that dazes, pushes and scorches.", "Down you go.", 5, 2, hitfx, false);
		smite.banelist = new[] { dazing };
		smite.AttackFMByStyle = new[] { push };
		smite.attackzone = scorch;
		// Cleave uses the sweep AOE with 3 damage and crit factor 1. The next line replaces
		// Attack's Primarytarget setting with FoesOnly.
		combatattack cleave = Attack(assets, "Cleave", "Sweeps the foe and those beside it.", "All of you, then.", 3, 1, hitfx, true);
		cleave.PrimaryDmgTargets = new[] { TargetTypes.FoesOnly };
		// The three numbers are damage, crit and accuracy, in that order. So Steady is 0/0/+1 and
		// Fury is +10/+2/+2.
		combatbooster steady = Booster(assets, "Steady", "Accuracy +1.", 0, 0, 1);
		combatbooster fury = Booster(assets, "Fury", "Damage +10, crit +2, accuracy +2.", 10, 2, 2);
		// Mira's bolt: a ranged burst whose shot flies to the target (its reaction time the flight), the hit landing with it.
		combatattack bolt = Attack(assets, "Bolt", "A bolt that bursts on a foe up to 4 hexes away.", "Hold still.", 4, 2, hitfx, false);
		// This overrides Attack's melee defaults. The range becomes 4, the attack is barred in
		// melee, and attackaoe is pointed at a ranged burst added beside the aoeonetargetmelee
		// component that Attack already put on the object.
		bolt.irange = 4;
		bolt.buseinmelee = false;
		bolt.attackaoe = bolt.gameObject.AddComponent<aoebursttargetranged>();
		bolt.attackaoe.branged = true;
		destroyparticleontarget shot = Make("Bolt Shot", assets).AddComponent<destroyparticleontarget>();
		shot.freactiontime = 0.5f;
		// AttackSfxByStyle[0] is the attacksfx that Attack created, so the shot particle is added
		// to that one style.
		bolt.AttackSfxByStyle[0].oattackparticle = shot.gameObject;
		// Claw (6 damage) reuses the dazing clause. Club (8 damage) has no extra effects, and both
		// have an empty quote.
		combatattack claw = Attack(assets, "Claw", "A raking, dazing claw.", "", 6, 2, hitfx, false);
		claw.banelist = new[] { dazing };
		combatattack club = Attack(assets, "Club", "A heavy swing.", "", 8, 2, hitfx, false);
		// Snarl has all three bonuses at zero; every foe gets it as its only booster.
		combatbooster snarl = Booster(assets, "Snarl", "No bonus.", 0, 0, 0);
		// Every combatant shares one creature type object.
		creaturetypes flesh = Make("Flesh", assets).AddComponent<creaturetypes>();

		// The combatants, placed on their start cells by the combat master.
		GameObject aldric = Character("Aldric", true, cells[2, 3], 4, 2, new[] { smite, cleave }, new[] { steady, fury }, walk, flesh);
		GameObject mira = Character("Mira", true, cells[0, 4], 3, 2, new[] { smite, bolt }, new[] { steady }, walk, flesh);
		GameObject ghoul = Character("Ghoul", false, cells[2, 1], 3, 2, new[] { claw }, new[] { snarl }, walk, flesh);
		// Only the Ghoul's FoeType is set here.
		ghoul.GetComponent<charactercombatsheet>().FoeType = FoeTypes.Monster;
		GameObject brute = Character("Brute", false, cells[1, 1], 3, 2, new[] { club }, new[] { snarl }, walk, flesh);
		// A foe on watch beyond the wall, not in this fight: out of the party's sight until they pass the door.
		GameObject sentry = Character("Sentry", false, cells[7, 3], 3, 2, new[] { club }, new[] { snarl }, walk, flesh);
		GameObject battle = Make("Battle");
		combatspecs specs = battle.AddComponent<combatspecs>();
		// The specs tie this grid to the fight.
		specs.thiscombatsgrid = gridscript;
		specs.combatfoes = new[] { ghoul.GetComponent<charactercombatsheet>(), brute.GetComponent<charactercombatsheet>(), null };	// a lineup with a slot to spare
		// The foe and party start cells are index-paired with the lineups. The Ghoul and Brute get
		// (2, 1) and (1, 1), and Aldric and Mira get (2, 3) and (0, 4). These are the same cells
		// Character placed them on. The Sentry appears in neither lineup.
		specs.tfoelocations = new[] { cells[2, 1], cells[1, 1] };
		specs.tPClocations = new[] { cells[2, 3], cells[0, 4] };

		// U1: the party and its buttons.
		GameObject u1 = Make("U1");
		walkmaster walkscript = u1.AddComponent<walkmaster>();
		// universalgui's pcs and the walkmaster slots below list the same two characters in the
		// same order.
		u1.AddComponent<universalgui>().pcs = new[] { aldric, mira };
		walkscript.opcs[0] = aldric;	// the party fills the walkmaster's five slots from the front
		walkscript.opcs[1] = mira;
		// The button array has one button per party member. The buttons start inactive, sit in
		// toggle group 3, and each clickpcbutton points back at U1.
		walkscript.opcbuttons = new GameObject[2];
		for (int i = 0; i < walkscript.opcbuttons.Length; i++)
		{
			GameObject button = Make("PC Button " + (i + 1), u1.transform);
			button.SetActive(false);
			button.AddComponent<UIToggle>().group = 3;
			button.AddComponent<clickpcbutton>().ocontrol = u1;
			button.AddComponent<BoxCollider>();
			Make("Label", button.transform).AddComponent<UILabel>();
			walkscript.opcbuttons[i] = button;
		}

		// The combat GUI and the combat master, made last: its Start begins the battle once the others have started.
		GameObject combatgui = Make("Combat GUI");
		Transform ui = combatgui.transform;
		GameObject c1 = Make("C1 Combat Master");
		PlayMakerFSM fsm = c1.AddComponent<PlayMakerFSM>();
		c1.AddComponent<managecombatbanes>();
		c1.AddComponent<managecombatmoves>();
		managecombatgui gui = c1.AddComponent<managecombatgui>();
		c1.AddComponent<managecombatAI>();
		combatmaster master = c1.AddComponent<combatmaster>();
		// The chained assignment gives the master and the GUI the same UITexture for each
		// portrait.
		master.pcportrait = gui.pcportrait = Make("PC Portrait", ui).AddComponent<UITexture>();
		master.npcportrait = gui.npcportrait = Make("NPC Portrait", ui).AddComponent<UITexture>();
		gui.pcname = Label("PC Name", ui);
		gui.pcbox1 = Label("PC Box 1", ui);
		gui.pcbox2 = Label("PC Box 2", ui);
		gui.npcname = Label("NPC Name", ui);
		gui.npcdesc = Label("NPC Description", ui);
		gui.npcattack1 = Label("NPC Box 1", ui);
		gui.npcattack2 = Label("NPC Box 2", ui);
		// The loop counts come from the master's arrays, whatever lengths they already have. The
		// pc flag sets which side's bane each icon hovers.
		for (int i = 0; i < master.pcbanes.Length; i++) master.pcbanes[i] = BaneIcon("PC Bane " + i, ui, gui, true);
		for (int i = 0; i < master.npcbanes.Length; i++) master.npcbanes[i] = BaneIcon("NPC Bane " + i, ui, gui, false);
		// Attack buttons go in toggle group 1 and booster buttons in group 2. The Over and First
		// buttons pass group 0, so CombatButton gives them no UIToggle.
		for (int i = 0; i < master.tattackbuttons.Length; i++) master.tattackbuttons[i] = CombatButton("Attack " + (i + 1), ui, Buttontypes.Attack, i, 1);
		for (int i = 0; i < master.tboosterbuttons.Length; i++) master.tboosterbuttons[i] = CombatButton("Booster " + (i + 1), ui, Buttontypes.Booster, i, 2);
		master.toverbutton = CombatButton("Over Button", ui, Buttontypes.Phaseover, 0, 0);
		master.tattackfirstbutton = CombatButton("First Button", ui, Buttontypes.AttackFirst, 0, 0);
		// The Game Over panel starts hidden, holding its two labelled choices; the master keeps
		// its transform.
		GameObject gameover = Make("Game Over", ui);
		gameover.SetActive(false);
		Label("Restart", gameover.transform).text = "Restart Battle";
		Label("World Map", gameover.transform).text = "Return to the World Map";
		master.tgameoverbuttons = gameover.transform;
		// The info window starts hidden. Its Close button and the Info Button both reference the
		// same window object.
		GameObject info = Make("Info Window", ui);
		info.SetActive(false);
		Label("Info Text", info.transform).text = "Click a hex to move, an attack to pick it, a foe's hex to strike.";
		Make("Close", info.transform).AddComponent<closeinfobutton>().infowindow = info;
		Make("Info Button", ui).AddComponent<showinfo>().infowindow = info;
		Make("Quit Button", ui).AddComponent<quitdemo>();
		GameObject tooltip = Make("Tooltip", ui);
		// The tooltip's label component sits on the tooltip object itself.
		tooltip.AddComponent<UITooltip>().text = tooltip.AddComponent<UILabel>();

		master.tblank = new Texture("blank");
		// gridcolors has nine entries.
		master.gridcolors = new[] { Color.white, Color.green, Color.yellow, Color.green, Color.red, Color.red, Color.white, Color.white, Color.white };
		// Forced movement is limited to Open and Threatened cells.
		master.FMaccessablegrids = new[] { Gridtypes.Open, Gridtypes.Threatened };
		master.AIAttaccessablegrids = new[] { Gridtypes.Open, Gridtypes.Threatened, Gridtypes.Actor, Gridtypes.ActorThreatened, Gridtypes.AllyOccupied, Gridtypes.FoeOccupied };
		// The AI path search also accepts Door cells. Neither the forced-movement list nor the AI
		// attack list above includes Door.
		master.AIsearchpathgrids = new[] { Gridtypes.Open, Gridtypes.Threatened, Gridtypes.Door, Gridtypes.AllyOccupied, Gridtypes.FoeOccupied };
		master.testcombat = specs;
		// The zone prefab is made under Assets, so it is inactive like the other templates.
		master.ozonemasterprefab = Make("Zone", assets);
		master.ozonemasterprefab.AddComponent<combatzonemaster>();
		// This is called after every field above is set; it adds the states and transitions to
		// this object's FSM.
		CombatFsm(fsm.Fsm);

		// Barks: lines by number from Localization.txt; slot 0 is Aldric's, said once more (ibarkonce 1),
		// slot 1 has no speaker (whoever enters says it), slots 2 and 3 are the foes'; the Ghoul Trigger
		// has slot 1 after theirs.
		GameObject barks = Make("Barks");
		barkmaster barker = barks.AddComponent<barkmaster>();
		// The four bark arrays are index-aligned by slot.
		barker.ibarkindex = new[] { 101, 102, 103, 104 };
		barker.tbarkchars = new[] { aldric.transform, null, ghoul.transform, brute.transform };
		barker.ibarkonce = new[] { 1, 0, 0, 0 };
		// The Door Trigger, once per entry, has slots 0 and 1.
		BarkTrigger("Door Trigger", barks.transform, true, 0, 1);
		// The Ghoul Trigger passes false for once-per-entry.
		BarkTrigger("Ghoul Trigger", barks.transform, false, 2, 3, 1);

		// C1 comes first in the returned array, although it was made after every other root here.
		return new[] { c1, u1, combatgui, grid, fog, callbacks, battle, aldric, mira, ghoul, brute, sentry, barks };
	}

	/// <summary>
	/// Breach feeds both walk.AnimByGridType and the "breach" animator condition. Knockback feeds
	/// the "knockback" condition. Both are compared against the "special" integer.
	/// </summary>
	const int Breach = 5, Knockback = 30;

	// The combat master's FSM, from the events it sends; each state calls the master's methods.
	static void CombatFsm(Fsm fsm)
	{
		// "Waiting" has no actions and only leaves on "Begin Combat".
		fsm.AddState("Waiting").AddTransition("Begin Combat", "Initiative");
		// Initiative branches by event, "Next PC" to the PC side and "Next NPC" to the NPC side.
		fsm.AddState("Initiative", Call("initiative")).AddTransition("Next PC", "PC Turn").AddTransition("Next NPC", "NPC Turn");
		// PC Turn runs newpcturn and then PCchoosemovement. PC Move runs PCchoosemovement alone.
		PcSide(fsm.AddState("PC Turn", Call("newpcturn"), Call("PCchoosemovement")));
		PcSide(fsm.AddState("PC Move", Call("PCchoosemovement")));
		PcSide(fsm.AddState("PC Attack", Call("chooseattack")));
		// An NPC turn ends in Turn Over. It gets there either straight from "NPC Second Move
		// Complete" or by way of NPC Second Action.
		fsm.AddState("NPC Turn", Call("newnpcturn")).AddTransition("PC Move Complete", "NPC Second Action").AddTransition("NPC Second Move Complete", "Turn Over");
		fsm.AddState("NPC Second Action", Call("NPCsecondaction")).AddTransition("Second Action Done", "Turn Over").AddTransition("NPC Second Move Complete", "Turn Over");
		// Turn Over's FINISHED leads back to Initiative, so the loop has no exit state.
		fsm.AddState("Turn Over", Call("turnover")).AddTransition("FINISHED", "Initiative");
	}

	/// <summary>
	/// Each of the three PC states gets the same transitions. "PC Move Complete" and "Attack First"
	/// go to PC Attack, and "Second Action Done" goes to Turn Over. The five listed events go to PC
	/// Move, and some of these lead a state back to itself.
	/// </summary>
	static void PcSide(FsmState state)
	{
		state.AddTransition("PC Move Complete", "PC Attack").AddTransition("Attack First", "PC Attack").AddTransition("Second Action Done", "Turn Over");
		foreach (string e in new[] { "PC Attack Complete", "PC Bonus Move", "PC Bonus Move Complete", "Move First", "Move Replace Attack" })
			state.AddTransition(e, "PC Move");
	}

	/// <summary>
	/// The master method is named only by a string inside a SendMessageAction.
	/// </summary>
	static FsmStateAction Call(string method) => new SendMessageAction(method);

	// A combatant's animator: idle at rest, and the states its scripts' parameters lead to.
	static List<AnimatorState> CharacterStates() => new List<AnimatorState> {
		new AnimatorState { name = "idle", loop = true, behaviours = new StateMachineBehaviour[] { new AtRest() } },
		new AnimatorState { name = "dead", loop = true, when = a => a.GetBool("Dead"), behaviours = new StateMachineBehaviour[] { new cleardeadmodel() } },
		new AnimatorState { name = "attack", length = 1f, when = a => a.GetBool("attack"), behaviours = new StateMachineBehaviour[] { new attackevents { fgotime = 0.5f } } },
		new AnimatorState { name = "knockback", length = 1f, next = "prone", when = a => a.GetBool("reaction") && a.GetInteger("special") == Knockback,
			behaviours = new StateMachineBehaviour[] { new knockbackfly { fstart = 0.1f, fend = 0.8f } } },
		new AnimatorState { name = "prone", length = 0.3f, behaviours = new StateMachineBehaviour[] { new pronestand() } },
		new AnimatorState { name = "reaction", length = 0.5f, when = a => a.GetBool("reaction"), behaviours = new StateMachineBehaviour[] { new reactionevents() } },
		new AnimatorState { name = "breach", length = 0.4f, when = a => a.GetInteger("special") == Breach,
			behaviours = new StateMachineBehaviour[] { new breachportal { fopentime = 0.3f, fend = 0.9f } } } };

	/// <summary>
	/// Character builds a combatant and places it at the start cell's position. Whether it is a PC
	/// decides its tag, its fog unit type and whether it gets basepcinfo or basenpcinfo.
	/// </summary>
	static GameObject Character(string name, bool pc, Transform start, int accuracy, int defence,
		combatattack[] attacks, combatbooster[] boosters, combatmove move, creaturetypes creature)
	{
		GameObject go = Make(name);
		go.transform.position = start.position;
		// Only PCs are tagged; foes keep the default tag.
		if (pc) go.tag = "PC";
		go.AddComponent<Animator>().states = CharacterStates();
		go.AddComponent<Rigidbody>();
		go.AddComponent<CapsuleCollider>();
		if (pc) go.AddComponent<FoWPlayerUnit>(); else go.AddComponent<FoWNonPlayerUnit>();
		charactercombatsheet sheet = go.AddComponent<charactercombatsheet>();
		sheet.bispc = pc;
		sheet.iaccuracy = accuracy;
		sheet.idefence = defence;
		sheet.attacks = attacks;
		sheet.boosters = boosters;
		// setupcombatbuttons reads six move slots, one a button; the AI every slot a foe has.
		sheet.moves = pc ? new combatpower[] { move, null, null, null, null, null } : new combatpower[] { move };
		// Every combatant has the single weapon type Slash, which matches the shared hit effect's
		// one particle.
		sheet.WeaponType = new[] { WeaponTypes.Slash };
		sheet.creaturetype = creature;
		charactercombatmovement movement = go.AddComponent<charactercombatmovement>();
		// Sight is 12 when standing and 6 when moving.
		movement.istandingsightrange = 12;
		movement.imovingsightrange = 6;
		// The portrait texture is named from the lowercase name, for example "aldric".
		var portrait = new Texture(name.ToLowerInvariant());
		if (pc)
		{
			basepcinfo info = go.AddComponent<basepcinfo>();
			info.txpcportrait = portrait;
			info.spcname = name;
			info.spcbsedescript = name + " of the party.";
		}
		else
		{
			basenpcinfo info = go.AddComponent<basenpcinfo>();
			info.txpcportrait = portrait;
			info.snpcname = name;
			// For example, this gives "A hostile ghoul.".
			info.snpcbasedescript = "A hostile " + name.ToLowerInvariant() + ".";
		}
		go.AddComponent<clickoncharacter>();

		// The HUD is made as a direct child, so HudLink's Awake sends pchuddata to this character
		// object.
		GameObject hud = Make("HUD", go.transform);
		hud.AddComponent<HudLink>();
		Label("Name Label", hud.transform);
		Label("Preview Label", hud.transform);
		Make("HP Bar", hud.transform).AddComponent<UISlider>();
		// Each HUD gets five bane icon slots.
		for (int i = 0; i < 5; i++) Make("Bane " + i, hud.transform).AddComponent<UITexture>();
		// The bark balloon over the HUD, shown while a line is said.
		go.AddComponent<dialoguehud>().omyhud = hud;
		hud.AddComponent<objecttooltip>();
		// The balloon container starts hidden, with a name label and a texture.
		GameObject balloon = Make("Container", hud.transform);
		balloon.SetActive(false);
		Label("Name Label", balloon.transform);
		Make("Texture", balloon.transform).AddComponent<UITexture>();
		// The body the camera sees: out of view, the HUD goes.
		GameObject model = Make("Model", go.transform);
		model.AddComponent<Renderer>();
		model.AddComponent<rendercheck>();
		return go;
	}

	/// <summary>
	/// Each trigger gets a trigger collider and its barkscript gets the slot list, in the order
	/// passed.
	/// </summary>
	static void BarkTrigger(string name, Transform barks, bool onceperentry, params int[] slots)
	{
		GameObject trigger = Make(name, barks);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		barkscript script = trigger.AddComponent<barkscript>();
		script.ibarks = slots;
		script.bbarkonceperentry = onceperentry;
	}

	/// <summary>
	/// Power is shared by every power type. It sets the name, short description and quote, and an
	/// icon named from the lowercase name.
	/// </summary>
	static T Power<T>(Transform assets, string name, string description, string quote) where T : combatpower
	{
		T power = Make(name, assets).AddComponent<T>();
		power.sname = name;
		power.sshortdesc = description;
		power.sflavquote = quote;
		power.txicon = new Texture(name.ToLowerInvariant());
		return power;
	}

	// A melee attack on one target, or sweeping those beside it too, with primary damage on them.
	static combatattack Attack(Transform assets, string name, string description, string quote, int damage, int crit, attackhitfx hitfx, bool sweep)
	{
		// These melee defaults apply to every attack. Bolt changes them afterwards.
		combatattack attack = Power<combatattack>(assets, name, description, quote);
		attack.irange = 1;
		attack.buseinmelee = true;
		attack.iprimarydmg = damage;
		attack.iprimarycritfactor = crit;
		// The cast gives both branches of the conditional the common type combataoe.
		attack.attackaoe = sweep ? attack.gameObject.AddComponent<aoemeleesweep>() : (combataoe)attack.gameObject.AddComponent<aoeonetargetmelee>();
		attack.PrimaryDmgTargets = new[] { TargetTypes.Primarytarget };
		// The empty array means the attack has no secondary damage targets.
		attack.SecondaryDmgTargets = new TargetTypes[0];
		// Each attack gets one sfx style with attack animation 10, and one primary hit at 0.1 with
		// hit animation 20, effect hitfx and hit type RightHand.
		attacksfx sfx = attack.gameObject.AddComponent<attacksfx>();
		sfx.iattackanimation = 10;
		sfx.fprimaryhittime = new[] { 0.1f };
		sfx.iprimaryhitanimation = new[] { 20 };
		sfx.primaryhitfx = new[] { hitfx };
		sfx.primaryyhittype = new[] { AttackHitTypes.RightHand };
		attack.AttackSfxByStyle = new[] { sfx };
		return attack;
	}

	static combatbooster Booster(Transform assets, string name, string description, int damage, int crit, int accuracy)
	{
		// Boosters get an empty flavour quote and are set usable in melee.
		combatbooster booster = Power<combatbooster>(assets, name, description, "");
		booster.buseinmelee = true;
		booster.iprimarydmg = damage;
		booster.iprimarycritfactor = crit;
		booster.iaccuracy = accuracy;
		return booster;
	}

	// A clause that fires in every phase, for every clause type.
	static T Clause<T>(Transform assets, string name) where T : combatclause
	{
		T clause = Make(name, assets).AddComponent<T>();
		clause.phases = new[] { Combatphase.Any };
		return clause;
	}

	static combatbane Bane(Transform assets, string name, string description, int duration, combatclause clause)
	{
		// Each bane carries exactly one clause.
		combatbane bane = Make(name, assets).AddComponent<combatbane>();
		bane.sbanename = name;
		bane.sbanedescription = description;
		bane.tbanepic = new Texture(name.ToLowerInvariant());
		bane.iduration = duration;
		bane.clauselist = new[] { clause };
		return bane;
	}

	static UITexture BaneIcon(string name, Transform ui, managecombatgui gui, bool pc)
	{
		// The hover script is added before the UITexture that this method returns.
		GameObject icon = Make(name, ui);
		combatbanemouseover hover = icon.AddComponent<combatbanemouseover>();
		hover.guiscript = gui;
		hover.bispcbane = pc;
		return icon.AddComponent<UITexture>();
	}

	// Hidden until the combat master sets it up; it wakes then, once the master has started.
	static Transform CombatButton(string name, Transform ui, Buttontypes type, int index, int group)
	{
		GameObject go = Make(name, ui);
		go.SetActive(false);
		combatbutton button = go.AddComponent<combatbutton>();
		button.buttontype = type;
		button.ibutton = index;
		button.label = Label("Label", go.transform);
		button.texture = Make("Icon", go.transform).AddComponent<UITexture>();
		// Group 0 means the button gets no UIToggle.
		if (group != 0) go.AddComponent<UIToggle>().group = group;
		go.AddComponent<BoxCollider>();
		return go.transform;
	}

}

// The "idle" parameter as the rest pose sets it: true in the idle state, false out of it.
public class AtRest : StateMachineBehaviour
{
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => animator.SetBool("idle", true);
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => animator.SetBool("idle", false);
}

// The HUD over a character hands itself to the character's sheet when it wakes.
public class HudLink : MonoBehaviour
{
	/// <summary>
	/// This relies on the HUD being a direct child of the character, which Character ensures.
	/// </summary>
	void Awake() => transform.parent.SendMessage("pchuddata", gameObject);
}
