// Stand-in for the Unity engine's saved settings: kept in PlayerPrefs.txt in the working folder, a
// line a key (key, tab, type letter, tab, value), so that progress lasts between runs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";
		private static SortedDictionary<string, object> values;

		/// <summary>
		/// Every saved key and its int, float or string value, sorted by key.
		/// </summary>
		public static SortedDictionary<string, object> All
		{
			get
			{
				if (values == null)
				{
					values = new SortedDictionary<string, object>();
					foreach (string[] line in File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')) : new string[0][])
					{
						if (line[1] == "i")
							values[line[0]] = int.Parse(line[2], CultureInfo.InvariantCulture);
						else if (line[1] == "f")
							values[line[0]] = float.Parse(line[2], CultureInfo.InvariantCulture);
						else
							values[line[0]] = line[2];
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return All.TryGetValue(key, out object value) && value is int ? (int)value : defaultValue; }
		public static float GetFloat(string key) { return All.TryGetValue(key, out object value) && value is float ? (float)value : 0; }
		public static string GetString(string key) { return All.TryGetValue(key, out object value) ? value as string ?? "" : ""; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			All.Clear();
			Save();
		}

		private static void Set(string key, object value)
		{
			All[key] = value;
			Save();
		}

		private static void Save()
		{
			File.WriteAllLines(file, All.Select(pair => pair.Key + "\t" + (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}
	}
}
