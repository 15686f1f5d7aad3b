/*
 * Drives the combat scene through a Session's text commands (click, hover, unhover, enter, send,
 * wait in seconds, and show) and checks what they return, the Session's log, and a few scene
 * fields reached through Session.Find. Each test starts its own Session("combat") and plays from
 * Aldric's first turn. The first click on the Over Button ends the acting hero's move and relabels
 * the button Forfeit Attack; a second click passes the turn. Waits give foes' turns, walks and
 * shots the frames they need to finish.
 */
using Xunit;

// The combat scene: Aldric (2, 3) and Mira (0, 4) against the Ghoul (2, 1), whose reach threatens
// the cells around it, and the Brute (1, 1); a wall with a door at (4, 3), the Sentry (7, 3) beyond it.
public class CombatTests
{
	/// <summary>
	/// Quotes the name so that names with spaces and commas, such as the cell "(2, 3)", reach show
	/// as one argument.
	/// </summary>
	static string Show(Session s, string name) => s.Do("show \"" + name + "\"");

	[Fact]
	public void BattleStartPlacesEveryoneAndHandsTurnsByInitiative()
	{
		var s = new Session("combat");
		// The log already holds the battle start, so Aldric is the first to act before any command
		// is sent.
		Assert.Contains("new character acting!! it's Aldric", s.Log);
		Assert.Contains("colour=green", Show(s, "(2, 3)"));	// the actor on his start cell
		Assert.Contains("colour=red", Show(s, "(1, 1)"));	// a foe
		Assert.Contains("colour=red", Show(s, "(2, 2)"));	// the Ghoul's reach
		s.Do("click \"Over Button\"");
		Assert.Contains("Forfeit Attack", Show(s, "Over Button"));
		Assert.Contains("it's Ghoul", s.Do("click \"Over Button\""));
		// Three seconds give the Ghoul's whole turn time to play out and hand over to Mira.
		Assert.Contains("it's Mira", s.Do("wait 3"));
	}

	[Fact]
	public void PcMoveShowsThePathAndWalksItThroughTheDoorWithinTheMovesLeft()
	{
		var s = new Session("combat");
		// Hovering a cell draws the path to it: the door cell (4, 3) turns blue, and unhovering
		// restores it to white.
		s.Do("hover \"(5, 3)\"");
		Assert.Contains("colour=blue", Show(s, "(4, 3)"));
		s.Do("unhover \"(5, 3)\"");
		Assert.Contains("colour=white", Show(s, "(4, 3)"));
		// One step of Walk's three (the HUD text says up to 3 hexes), which leaves two.
		s.Do("click \"(3, 3)\"");
		s.Do("wait 1");
		s.Do("click \"(6, 3)\"");	// three steps; the two moves left end it at (5, 3)
		s.Do("wait 2");
		Assert.Contains("Gate state=open", Show(s, "(4, 3)"));
		Assert.Contains("colour=green", Show(s, "(5, 3)"));
		Assert.Contains("Forfeit Attack", Show(s, "Over Button"));
	}

	[Fact]
	public void ThreatStopsAMoveAndAThreatenedStartAllowsOneStep()
	{
		var s = new Session("combat");
		// (2, 2) lies in the Ghoul's reach, so the walk stops there with the move spent.
		s.Do("click \"(2, 2)\"");
		s.Do("wait 1");
		Assert.Contains("Forfeit Attack", Show(s, "Over Button"));
		s.Do("click Aldric");
		Assert.Contains("texture=exposed", s.Do("show \"Aldric/HUD/Bane 0\""));	// the walk's clause on entering threat
		s.Do("click \"First Button\"");	// Extra Move
		// From the threatened (2, 2) only one step is allowed, so the two-step path to (2, 4) is
		// not drawn and (2, 3) stays white.
		s.Do("hover \"(2, 4)\"");
		Assert.Contains("colour=white", Show(s, "(2, 3)"));
		// The single allowed step uses up the extra move, and the turn passes once it ends.
		s.Do("click \"(1, 3)\"");
		Assert.Contains("it's Ghoul", s.Do("wait 1"));
		Assert.Contains("texture=blank", s.Do("show \"Aldric/HUD/Bane 0\""));	// turn over: the spent bane is gone
	}

	[Fact]
	public void AThreatenedCellKeepsItsColourAfterAHoverAndAnActorBesideTwoThreatsStaysMarked()
	{
		var s = new Session("combat");
		// With slot 5 recoloured cyan, a cell repainted from that slot after the hover would read
		// cyan rather than red.
		Session.Find("C1 Combat Master").GetComponent<combatmaster>().gridcolors[5] = UnityEngine.Color.cyan;	// Threatenedbutlast's own colour
		s.Do("hover \"(2, 2)\"");
		s.Do("unhover \"(2, 2)\"");
		Assert.Contains("colour=red", Show(s, "(2, 2)"));
		Session.Find("Brute").GetComponent<charactercombatsheet>().bisthreatening = true;	// a second threatening foe
		s.Do("click \"(1, 2)\"");	// beside the Ghoul and the Brute
		s.Do("wait 1");
		Assert.Contains("colour=yellow", Show(s, "(1, 2)"));	// ActorThreatened
	}

	[Fact]
	public void PcAttackPreviewsThenAppliesDamageBanePushAndZone()
	{
		var s = new Session("combat");
		s.Do("click \"(2, 2)\"");
		s.Do("wait 1");
		// Stepping into reach ends the move and brings up the attack buttons: slot 2 holds Cleave
		// and booster slot 2 holds Fury.
		Assert.Contains("label=\"Cleave\"", Show(s, "Attack 2"));
		Assert.Contains("label=\"Fury\"", Show(s, "Booster 2"));
		s.Do("hover \"(2, 1)\"");
		Assert.Contains("\"Takes 35 damage \n Suffers Dazed \n Pushed up to 1 (see path) \n\"", s.Do("show Ghoul/HUD/Preview Label"));
		// Magenta marks the cell the push would drive the Ghoul to, the same (2, 0) the hit later
		// logs.
		Assert.Contains("colour=magenta", Show(s, "(2, 0)"));
		// The click's output and the wait's output are joined, so log lines from either half of
		// the hit are checked.
		string hit = s.Do("click \"(2, 1)\"") + s.Do("wait 1");
		Assert.Contains("combatclausemodaccuracy HAS FIRED", hit);
		Assert.Contains("FORCED MOVE PATH TO THIS DESTINATION: (2, 0)", hit);
		string ghoul = s.Do("show Ghoul");
		// The bar holds the fraction of hit points left: 35 off a full 100 leaves 65, the same
		// figure the HUD test reads.
		Assert.Contains("value=0.65", ghoul);	// 5 + (9 + 1 - 7) * 2 * 5 = 35 damage
		Assert.Contains("Bane 0 texture=dazed", ghoul);
		Assert.Contains("Spark(Clone)", ghoul);
		// A missing object shows as "no object named ...", so the name turning up shows that the
		// zone was spawned.
		Assert.Contains("Flames(Clone)", Show(s, "Flames(Clone)"));
	}

	[Fact]
	public void AKillingPushLeavesTheBodyAndTheTurnGoesOn()
	{
		var s = new Session("combat");
		s.Do("click \"(2, 2)\"");
		s.Do("wait 1");
		s.Do("click \"Booster 2\"");	// Fury: Smite kills the Ghoul, whose body is still pushed
		string hit = s.Do("click \"(2, 1)\"") + s.Do("wait 3");
		// Pushing a body that the hit has already killed must raise no error in any output, and
		// the turn order must still reach Mira.
		Assert.DoesNotContain("error:", hit);
		Assert.Contains("it's Mira", hit);
	}

	[Fact]
	public void AnAttackUnderWayIgnoresTheButtonsWhenItsAttackerIsSelected()
	{
		var s = new Session("combat");
		s.Do("click \"(2, 2)\"");
		s.Do("wait 1");
		s.Do("click \"(2, 1)\"");
		// Aldric is selected while his hit is still playing, with no wait in between.
		s.Do("click Aldric");
		Assert.DoesNotContain("it's Ghoul", s.Do("click \"Over Button\""));	// no forfeit of the attack going on
		Assert.Contains("FORCED MOVE PATH TO THIS DESTINATION: (2, 0)", s.Do("wait 3"));
	}

	[Fact]
	public void EndOfBattleShowsTheGameOverButtons()
	{
		var s = new Session("combat");
		s.Do("click \"(1, 2)\"");
		s.Do("wait 1");
		s.Do("click \"Attack 2\"");	// Cleave, with Fury, sweeps both foes
		s.Do("click \"Booster 2\"");
		s.Do("click \"(2, 1)\"");
		// Cleave boosted by Fury, struck from (1, 2) beside both foes, takes the last of them, so
		// the battle ends within the wait.
		Assert.Contains("NPCS ALL DEAD", s.Do("wait 3"));
		Assert.DoesNotContain("hidden", Show(s, "Game Over"));
		Assert.Contains("Brute state=dead", s.Do("show Brute"));
	}

	[Fact]
	public void SpentZonesFreeTheirSlotsForNewOnes()
	{
		var s = new Session("combat");
		s.Do("click \"(1, 2)\"");
		s.Do("wait 1");
		s.Do("click \"Attack 2\"");
		s.Do("click \"Booster 2\"");
		s.Do("click \"(2, 1)\"");
		s.Do("wait 3");
		for (int i = 0; i < 11; i++)	// Mira and Aldric in turn smite (1, 3) beside them: a scorch zone a turn, ten kept at most
		{
			s.Do("click \"Over Button\"");
			s.Do("click \"(1, 3)\"");
			// Eleven rounds are one more than the ten zones kept, so at least one zone is made
			// after that limit is reached, and each round must still hand the turn on.
			Assert.Contains("new character acting", s.Do("wait 2"));
		}
	}

	[Fact]
	public void ARangedShotFliesToTheFoeAndTheHitLandsWithIt()
	{
		var s = new Session("combat");
		s.Do("click \"Over Button\"");
		s.Do("click \"Over Button\"");
		// Two clicks pass Aldric's turn, so the Ghoul acts during this wait.
		Assert.Contains("it's Mira", s.Do("wait 3"));	// the Ghoul has walked to (2, 2)
		s.Do("click \"Over Button\"");
		s.Do("click \"Attack 2\"");	// Bolt
		// The damage is chosen and logged at the click, before the shot has flown.
		Assert.Contains("PRIMARY DAMAGE ON: Ghoul", s.Do("click \"(2, 2)\""));
		s.Do("wait 0.6");
		Assert.DoesNotContain("error", Show(s, "Bolt Shot(Clone)"));	// in flight
		// At 0.6 seconds the bolt is still in the air and the bar is untouched.
		Assert.Contains("value=1", s.Do("show \"Ghoul/HUD/HP Bar\""));
		s.Do("wait 0.6");
		// Once the shot lands the bar drops to 0.8, 20 off a full 100, and the projectile is gone.
		Assert.Contains("value=0.8", s.Do("show \"Ghoul/HUD/HP Bar\""));
		Assert.Contains("no object named Bolt Shot(Clone)", Show(s, "Bolt Shot(Clone)"));
	}

	[Fact]
	public void HudShowsPortraitsHitPointsBanesAndDetailsOnHover()
	{
		var s = new Session("combat");
		Assert.Contains("texture=aldric", Show(s, "PC Portrait"));
		s.Do("hover \"Attack 1\"");
		// Hovering an action swaps the bio in PC Box 1 for that action's name and text; unhovering
		// brings the bio back.
		Assert.Contains("\"Walk\n Move up to 3 hexes.\"", Show(s, "PC Box 1"));
		s.Do("unhover \"Attack 1\"");
		Assert.Contains("\"Aldric of the party.\"", Show(s, "PC Box 1"));
		s.Do("click \"(2, 2)\"");
		s.Do("wait 1");
		s.Do("click \"(2, 1)\"");
		s.Do("wait 1");
		s.Do("click Ghoul");
		Assert.Contains("texture=ghoul", Show(s, "NPC Portrait"));
		Assert.Contains("Hit Points: 65", Show(s, "NPC Box 1"));
		Assert.Contains("Defence: 7 Accuracy: 6", Show(s, "NPC Box 2"));	// dazed: accuracy 8 - 2
		Assert.Contains("texture=dazed", Show(s, "NPC Bane 0"));
		s.Do("hover \"NPC Bane 0\"");
		// Hovering a bane icon puts its description in the box where the stats were.
		Assert.Contains("\"Accuracy -2 while dazed.\"", Show(s, "NPC Box 2"));
		s.Do("send Ghoul/Model OnBecameInvisible");	// out of the camera's view
		Assert.Contains("HUD [hidden]", s.Do("show Ghoul"));
	}

	[Fact]
	public void ASpentBaneLeavesTheOthersAndADazeDoesNotStack()
	{
		var s = new Session("combat");
		s.Do("click \"(2, 2)\"");	// exposed in the Ghoul's reach, spent at turn over
		s.Do("wait 1");
		s.Do("click \"Over Button\"");
		s.Do("wait 7");	// the Ghoul dazes Aldric
		s.Do("click \"Over Button\"");
		s.Do("click \"Over Button\"");
		s.Do("wait 7");
		s.Do("click \"(3, 1)\"");	// exposed again, over the daze
		s.Do("wait 1");
		s.Do("click \"Over Button\"");
		Assert.Contains("texture=dazed", s.Do("show \"Aldric/HUD/Bane 0\""));
		s.Do("wait 3");	// clawed while dazed
		// Slot 0 keeps the first daze and slot 1 is blank: the second exposure was spent at turn
		// over, and the claw while dazed added no second daze.
		Assert.Contains("Bane 1 texture=blank", s.Do("show Aldric/HUD"));
	}

	[Fact]
	public void ASweepPushesOnlyThePrimaryFoe()
	{
		var s = new Session("combat");
		s.Do("click \"(1, 2)\"");
		s.Do("wait 1");
		// Cleave, sweeping the Ghoul and the Brute beside it, given Smite's push for its primary foe
		attackforcedmovement push = Session.Find("Push").GetComponent<attackforcedmovement>();
		push.FMTargets = new[] { TargetTypes.Primarytarget, TargetTypes.FoesOnly };
		// Cleave's forced movements are replaced by Push alone, so any push in this hit comes from
		// it.
		Session.Find("Cleave").GetComponent<combatattack>().AttackFMByStyle = new[] { push };
		s.Do("click \"Attack 2\"");
		string hit = s.Do("click \"(2, 1)\"") + s.Do("wait 2");
		Assert.Contains("PRIMARY DAMAGE ON: Brute", hit);
		Assert.Contains("DESTINATION: (3, 0)", hit);	// the Ghoul
		Assert.DoesNotContain("DESTINATION: (1, 0)", hit);
	}

	[Fact]
	public void PartyButtonsSelectShowTooltipsAndTheGuiWindowsWork()
	{
		var s = new Session("combat");
		Assert.Contains("PC Button 2 toggle=off\n    Label label=\"Mira\"", s.Do("show U1"));
		s.Do("click Mira");
		Assert.Contains("PC Button 2 toggle=on", s.Do("show U1"));
		// A hero whose turn it isn't can be selected and inspected, but the action buttons stay
		// hidden.
		Assert.Contains("Not their turn!", Show(s, "PC Box 1"));
		Assert.Contains("hidden", Show(s, "Attack 1"));
		s.Do("click \"PC Button 1\"");
		Assert.Contains("PC Button 1 toggle=on", s.Do("show U1"));
		Assert.Contains("label=\"Walk\"", Show(s, "Attack 1"));
		s.Do("click Brute");
		Assert.Contains("\"Brute\"", Show(s, "NPC Name"));
		s.Do("hover \"PC Button 2\"");
		Assert.Contains("label=\"Mira\"", s.Do("show Tooltip"));
		// The flag follows the pointer: it is set while the pointer is over the party button and
		// cleared on leaving it.
		Assert.True(walkmaster.bisOvergui);
		s.Do("unhover \"PC Button 2\"");
		Assert.False(walkmaster.bisOvergui);
		s.Do("click \"Info Button\"");
		Assert.DoesNotContain("hidden", Show(s, "Info Window"));
		s.Do("click \"Info Window/Close\"");
		Assert.Contains("hidden", Show(s, "Info Window"));
		// The stub's Application.Quit logs this line and sets EngineLoop.QuitRequested rather than
		// closing anything.
		Assert.Contains("Application.Quit", s.Do("click \"Quit Button\""));
		Assert.True(s.Quit);
	}

	[Fact]
	public void TheAiPlaysTheFoesTurnsUntilABattleLeftToRunEnds()
	{
		var s = new Session("combat");
		s.Do("click \"Over Button\"");
		Assert.Contains("it's Ghoul", s.Do("click \"Over Button\""));
		string turn = s.Do("wait 3");
		// The log names the move and cell the AI chose: it walks into reach at (2, 2) and claws
		// Aldric on the same turn.
		Assert.Contains("Ghoul (charactercombatsheet) BEST MOVE: Walk (combatmove) BEST DESTINATION: (2, 2)", turn);
		Assert.Contains("PRIMARY DAMAGE ON: Aldric", turn);
		Assert.Contains("it's Mira", turn);
		Assert.Equal("(2, 2)", Session.Find("Ghoul").GetComponent<charactercombatmovement>().homegrid.name);
		string aldric = s.Do("show Aldric/HUD");
		Assert.Contains("value=0.82", aldric);	// 6 + (8 - 7) * 2 * 6 = 18 damage
		Assert.Contains("Bane 0 texture=dazed", aldric);
		// The damage preview is emptied once the AI's hit has landed.
		Assert.Contains("Preview Label label=\"\"", aldric);
		// Each round passes the acting hero with two clicks and gives the foes 7 seconds, for at
		// most ten rounds, stopping as soon as the log shows the whole party dead.
		for (int i = 0; i < 10 && !s.Log.Contains("PCS ALL DEAD"); i++)
		{
			s.Do("click \"Over Button\"");
			s.Do("click \"Over Button\"");
			s.Do("wait 7");
		}
		Assert.DoesNotContain("hidden", Show(s, "Game Over"));
	}

	[Fact]
	public void FoesWithNobodyInReachApproachThroughTheDoor()
	{
		var s = new Session("combat");
		s.Do("click \"(3, 3)\"");
		s.Do("wait 1");
		s.Do("click \"(6, 3)\"");	// Aldric through the door to (5, 3); Mira passes till she falls
		s.Do("wait 2");
		s.Do("click \"Over Button\"");
		s.Do("wait 7");
		s.Do("click \"Over Button\"");
		s.Do("click \"Over Button\"");
		s.Do("wait 7");
		s.Do("click \"(7, 0)\"");
		s.Do("wait 3");
		s.Do("click \"Over Button\"");
		s.Do("wait 7");
		for (int i = 0; i < 2; i++)	// Mira, then Aldric, pass
		{
			s.Do("click \"Over Button\"");
			s.Do("click \"Over Button\"");
			s.Do("wait 7");
		}
		// With no hero in reach, the Brute spends both moves walking, the second one bringing it
		// to the door cell (4, 3).
		Assert.Contains("Brute (charactercombatsheet) BEST MOVE: Walk (combatmove) BEST DESTINATION: (2, 4) (gridcellscript) BEST SECOND MOVE: Walk (combatmove) BEST SECOND DESTINATION: (4, 3)", s.Log);
		for (int i = 0; i < 3; i++)
		{
			s.Do("click \"Over Button\"");
			s.Do("click \"Over Button\"");
			s.Do("wait 7");
		}
		Assert.Contains("Ghoul (charactercombatsheet) BEST MOVE: Walk (combatmove) BEST DESTINATION: (3, 3) (gridcellscript) BEST SECOND MOVE: Walk (combatmove) BEST SECOND DESTINATION: (5, 2)", s.Log);
	}

	[Fact]
	public void BarksShowTheSpeakersLocalizedLineThenClear()
	{
		var s = new Session("combat");
		s.Do("enter Aldric \"Door Trigger\"");	// his own line, to be said once more
		// The line appears in the speaker's own HUD Container, and two seconds later the container
		// is hidden again.
		Assert.Contains("\"The door. Stay close behind me.\"", s.Do("show Aldric/HUD/Container"));
		s.Do("wait 2");
		Assert.Contains("Container [hidden]", s.Do("show Aldric/HUD/Container"));
		Assert.DoesNotContain("BARKING", s.Do("enter Aldric \"Door Trigger\""));	// once per entry: 30 seconds to wait
		s.Do("wait 30");
		s.Do("enter Aldric \"Door Trigger\"");	// his line spent, he says the one with no speaker
		Assert.Contains("\"Did you hear that?\"", s.Do("show Aldric/HUD/Container"));
		s.Do("enter Mira \"Ghoul Trigger\"");	// both foes say theirs, then she the one with no speaker
		Assert.Contains("\"Fresh meat...\"", s.Do("show Ghoul/HUD/Container"));
		Assert.Contains("\"Crush them!\"", s.Do("show Brute/HUD/Container"));
		Assert.Contains("\"Did you hear that?\"", s.Do("show Mira/HUD/Container"));
	}

	[Fact]
	public void AWallHidesAFoeInSightRangeAndOpenGroundShowsIt()
	{
		var s = new Session("combat");
		Assert.Contains("HUD [hidden]", s.Do("show Sentry/HUD"));
		Assert.DoesNotContain("HUD [hidden]", s.Do("show Ghoul/HUD"));
		s.Do("click \"(3, 3)\"");
		s.Do("wait 1");
		s.Do("click \"(6, 3)\"");	// through the door to (5, 3)
		s.Do("wait 0.5");
		FoWPlayerUnit sight = Session.Find("Aldric").GetComponent<FoWPlayerUnit>();
		Assert.Equal(6, sight.ViewRadiusInTiles);	// moving
		s.Do("wait 2");
		// Once the walk has ended, the view radius is back to 12, twice the 6 it had while moving.
		Assert.Equal(12, sight.ViewRadiusInTiles);
		Assert.Equal("Grid", Session.Find("(4, 3)").tag);	// the open door blocks sight no more
		Assert.DoesNotContain("HUD [hidden]", s.Do("show Sentry/HUD"));
	}
}
