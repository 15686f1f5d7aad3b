// Scene `localization`: the CSV tool with one text asset per language, read from example/Languages.
// Its [ContextMenu] action runs with `send CreateCSV Execute` and writes Assets/Resources/Localization.txt
// under the current folder, so run it in a scratch folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class LocalizationScene
{
	public static GameObject[] Build()
	{
		var tool = new GameObject("CreateCSV");
		string folder = Path.Combine(AppContext.BaseDirectory, "Languages");
		tool.AddComponent<CreateCSV>().assets = Directory.GetFiles(folder, "*.txt").OrderBy(f => f)
			.Select(f => new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllText(f))).ToArray();
		return new[] { tool };
	}
}
