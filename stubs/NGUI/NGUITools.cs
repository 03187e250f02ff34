// Replacement for NGUI's NGUITools and Localization. Localization reads the CSV text asset
// "Localization": a KEY column, then one column a language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at its origin, with the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>A GameObject leaves its parent at once and goes at the end of the frame.</summary>
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		Object.DestroyImmediate(obj);
	}
}

public static class Localization
{
	static Dictionary<string, string[]> table;
	static string[] languages;
	static string current;

	/// <summary>The first language column until one is chosen.</summary>
	public static string language
	{
		get { Load(); return current ?? (languages.Length > 1 ? languages[1] : null); }
		set { current = value; }
	}

	/// <summary>The text of the key in the current language; a missing key returns the key.</summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		int column = System.Array.IndexOf(languages, language);
		if (column > 0 && table.TryGetValue(key, out row) && column < row.Length) return row[column];
		return key;
	}

	static void Load()
	{
		if (table != null) return;
		table = new Dictionary<string, string[]>();
		languages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;
		List<string[]> rows = ReadCsv(asset.text);
		if (rows.Count == 0) return;
		languages = rows[0];
		for (int i = 1; i < rows.Count; i++) table[rows[i][0]] = rows[i];
	}

	/// <summary>Fields split by commas; a quoted field may hold commas, newlines and "" quotes.</summary>
	static List<string[]> ReadCsv(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else if (c == '"') quoted = false;
				else field.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				fields.Add(field.ToString()); field.Clear();
				if (fields.Count > 1 || fields[0].Length > 0) rows.Add(fields.ToArray());
				fields.Clear();
			}
			else field.Append(c);
		}
		fields.Add(field.ToString());
		if (fields.Count > 1 || fields[0].Length > 0) rows.Add(fields.ToArray());
		return rows;
	}
}
