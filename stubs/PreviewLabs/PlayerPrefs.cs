// Replacement for the outside PreviewLabs.PlayerPrefs script (not that script): written from the game's calls.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	/// <summary>
	/// Values kept in memory, read on first use from a text file of key=value lines in
	/// Application.persistentDataPath, and written there by Flush. A key never set reads as 0 or false.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> load()
		{
			if (values == null || loadedFrom != file)
			{
				values = new Dictionary<string, string>();
				loadedFrom = file;
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int eq = line.IndexOf('=');
						if (eq > 0)
							values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				}
			}
			return values;
		}

		public static int GetInt(string key)
		{
			string v;
			int i;
			return load().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}

		public static bool GetBool(string key)
		{
			string v;
			bool b;
			return load().TryGetValue(key, out v) && bool.TryParse(v, out b) && b;
		}

		public static void SetInt(string key, int value)
		{
			load()[key] = value.ToString();
		}

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in load())
				lines.Add(kv.Key + "=" + kv.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, lines);
		}
	}
}
