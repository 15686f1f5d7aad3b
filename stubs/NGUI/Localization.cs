// Stand-in for NGUI's Localization (the key/language table of Resources/Localization, a CSV
// with a KEY column then one column per language) and ByteReader (key = value text assets).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string loadedText;
	static string[] languages = new string[0];
	static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>();
	static string current;

	// The current language, a column of the table; the first one until set.
	public static string language
	{
		get { Load(); return current ?? (languages.Length > 0 ? languages[0] : null); }
		set => current = value;
	}

	// The key's text in the current language; null for a key the table lacks.
	public static string Get(string key)
	{
		string lang = language;		// loads the table first
		int column = System.Array.IndexOf(languages, lang);
		return column >= 0 && table.TryGetValue(key, out string[] row) && column < row.Length ? row[column] : null;
	}

	// Reads the table once a play.
	static void Load()
	{
		if (loadedText != null) return;
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		string text = asset ? asset.text : "";
		loadedText = text;
		table.Clear();
		languages = new string[0];
		bool header = true;
		foreach (string line in text.Split('\n'))
		{
			if (line.Trim().Length == 0) continue;
			List<string> cells = SplitCsv(line.TrimEnd('\r'));
			if (header) { languages = cells.GetRange(1, cells.Count - 1).ToArray(); header = false; continue; }
			table[cells[0]] = cells.GetRange(1, cells.Count - 1).ToArray();
		}
	}

	// Comma-separated cells, each optionally in quotes ("" is a quote inside them); \n is a newline.
	static List<string> SplitCsv(string line)
	{
		var cells = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '"')
			{
				if (quoted && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
				else quoted = !quoted;
			}
			else if (c == ',' && !quoted) { cells.Add(cell.ToString().Replace("\\n", "\n")); cell.Clear(); }
			else cell.Append(c);
		}
		cells.Add(cell.ToString().Replace("\\n", "\n"));
		return cells;
	}
}

public class ByteReader
{
	readonly string text;

	public ByteReader(TextAsset asset) { text = asset.text ?? ""; }

	// The `key = value` lines, blank lines and // comments skipped; \n in a value is a newline.
	public Dictionary<string, string> ReadDictionary()
	{
		var dict = new Dictionary<string, string>();
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}
}
