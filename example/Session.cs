// One run of a scene as the engine would play it: the scene built and activated, then commands
// turned into input events and frames. The start program and the tests both drive scenes through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Session
{
	/// <summary>
	/// Collects everything written through the tee; Do reads its length before and after a command
	/// to cut out that command's output.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	readonly Tee tee;
	/// <summary>
	/// Set by the drag command and cleared by drop, so a drop always refers to the last drag.
	/// </summary>
	GameObject dragged;
	/// <summary>
	/// Set by "key shift" and used up by the next click, which then also presses LeftShift.
	/// </summary>
	bool shift;

	public bool Quit => EngineLoop.QuitRequested;
	public string Log => log.ToString();

	// A scene is the class <Name>Scene with a static Build() returning its root objects, built inactive.
	public static Type SceneType(string name) =>
		name.Length == 0 ? null : typeof(Session).Assembly.GetType(char.ToUpper(name[0]) + name.Substring(1) + "Scene");
	/// <summary>
	/// Every type whose name ends in Scene, except Scene itself, lowercased without the suffix:
	/// MerchantScene gives "merchant", and SceneType turns "merchant" back into MerchantScene.
	/// </summary>
	public static IEnumerable<string> SceneNames() =>
		typeof(Session).Assembly.GetTypes().Where(t => t.Name.EndsWith("Scene") && t.Name != "Scene").Select(t => t.Name.Substring(0, t.Name.Length - 5).ToLowerInvariant());

	/// <summary>
	/// Debug.Output is pointed at the tee before Build is invoked, so anything logged while
	/// building and activating the scene already lands in the log.
	/// </summary>
	public Session(string scene, TextWriter echo = null)
	{
		EngineLoop.Reset();
		GameStatics.Restore();
		tee = new Tee(log, echo);
		UnityEngine.Debug.Output = tee;
		// Build is found by name and invoked as a static method with no arguments; Program checks
		// SceneType before making a Session, since a null type here would throw.
		var roots = (GameObject[])SceneType(scene).GetMethod("Build").Invoke(null, null);
		EngineLoop.Activate(roots);
		EngineLoop.Step();
	}

	// Runs one command and returns what was printed meanwhile.
	public string Do(string line)
	{
		// Marks where this command's output begins in the log.
		int start = log.GetStringBuilder().Length;
		// The echoed command goes to the console only, not into the log, so the text that Do
		// returns holds just the command's effects.
		tee.Echo("> " + line);
		try { Run(Split(line)); }
		catch (Exception e)
		{
			// Exceptions from reflected calls arrive wrapped in TargetInvocationException, so the
			// inner one is reported; any failure becomes an "error:" line instead of ending the
			// session.
			Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
			UnityEngine.Debug.Log("error: " + inner.GetType().Name + ": " + inner.Message);
		}
		return log.GetStringBuilder().ToString(start, log.GetStringBuilder().Length - start);
	}

	void Run(string[] a)
	{
		// A blank or all-space line splits into no words and does nothing.
		if (a.Length == 0) return;
		switch (a[0])
		{
			case "click": Click(Need(a, 1), 0); break;
			case "rightclick": Click(Need(a, 1), 1); break;
			case "hover": Hover(Need(a, 1), true); break;
			case "unhover": Hover(Need(a, 1), false); break;
			case "drag":
				// Mouse0 is pressed before OnDrag because NGUIInventorySlot.OnDrag acts only while
				// Input.GetMouseButton(0) holds.
				dragged = Need(a, 1);
				Input.Press(KeyCode.Mouse0);
				dragged.SendMessage("OnPress", true);
				dragged.SendMessage("OnDrag", Vector2.zero);
				EngineLoop.Step();
				break;
			case "drop":
				if (dragged == null) { UnityEngine.Debug.Log("error: nothing is being dragged"); return; }
				// Without a target name nothing receives OnDrop, and the dragged object just gets
				// its release.
				if (a.Length > 1) Need(a, 1).SendMessage("OnDrop", dragged);
				// Unity's bool conversion of the object skips the release once the dragged object
				// has been destroyed.
				if (dragged) dragged.SendMessage("OnPress", false);
				dragged = null;
				EngineLoop.Step();
				break;
			case "key":
				if (a.Length < 2) throw new ArgumentException("key needs a key name");
				// Shift is only recorded here; it takes effect on the next click.
				if (a[1].ToLowerInvariant() == "shift") { shift = true; return; }
				// The name is parsed case-insensitively as a KeyCode, so "escape" gives
				// KeyCode.Escape; an unknown name throws and is reported as an error.
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
				EngineLoop.Step();
				break;
			case "enter":
				GameObject who = Need(a, 1), trigger = Need(a, 2);
				// The trigger receives the walker's Collider, which is null if the walker has
				// none.
				trigger.SendMessage("OnTriggerEnter", who.GetComponent<Collider>());
				EngineLoop.Step();
				break;
			case "send":
				GameObject target = Need(a, 1);
				if (a.Length < 3) throw new ArgumentException("send needs a method name");
				// Only the fourth word is used as an argument, converted by Argument; any further
				// words are ignored.
				if (a.Length > 3) target.SendMessage(a[2], Argument(a[3])); else target.SendMessage(a[2]);
				EngineLoop.Step();
				break;
			case "wait":
				// The default is one second; the invariant culture makes "0.5" mean half a second
				// on any locale.
				EngineLoop.Run(float.Parse(a.Length > 1 ? a[1] : "1", CultureInfo.InvariantCulture));
				break;
			case "show": Show(Need(a, 1).transform, ""); break;
			default: UnityEngine.Debug.Log("error: unknown command " + a[0]); break;
		}
	}

	void Click(GameObject go, int button)
	{
		// KeyCode.Mouse0 + button picks Mouse0 for click and Mouse1 for rightclick; press, release
		// and click then follow in that order.
		Input.Press(KeyCode.Mouse0 + button);
		if (shift) Input.Press(KeyCode.LeftShift);
		shift = false;
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
		EngineLoop.Step();
	}

	void Hover(GameObject go, bool over)
	{
		go.SendMessage("OnHover", over);
		// Both messages go to the object, so hover can both highlight it and show its tooltip.
		go.SendMessage("OnTooltip", over);
		EngineLoop.Step();
	}

	// An argument of send: a number, true/false, an object's name, else the text itself.
	static object Argument(string s)
	{
		// The order decides the type: "5" is an int, "2.5" a float, "true" a bool, and only then
		// is the text looked up as an object name.
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(s, out bool b)) return b;
		return Find(s) ?? (object)s;
	}

	// Words split on spaces; a quoted name keeps its spaces. Commands that take one name take the rest of the line.
	static string[] Split(string line)
	{
		var words = new List<string>();
		// A quoted run or any run of non-spaces is one word: click "Leather Boots" gives ["click",
		// "Leather Boots"].
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
			words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
		string[] onename = { "click", "rightclick", "hover", "unhover", "drag", "drop", "show" };
		// For one-name commands the rest is rejoined with single spaces, so click Health Potion
		// gives ["click", "Health Potion"].
		if (words.Count > 2 && onename.Contains(words[0])) return new[] { words[0], string.Join(" ", words.Skip(1)) };
		return words.ToArray();
	}

	static GameObject Need(string[] a, int i)
	{
		// Names the command in the message, so "click" with no name reads "click needs an object
		// name".
		if (a.Length <= i) throw new ArgumentException(a[0] + " needs an object name");
		return Find(a[i]) ?? throw new ArgumentException("no object named " + a[i]);
	}

	// An object by name, or by a path "parent/child"; active ones first.
	public static GameObject Find(string name)
	{
		// The split stops at the first slash, so "Merchant/M1" finds M1 under Merchant, and
		// anything after that slash is left for Transform.Find.
		string[] parts = name.Split('/', 2);
		var found = EngineLoop.Objects.Where(o => o.name == parts[0])
			.Select(o => parts.Length == 1 ? o.transform : o.transform.Find(parts[1]))
			.Where(t => t != null).Select(t => t.gameObject);
		// Returns an active match if there is one, else the first inactive one, else null.
		return found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
	}

	// What a player would see of the object and its children.
	void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		var sb = new StringBuilder(indent + go.name);
		// Inactive objects are still listed, only marked hidden.
		if (!go.activeInHierarchy) sb.Append(" [hidden]");
		// Children of a UITable show their local position, so a table's layout can be checked.
		if (t.parent && t.parent.GetComponent<UITable>()) sb.Append(" at " + t.localPosition);
		// The else-if chain lets each component add at most one field, and the exact-type check
		// leaves out types derived from UIWidget.
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is UILabel l) sb.Append(" label=\"" + l.text + "\"");
			else if (c is UITexture tex) sb.Append(" texture=" + (tex.mainTexture ? tex.mainTexture.name : "none"));
			else if (c is UISprite s) sb.Append(" sprite=" + s.spriteName);
			else if (c is UIProgressBar p) sb.Append(" value=" + p.value.ToString("0.##", CultureInfo.InvariantCulture));
			else if (c is UIToggle toggle) sb.Append(" toggle=" + (toggle.value ? "on" : "off"));
			else if (c is Gamelogic.Grids.TileCell cell) sb.Append(" colour=" + ColourName(cell.Color));
			else if (c is Collider col && !col.enabled) sb.Append(" collider=off");
			else if (c is Renderer r && !r.enabled) sb.Append(" renderer=off");
			else if (c is Animator a && a.CurrentState != null) sb.Append(" state=" + a.CurrentState);
			else if (c.GetType() == typeof(UIWidget)) sb.Append(" width=" + ((UIWidget)c).width);
		}
		UnityEngine.Debug.Log(sb.ToString());
		// Each level of children is indented two more spaces.
		foreach (Transform child in t) Show(child, indent + "  ");
	}

	static string ColourName(Color c)
	{
		// Returns the name of the first public static Color property equal to c, such as white for
		// Color.white, else the colour's own ToString.
		foreach (PropertyInfo p in typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static))
			if (p.PropertyType == typeof(Color) && (Color)p.GetValue(null) == c) return p.Name;
		return c.ToString();
	}

	// Writes each line to the session's log and, for the start program, to the console as it comes.
	class Tee : TextWriter
	{
		/// <summary>
		/// echo is null when no console writer is given, so only the log gets the text.
		/// </summary>
		readonly TextWriter log, echo;
		public Tee(TextWriter log, TextWriter echo) { this.log = log; this.echo = echo; }
		public override Encoding Encoding => Encoding.UTF8;
		/// <summary>
		/// TextWriter's other Write overloads end up in Write(char), so text written through them
		/// reaches both writers.
		/// </summary>
		public override void Write(char value) { log.Write(value); echo?.Write(value); }
		public override void WriteLine(string value) { log.WriteLine(value); echo?.WriteLine(value); }
		public void Echo(string line) => echo?.WriteLine(line);
	}
}
