// Stand-in for the engine's Resources.Load: text assets read from Assets/Resources/<path>.txt,
// looked for from the current directory upwards, then from the program's directory upwards.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => Load(path) as T;

		// A TextAsset named after the file, null when no such file is found.
		public static Object Load(string path)
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string file = Path.Combine(d.FullName, "Assets", "Resources", path + ".txt");
					if (File.Exists(file)) return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
				}
			return null;
		}
	}
}
