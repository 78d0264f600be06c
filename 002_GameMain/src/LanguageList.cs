/*
 * Loads the language list once from the "Language" JSON text asset and caches it statically.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LanguageList {

	public List<Language> list;
	private static LanguageList _inst = null;
	public static LanguageList inst {
		get {
			// Parsed only on first access; later calls reuse the cached list.
			if(_inst == null)
			{
               TextAsset data = null;
				data = GameMain.GameEntry.OtherData["Language"] as TextAsset;
				if(data != null && !string.IsNullOrEmpty(data.text))
				{
					_inst = JsonUtility.FromJson<LanguageList>(data.text);
				}
				else
				{
					// A missing or empty asset gives an empty, non-null list.
					_inst = new LanguageList ();
					_inst.list = new List<Language>();
				}
			}
			return _inst;
		}
	}
}
