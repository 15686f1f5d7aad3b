/*
 * Plays the "ui" scene, checking two things: that clicks, keys, checkboxes, triggers and hovers
 * reach their scripts, seen in the printed output and static fields, and that scripts set up their
 * log lines, fields, panel width and grid colours at start. The table test flags the Table for
 * update and waits in 0.05 steps until its rows move.
 */
using UnityEngine;
using Xunit;

public class UiTests
{
	[Fact]
	public void ClicksKeysAndTriggersReachTheirScripts()
	{
		var ui = new Session("ui");
		Assert.Contains("two beans", ui.Do("click Info Button 2"));
		Assert.Contains("two beans", ui.Do("click Info Button 7"));
		Assert.Contains("button clicked3", ui.Do("click Command 3"));
		// The click is expected to leave the static active-object holder pointing at this button.
		Assert.Equal("Command 3", whoisactive.owhosactive.name);
		string panel = ui.Do("show Command Panel");
		Assert.Contains("\n  Command Background\n", panel);
		Assert.Contains("Command Label 1 [hidden]", panel);
		Assert.Contains("Command Label 3 label", panel);
		// The quotes let the object name contain a space; the argument 4 is expected to be stored
		// as the static state.
		Assert.Contains("4", ui.Do("send \"State Box\" Clickdone 4"));
		Assert.Equal(4, whatstate.iwhatstate);
		ui.Do("key Escape");
		Assert.Contains("label=\"BOOYAH\"", ui.Do("show Test Label"));
		ui.Do("click Disable Button");
		Assert.Contains("collider=off", ui.Do("show Disable Button"));
		Assert.Contains("True\nCheckbox (GameObject)", ui.Do("click Checkbox"));
		Assert.Contains("moo! the trigger", ui.Do("enter Walker Trigger"));
		ui.Do("hover Over GUI");
		Assert.True(walkmaster.bisOvergui);
		ui.Do("unhover Over GUI");
		Assert.False(walkmaster.bisOvergui);
	}

	[Fact]
	public void ScriptsSetThemselvesUpAtStart()
	{
		var ui = new Session("ui");
		Assert.Contains("booyah! constants work!!!", ui.Log);
		Assert.Contains("layer: 5", ui.Log);
		Assert.Contains("NEW POSITION: (2.0, 0.0, 0.0)", ui.Log);
		Assert.Matches("Playing Song [0-9]", ui.Log);
		Assert.Equal("Pit of Spikes", Session.Find("Hazard Pit").GetComponent<hazardbane>().sbanename);
		Assert.Contains("width=776", ui.Do("show Talk Panel"));
		string grid = ui.Do("show Test Grid");
		Assert.Contains("(0, 0) colour=black", grid);
		Assert.Contains("(2, 0) colour=white renderer=off", grid);
		Assert.Contains("(0, 0) colour=grey", ui.Do("show Editor Grid"));
		// The editor grid cell is grey yet has no gridcelleditorcolors component.
		Assert.Null(Session.Find("Editor Grid/(0, 0)").GetComponent<gridcelleditorcolors>());

		// a reposition asked of the table comes two frames later
		Session.Find("Table").GetComponent<tablecheck>().bhasupdated = false;
		// Right after the flag is cleared, Row 2 is still at the origin.
		Assert.Contains("Row 2 at (0.0, 0.0, 0.0)", ui.Do("show Table"));
		ui.Do("wait 0.05");
		Assert.Contains("Row 2 at (0.0, 0.0, 0.0)", ui.Do("show Table"));
		ui.Do("wait 0.05");
		Assert.DoesNotContain("Row 2 at (0.0, 0.0, 0.0)", ui.Do("show Table"));
	}
}
