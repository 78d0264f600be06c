/*
 * Keeps a static table of localized strings, keyed by the first tab-separated column of each line
 * with one entry per language after it. The language column is chosen from the editor test setting
 * or the device language. GetLanguage loads the table on first use and returns the entry at
 * CurrentLanguageIndex, or "?" when the key or column is missing.
 */
using GameFramework;
using System.Collections.Generic;
using UnityEngine;

  public static class CustomParseLanguage
  {
	/// <summary>
	/// List positions match CurrentLanguageIndex: 0 English, 1 Simplified Chinese, 2 Traditional
	/// Chinese, 3 German, 4 French, 5 Japanese, 6 Korean.
	/// </summary>
	public static Dictionary<string, List<string>> AllLanguageDict = new Dictionary<string, List<string>>();
	public static SystemLanguage CurrentLanguageType;
	/// <summary>
	/// Keeps its previous value, 0 by default, when the language matches none of the seven cases.
	/// </summary>
	public static int CurrentLanguageIndex;
	public static void Parse(string content)
	{
		// Only '\n' splits lines, so in CRLF text the last column of each line keeps its '\r'.
		var lines = content.Split('\n');
		foreach (var line in lines)
		{
			var words = line.Split('\t');
			// A repeated key appends its columns to the existing list, so they sit after the first
			// line's entries instead of replacing them.
			if (!AllLanguageDict.ContainsKey(words[0]))
			{
				AllLanguageDict.Add(words[0], new List<string>());
			}

			for (var i = 1; i < words.Length; i++)
			{
				AllLanguageDict[words[0]].Add(words[i]);
			}
		}

		// The language index is set whenever the table is parsed.
		GetCurrentLanguageType();
	}
  
	public static SystemLanguage GetCurrentLanguageType()
	{
		// In the editor the OtherData test language overrides the device language, and an
		// unmatched value leaves both fields unchanged.
		if (Application.isEditor)
		{
			switch (GameMain.GameEntry.OtherData.m_language)
			{
				case TestLanguageType.English:
					CurrentLanguageType = SystemLanguage.English;
					CurrentLanguageIndex = 0;
					Debug.Log("当前语言为：英文");
					break;

				case TestLanguageType.Chinese0:
					CurrentLanguageType = SystemLanguage.ChineseSimplified;
					CurrentLanguageIndex = 1;
					Debug.Log("当前语言为：简体中文");
					break;

				case TestLanguageType.Chinese1:
					CurrentLanguageType = SystemLanguage.ChineseTraditional;
					CurrentLanguageIndex = 2;
					Debug.Log("当前语言为：繁体中文");
					break;

				case TestLanguageType.De:
					CurrentLanguageType = SystemLanguage.German;
					CurrentLanguageIndex = 3;
					Debug.Log("当前语言为：德文");
					break;

				case TestLanguageType.Fr:
					CurrentLanguageType = SystemLanguage.French;
					CurrentLanguageIndex = 4;
					Debug.Log("当前语言为：法文");
					break;

				case TestLanguageType.Ja:
					CurrentLanguageType = SystemLanguage.Japanese;
					CurrentLanguageIndex = 5;
					Debug.Log("当前语言为：日文");
					break;

				case TestLanguageType.Jr:
					CurrentLanguageType = SystemLanguage.Korean;
					CurrentLanguageIndex = 6;
					Debug.Log("当前语言为：韩文");
					break;
			}

			return CurrentLanguageType;
		}

		if (Application.systemLanguage == SystemLanguage.English)
		{
			CurrentLanguageType = SystemLanguage.English;
			CurrentLanguageIndex = 0;
			Debug.Log("当前语言为：英文");
		}

		// Plain Chinese counts as Simplified. Each check tests a different language, so at most
		// one of these ifs applies.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
		{
			CurrentLanguageType = SystemLanguage.ChineseSimplified;
			CurrentLanguageIndex = 1;
			Debug.Log("当前语言为：简体中文");
		}

		if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			CurrentLanguageType = SystemLanguage.ChineseTraditional;
			CurrentLanguageIndex = 2;
			Debug.Log("当前语言为：繁体中文");
		}
		
		if (Application.systemLanguage == SystemLanguage.German)
		{
			CurrentLanguageType = SystemLanguage.German;
			CurrentLanguageIndex = 3;
			Debug.Log("当前语言为：德文");
		}
		
		if (Application.systemLanguage == SystemLanguage.French)
		{
			CurrentLanguageType = SystemLanguage.French;
			CurrentLanguageIndex = 4;
			Debug.Log("当前语言为：法文");
		}
		
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			CurrentLanguageType = SystemLanguage.Japanese;
			CurrentLanguageIndex = 5;
			Debug.Log("当前语言为：日文");
		}
		
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			CurrentLanguageType = SystemLanguage.Korean;
			CurrentLanguageIndex = 6;
			Debug.Log("当前语言为：韩文");
		}
		return CurrentLanguageType;
	}
  
	public static string GetLanguage(string key)
	{
		var msg = "?";
		if (AllLanguageDict.Count == 0)
		{
			// The first lookup parses the AllLanguage text asset when nothing has been loaded yet.
			Parse((GameMain.GameEntry.OtherData["AllLanguage"] as TextAsset).text);
		}

		if (AllLanguageDict.ContainsKey(key))
		{
			// For example, a key with only English and Simplified entries returns "?" at index 3,
			// German, since its count of 2 is not above 3.
			if (AllLanguageDict[key].Count > CurrentLanguageIndex)
			{
				msg = AllLanguageDict[key][CurrentLanguageIndex];
			}
			else
			{
				Debug.Log("找不到多语言Key：" + key);
			}
		}
		else
		{
			Debug.Log("找不到多语言Key：" + key);
		}

		return msg;
	}

}
