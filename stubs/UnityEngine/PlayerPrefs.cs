// Stand-in for Unity's PlayerPrefs: kept in memory and written to PlayerPrefs.json in
// Application.persistentDataPath on Save; read back from that file when the path is first used.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		/// <summary>Each value is kept with its type mark: "i:" for int, "s:" for string.</summary>
		static Dictionary<string, string> Values
		{
			get
			{
				string path = FilePath;
				if (path != loadedFrom)
				{
					loadedFrom = path;
					values = new Dictionary<string, string>();
					if (File.Exists(path))
					{
						values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
						Debug.Log("[PlayerPrefs] " + values.Count + " keys read from " + path);
					}
				}
				return values;
			}
		}

		static string Get(string key, string mark)
		{
			string value;
			return Values.TryGetValue(key, out value) && value.StartsWith(mark) ? value.Substring(2) : null;
		}

		public static void SetInt(string key, int value) { Values[key] = "i:" + value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "i:");
			return value == null ? defaultValue : int.Parse(value);
		}

		public static void SetString(string key, string value) { Values[key] = "s:" + value; }

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "s:") ?? defaultValue;
		}

		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
