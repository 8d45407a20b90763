// Stand-in for NGUI's Localization: reads the CSV Resources/Localization ("KEY,English,Russian", one key a line).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> table;
	static string[] languages;
	static string current = "English";

	static Localization()
	{
		Engine.Resetting += () => { table = null; languages = null; current = "English"; };
	}

	/// <summary>The column Get reads; a name missing from the header reads the first language.</summary>
	public static string language
	{
		get { return current; }
		set { current = value; }
	}

	/// <summary>The text of the key in the current language, or the key itself when missing.</summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		if (key == null || !table.TryGetValue(key, out row)) return key;
		int col = System.Array.IndexOf(languages, current);
		if (col < 1) col = 1;
		return col < row.Length ? row[col] : key;
	}

	public static bool Exists(string key)
	{
		Load();
		return key != null && table.ContainsKey(key);
	}

	static void Load()
	{
		if (table != null) return;
		table = new Dictionary<string, string[]>();
		languages = new string[0];
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		List<string[]> rows = ParseCsv(asset.text);
		if (rows.Count == 0) return;
		languages = rows[0];
		for (int i = 1; i < rows.Count; i++)
			if (rows[i].Length > 0 && rows[i][0].Length > 0) table[rows[i][0]] = rows[i];
	}

	/// <summary>CSV rows: comma-separated cells, a cell in quotes may hold commas, line breaks and "" for a quote.</summary>
	static List<string[]> ParseCsv(string text)
	{
		var rows = new List<string[]>();
		var cells = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				cells.Add(cell.ToString()); cell.Clear();
				if (cells.Count > 1 || cells[0].Length > 0) rows.Add(cells.ToArray());
				cells.Clear();
			}
			else cell.Append(c);
		}
		cells.Add(cell.ToString());
		if (cells.Count > 1 || cells[0].Length > 0) rows.Add(cells.ToArray());
		return rows;
	}
}
