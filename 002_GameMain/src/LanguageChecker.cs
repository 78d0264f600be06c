/*
 * Maps the operating system's language setting to one of the game's LanguageType values and keeps
 * it on a lazily created single instance. LanguageManager.Init reads languageType right after
 * calling Init when it is set to follow the system language.
 */
using UnityEngine;

/// <summary>
/// Picks the game language from the operating system setting; the result is kept in languageType.
/// </summary>
public class LanguageChecker
{
    private static LanguageChecker _inst;
    public static LanguageChecker inst


    {
        get
        {
            // The instance is created on first access, and because the constructor is private this
            // getter is the only way to obtain one.
            if (_inst == null) { _inst = new LanguageChecker(); }
            return _inst;
        }
    }
    public LanguageManager.LanguageType languageType;
    /// <summary>
    /// 自动根据操作系统设置调整游戏语言
    /// </summary>
    private LanguageChecker()
    {

    }
    public void Init()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;
        switch (systemLanguage)
        {
            // Both the generic and the simplified Chinese settings map to CN, while traditional
            // Chinese gets its own HANT value.
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                {

                    languageType = LanguageManager.LanguageType.CN;
                    return;
                }
            case SystemLanguage.French:
                {
                    languageType = LanguageManager.LanguageType.FRAN;
                    return;
                }
            case SystemLanguage.German:
                {
                    languageType = LanguageManager.LanguageType.GER;
                    return;
                }
            case SystemLanguage.Japanese:
                {
                    languageType = LanguageManager.LanguageType.JAP;
                    return;
                }
            case SystemLanguage.Korean:
                {
                    languageType = LanguageManager.LanguageType.KOR;
                    return;
                }
            case SystemLanguage.ChineseTraditional:
                {
                    languageType = LanguageManager.LanguageType.HANT;
                    return;
                }
            // Any language without a case, for example Spanish, falls back to English.
            default:
                languageType = LanguageManager.LanguageType.EN;
                break;
        }
    }

}
