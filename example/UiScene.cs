// Scene `ui`: the small UI and test scripts, each on an object the way the engine or NGUI reaches it.
using Gamelogic.Grids;
using UnityEngine;
using static SceneParts;

public static class UiScene
{
	/// <summary>
	/// This helper also sets the text and returns the object, and it hides SceneParts.Label, which
	/// is why that call below is written in full.
	/// </summary>
	static GameObject Label(string name, Transform parent, string text)
	{
		UILabel label = SceneParts.Label(name, parent);
		label.text = text;
		return label.gameObject;
	}

	public static GameObject[] Build()
	{
		// Most objects hang under this root; the hazard, trigger, walker, music and grid objects
		// are separate roots, returned alongside it at the end.
		GameObject root = Make("UI Root");
		root.AddComponent<UIRoot>();
		Transform ui = root.transform;

		// sendinfobox buttons asking getinfo for their value's text
		GameObject info = Make("Info Box", ui);
		info.AddComponent<getinfo>();
		// Four buttons with values 1, 2, 3 and 7 all point at the one getinfo on Info Box.
		foreach (int value in new[] { 1, 2, 3, 7 })
		{
			sendinfobox send = Make("Info Button " + value, ui).AddComponent<sendinfobox>();
			send.buttonvalue = value; send.barry = " beans"; send.otarget = info;
		}

		// three command buttons forwarding their clicks to the command panel
		GameObject panel = Make("Command Panel", ui);
		panel.AddComponent<whoisactive>();
		clickcommands commands = panel.AddComponent<clickcommands>();
		commands.changebg = Make("Command Background", panel.transform);
		// The background and the three command labels start inactive.
		commands.changebg.SetActive(false);
		GameObject[] buttons = new GameObject[3], labels = new GameObject[3];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = Make("Command " + (i + 1), ui);
			// Every command button's clickboop targets the panel, which holds clickcommands.
			buttons[i].AddComponent<clickboop>().target = panel;
			labels[i] = Label("Command Label " + (i + 1), panel.transform, "Command " + (i + 1) + " chosen");
			labels[i].SetActive(false);
		}
		// Buttons and labels are paired by index, so c1 goes with label1, "Command 1 chosen".
		commands.c1 = buttons[0]; commands.c2 = buttons[1]; commands.c3 = buttons[2];
		commands.label1 = labels[0]; commands.label2 = labels[1]; commands.label3 = labels[2];
		Make("State Box", ui).AddComponent<whatstate>();

		GameObject testlabel = Label("Test Label", ui, "press Escape");
		// testlabelchange gets its own object as olabel.
		testlabel.AddComponent<testlabelchange>().olabel = testlabel;
		GameObject disable = Make("Disable Button", ui);
		disable.AddComponent<BoxCollider>();
		disable.AddComponent<testdisablescript>();
		Make("Constants", ui).AddComponent<testconstants2>();
		GameObject checkbox = Make("Checkbox", ui);
		// heloo sits on the same object as the UIToggle, and Show prints the toggle as on or off.
		checkbox.AddComponent<UIToggle>();
		checkbox.AddComponent<heloo>();
		GameObject over = Label("Over GUI", ui, "hover me");
		over.AddComponent<mousovergui>();
		GameObject talk = Make("Talk Panel", ui);
		// The plain UIWidget is the one component Show prints with its width.
		talk.AddComponent<UIWidget>();
		talk.AddComponent<talkstuffwidth>();
		GameObject table = Make("Table", ui);
		table.AddComponent<UITable>();
		table.AddComponent<tablecheck>();
		// Two rows under the UITable, so Show prints their local positions.
		for (int i = 1; i <= 2; i++) Label("Row " + i, table.transform, "row " + i);

		GameObject camera = Make("GUI Camera", ui);
		camera.layer = 5;
		camera.AddComponent<checklayer>();
		GameObject mover = Make("Locator", Make("Moved Parent", ui).transform);
		// The parent sits at local x 1 and the locator at local x 2, so the locator's world x is 3
		// under a root at the origin.
		mover.transform.parent.localPosition = new Vector3(1, 0, 0);
		mover.transform.localPosition = new Vector3(2, 0, 0);
		mover.AddComponent<checklocation>();
		GameObject hazard = Make("Hazard Pit");
		hazard.AddComponent<hazardbane>();

		// a trigger and something to walk into it
		GameObject trigger = Make("Trigger");
		// Session's enter command sends OnTriggerEnter here with the Walker's CapsuleCollider.
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<Rigidbody>();
		trigger.AddComponent<triggermoo>();
		GameObject walker = Make("Walker");
		walker.AddComponent<CapsuleCollider>();

		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		randommusic songs = music.AddComponent<randommusic>();
		// Each entry of the array randommusic creates is filled with a named clip, Song 0 upward.
		for (int i = 0; i < songs.asongs.Length; i++) songs.asongs[i] = new AudioClip("Song " + i);

		// a grid of three cells: gridtestscript marks its origin, gridnull hides a cell's renderer
		GameObject grid = Make("Test Grid");
		grid.AddComponent<gridtestscript>();
		for (int x = 0; x < 3; x++)
		{
			// Cells are named "(0, 0)" to "(2, 0)", and the Find call below needs that exact name.
			GameObject cell = Make("(" + x + ", 0)", grid.transform);
			cell.AddComponent<TileCell>();
			cell.AddComponent<Renderer>();
		}
		// Only the last cell gets gridnull.
		grid.transform.Find("(2, 0)").gameObject.AddComponent<gridnull>();

		// a combat grid cell that gridcelleditorcolors clears at play
		GameObject combatgrid = Make("Editor Grid");
		combatgridmain main = combatgrid.AddComponent<combatgridmain>();
		// Every entry starts white, and index 10 alone is set to grey.
		for (int i = 0; i < main.gridcolors.Length; i++) main.gridcolors[i] = Color.white;
		main.gridcolors[10] = Color.grey;
		GameObject editorcell = Make("(0, 0)", combatgrid.transform);
		editorcell.AddComponent<TileCell>();
		editorcell.AddComponent<Renderer>();
		// The one editor cell is marked Open before gridcelleditorcolors runs at play.
		editorcell.AddComponent<gridcellscript>().gridtype = Gridtypes.Open;
		editorcell.AddComponent<gridcelleditorcolors>();

		// These roots are all built inactive; Session activates them together.
		return new[] { root, hazard, trigger, walker, music, grid, combatgrid };
	}
}
