/*
 * Runs the CreateCSV command in a temporary working directory and checks that Localization.txt
 * gets a header plus one quoted row per key. Missing translations fall back to the key, and
 * newlines are escaped.
 */
using System;
using System.IO;
using Xunit;

public class LocalizationTests
{
	[Fact]
	public void CreateCSVMergesOneColumnPerLanguageFile()
	{
		string home = Directory.GetCurrentDirectory(), scratch = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(scratch, "Assets", "Resources"));
		// The command writes under relative paths, so the working directory is switched here and
		// restored in finally.
		Directory.SetCurrentDirectory(scratch);
		try
		{
			new Session("localization").Do("send CreateCSV Execute");
			string[] lines = File.ReadAllLines(Path.Combine(scratch, "Assets", "Resources", "Localization.txt"));
			Assert.Equal("KEY,English,French,German", lines[0]);
			Assert.Contains("\"farewell\",\"Goodbye\",\"Au revoir\",\"farewell\"", lines);
			Assert.Contains("\"note\",\"First line\\nsecond line\",\"note\",\"Erste Zeile\\nzweite Zeile\"", lines);
			Assert.Equal(4, lines.Length);
		}
		finally { Directory.SetCurrentDirectory(home); }
	}
}
