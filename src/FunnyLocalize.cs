using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Strings by key for each language, from Resources/Localize: a tab-separated line a key, the
/// first line naming the languages. The language key is also the flag sprite's name.
/// </summary>
public static class FunnyLocalize
{
	private const string LANG_KEY = "LANG_KEY";

	private static string[] m_strLangKeys;
	private static Dictionary<string, string[]> m_dicStrings;
	private static int m_iLangIndex = 0;

	static void Load()
	{
		if (m_dicStrings != null)
			return;

		m_dicStrings = new Dictionary<string, string[]>();
		string[] lines = Resources.Load<TextAsset>("Localize").text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string[] cols = lines[i].TrimEnd('\r').Split('\t');
			if (cols.Length < 2)
				continue;

			string[] values = new string[cols.Length - 1];
			System.Array.Copy(cols, 1, values, 0, values.Length);

			// 첫 줄: 언어 키
			if (m_strLangKeys == null)
				m_strLangKeys = values;
			else
				m_dicStrings[cols[0]] = values;
		}

		m_iLangIndex = Mathf.Max(0, System.Array.IndexOf(m_strLangKeys, PlayerPrefs.GetString(LANG_KEY, m_strLangKeys[0])));
	}

	public static string GetLangKey()
	{
		Load();
		return m_strLangKeys[m_iLangIndex];
	}

	public static string GetString(string key)
	{
		Load();
		string[] values;
		if (m_dicStrings.TryGetValue(key, out values))
			return values[m_iLangIndex];

		return key;
	}

	public static void NextLanguage()
	{
		Load();
		m_iLangIndex = (m_iLangIndex + 1) % m_strLangKeys.Length;
		PlayerPrefs.SetString(LANG_KEY, GetLangKey());
	}
}
