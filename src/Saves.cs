using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Save data as named values, kept in memory. The file (one "name=value" per line) is read on
/// first use and written only by Save, so edits are lost until Save is called.
/// </summary>
public static class Saves
{
	/// <summary>
	/// Null until the first use, which reads the file.
	/// </summary>
	private static Dictionary<string, string> values;

	private static string FilePath { get { return Application.persistentDataPath + "/save.txt"; } }

	private static Dictionary<string, string> Values
	{
		get
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int sep = line.IndexOf('=');
						values[line.Substring(0, sep)] = line.Substring(sep + 1);
					}
				}
			}
			return values;
		}
	}

	/// <summary>
	/// def is returned when the name was never saved or does not hold a number.
	/// </summary>
	public static int GetValue(string key, int def)
	{
		string value;
		int result;
		if (Values.TryGetValue(key, out value) && int.TryParse(value, out result))
			return result;
		return def;
	}

	/// <summary>
	/// Reads "True" or "False", as written by bool.ToString.
	/// </summary>
	public static bool GetValue(string key, bool def)
	{
		string value;
		bool result;
		if (Values.TryGetValue(key, out value) && bool.TryParse(value, out result))
			return result;
		return def;
	}

	public static string GetValue(string key, string def)
	{
		string value;
		if (Values.TryGetValue(key, out value))
			return value;
		return def;
	}

	public static void EditValue(string key, int value)
	{
		Values[key] = value.ToString();
	}

	public static void EditValue(string key, string value)
	{
		Values[key] = value;
	}

	public static void Save()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> pair in Values)
			lines.Add(pair.Key + "=" + pair.Value);
		File.WriteAllLines(FilePath, lines);
	}
}
