/*
 * Holds the game's translation table and the current language. Init builds the table once by
 * copying every entry of LanguageList into a dictionary keyed by Language.key. When
 * UseSystemLanguage is set, it also takes the language detected by LanguageChecker. GetTxt calls
 * Init itself, so lookups work without a separate setup call, and it returns the field of the
 * matching Language record for the requested LanguageType. Assigning languageType saves the choice
 * to PlayerPrefs and notifies listeners through both a callback and an event dispatcher.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// One translation row: a lookup key plus one string for each LanguageType.
/// </summary>
[System.Serializable]
public class Language
{
    public string key;
    public string en;
    public string cn;
    public string hant;
    public string ger;
    public string fran;
    public string jap;
    public string kor;

}

public class LanguageManager
{
    /// <summary>
    /// The numeric order of these values matches languageTitle, because GetLanguageTitle casts a
    /// list index to this enum.
    /// </summary>
    public enum LanguageType
    {
        EN,
        CN,
        HANT,
        GER,
        FRAN,
        JAP,
        KOR,
    }

    public static string OnLanguageChangeKey = "OnLanguageChange";

    private static LanguageManager _inst;
    public static LanguageManager inst
    {
        get
        {
            if (_inst == null) { _inst = new LanguageManager(); }
            return _inst;
        }
    }
    public System.Action OnLanguageChange;
    private Dictionary<string, Language> languages;//不能提前释放，游戏结束才释放
    private bool isInit;
    public bool UseSystemLanguage = true;
    private LanguageManager()
    {

    }
    public void Init()
    {
        if (isInit)
        {
            return;
        }

        // The flag is set before the work, so the language is read and the table is built at most
        // once.
        isInit = true;
        //目前采用系统语言
        if (UseSystemLanguage)
        {
            LanguageChecker.inst.Init();
            // Assigning the backing field means detection neither writes PlayerPrefs nor raises
            // change notifications.
            _languageType = LanguageChecker.inst.languageType;
        }
        languages = new Dictionary<string, Language>();

        for (int i = 0; i < LanguageList.inst.list.Count; i++)
        {
            // If two entries share a key, the later one in the list replaces the earlier.
            languages[LanguageList.inst.list[i].key] = LanguageList.inst.list[i];
        }
    }

    public static List<string> languageTitle = new List<string>() { "English", "CN", "HANT", "GER", "FRAN", "JAP", "KOR" };
    private List<string> _languageTitle;
    public List<string> GetLanguageTitle()
    {
        if (_languageTitle == null)
        {
            _languageTitle = new List<string>();
            for (int i = 0; i < languageTitle.Count; i++)
            {
                // Each title is translated into its own language: index 0 looks up "English" in
                // the EN field, index 1 looks up "CN" in the CN field, and so on. The list is
                // cached and not rebuilt when the language changes.
                _languageTitle.Add(inst.GetTxt(languageTitle[i], (LanguageType)i));
            }
        }

        return _languageTitle;
    }


    private string[] _languageTitleArr;
    public string[] GetLanguageTitleArray()
    {
        if (_languageTitleArr == null)
        {
            _languageTitleArr = GetLanguageTitle().ToArray();
        }

        return _languageTitleArr;
    }


    private LanguageType _languageType = LanguageType.EN;
    public LanguageType languageType
    {
        get
        {
            return _languageType;
        }
        set
        {
            _languageType = value;
            PlayerPrefs.SetInt("_languageType", (int)languageType);

            if (OnLanguageChange != null)
            {
                OnLanguageChange();
            }

            EventDispatcher.Dispatch(OnLanguageChangeKey, null);

        }
    }

    public string GetTxt(string key)
    {
        Init();
        return GetTxt(key, languageType);
    }

    public string GetTxt(string key, LanguageType __languageType)
    {
        Init();
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("string.IsNullOrEmpty (key)");
            return "";
        }
        Language vLanguage = GetLanguageDicItem(key);
        if (vLanguage == null)
        {
            Debug.LogError("没有对应语言,key=" + key);
            // An unknown key is logged and returned unchanged.
            return key;
        }
        switch (__languageType)
        {
            case LanguageType.CN:
                return vLanguage.cn;
            case LanguageType.HANT:
                return vLanguage.hant;
            case LanguageType.JAP:
                return vLanguage.jap;
            case LanguageType.KOR:
                return vLanguage.kor;
            case LanguageType.GER:
                return vLanguage.ger;
            case LanguageType.FRAN:
                return vLanguage.fran;
            default:
                return vLanguage.en;
        }
    }

    private Language GetLanguageDicItem(string key)
    {
        if (languages != null && key != null)
        {
            Language vLanguage = null;
            languages.TryGetValue(key, out vLanguage);
            return vLanguage;
        }
        return null;
    }
}
