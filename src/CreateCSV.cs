/*
 * Merges the key/value tables read from each TextAsset in assets into one CSV written to
 * Assets/Resources/Localization.txt. Execute, run from the component's context menu, reads every
 * asset through ReadDictionary and stores each key's value at that asset's index in a per-key
 * array. It then writes a header of KEY plus the asset names, followed by one quoted row per key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class CreateCSV : MonoBehaviour
{
	public TextAsset[] assets;

	Dictionary<string, string> ReadDictionary(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        return reader.ReadDictionary();
    }
	void Assign (Dictionary<string,string[]> full, string key, string value, int index, int max)
	{
		if (!full.ContainsKey(key))
		{
			full[key] = new string[max];
		}
		full[key][index] = value;
	}
	[ContextMenu("Execute")]
	public void Execute () 
	{
		Dictionary<string, string[]> full = new Dictionary<string, string[]>();

		for (int i = 0; i < assets.Length; )
		{
			Dictionary<string,string> dict = ReadDictionary(assets[i]);

			foreach (KeyValuePair<string,string> pair in dict)
			{
				Assign(full, pair.Key, pair.Value, i, assets.Length);
			}
			++i;
		}
		StringWriter content = new StringWriter();
		content.Write("KEY");
        
		for (int i = 0; i < assets.Length; )
		{
			content.Write(',' + assets[i].name);
			++i;
		}

        content.Write('\n');
        

		foreach (KeyValuePair<string,string[]> iter in full)
		{
			content.Write('"' + iter.Key + '"');
			for (int i = 0; i < assets.Length; )
			{
				string val = iter.Value[i];
				// A key that an asset lacks, or whose value is empty, is written with the key
				// itself as its text.
				if (string.IsNullOrEmpty(val)) val = iter.Key;
				// Newlines are written as a literal backslash-n so each key stays on one CSV line.
				content.Write( ",\"" + val.Replace("\n", "\\n") + '"');
				++i;
			}
			content.Write('\n');
	   }
		StreamWriter newFile = new StreamWriter("Assets/Resources/Localization.txt", false, Encoding.UTF8);
		newFile.Write(content.ToString());
		newFile.Flush();
		newFile.Close();
	}
}
