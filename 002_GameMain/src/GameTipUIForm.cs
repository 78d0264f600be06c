/*
 * Shows two separate tip banners, left and top, each driven by its own coroutine that scales open,
 * waits and scales closed. ShowTip routes by the type string "0" or "1" and sets both fonts from
 * the system language. The text shown is the result of CustomParseLanguage.GetLanguage. The IsShow
 * flags track each banner from opening until it has fully closed. The shared public TakeBackNow
 * flag cuts the wait short for both banners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTipUIForm : MonoBehaviour
{
    public static GameTipUIForm Instance { get; private set; }

    public Text m_txtLeftTip;
    public Text m_txtTopTip;
    public Transform m_tfLeft;
    public Transform m_tfRight;
    public Transform m_tfLeftTip;
    public Transform m_tfTop;
    public Transform m_tfBottom;
    public Transform m_tfTopTip;
    public float m_popTime = 0.5f;
    public float m_durationTime = 5;

    /// <summary>
    /// 是否正在显示提示
    /// </summary>
    public bool IsShowTip
    {
        get { return IsShowLeftTip || IsShowTopTip; }
    }
    /// <summary>
    /// 是否正在显示左部提示
    /// </summary>
    public bool IsShowLeftTip { get; private set; }
    /// <summary>
    /// 是否正在显示上部提示
    /// </summary>
    public bool IsShowTopTip { get; private set; }
    /// <summary>
    /// Kept so a new tip on the same side stops the previous one before starting.
    /// </summary>
    private Coroutine m_coroutineLeft;
    private Coroutine m_coroutineTop;
    /// <summary>
    /// Setting this from outside ends the wait of each banner showing and starts its close.
    /// </summary>
    public bool TakeBackNow;
    public Font m_iniLeftTipFont;
    public Font m_iniTopTipFont;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Stored so that non-Chinese languages get the original fonts back after a Chinese font
        // was set.
        m_iniLeftTipFont = m_txtLeftTip.font;
        m_iniTopTipFont = m_txtTopTip.font;
    }

    private void OnEnable()
    {
        // Both flags are reset, since disabling stops the tip coroutines mid-animation.
        IsShowLeftTip = false;
        IsShowTopTip = false;
    }

    private void OnDisable()
    {
        IsShowLeftTip = false;
        IsShowTopTip = false;
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="type">0:左,1:上</param>
    /// <param name="content">内容</param>
    /// <param name="duration_time">显示的时间</param>
    /// <param name="pop_time">弹出效果需要的时间</param>
    public void ShowTip(string type, string content, float duration_time = 2, float? pop_time = null)
    {
        // Cleared first so a pending take-back does not close the new tip straight away.
        TakeBackNow = false;
        // Other type values start no banner but still apply the fonts below.
        switch (type)
        {
            case "0":
                StartShowLeftTip(content, duration_time, pop_time);
                break;
            case "1":
                StartShowTopTip(content, duration_time, pop_time);
                break;
        }

        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            m_txtLeftTip.font = GameMain.GameEntry.OtherData.ChineseSimplifiedFont;
            m_txtTopTip.font = GameMain.GameEntry.OtherData.ChineseSimplifiedFont;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            m_txtLeftTip.font = GameMain.GameEntry.OtherData.ChineseTraditionalFont;
            m_txtTopTip.font = GameMain.GameEntry.OtherData.ChineseTraditionalFont;
        }
        else
        {
            m_txtLeftTip.font = m_iniLeftTipFont;
            m_txtTopTip.font = m_iniTopTipFont;
        }
    }

    /// <summary>
    /// 开始显示左提示
    /// </summary>
    public void StartShowLeftTip(string content, float duration_time = 2, float? pop_time = null)
    {
        if (m_coroutineLeft != null)
        {
            StopCoroutine(m_coroutineLeft);
        }
        m_coroutineLeft = StartCoroutine(ExcuteShowLeftTip(content, duration_time, pop_time));
    }

    /// <summary>
    /// 显示上提示
    /// </summary>
    public void StartShowTopTip(string content, float duration_time = 2, float? pop_time = null)
    {
        if (m_coroutineTop != null)
        {
            StopCoroutine(m_coroutineTop);
        }
        m_coroutineTop = StartCoroutine(ExcuteShowTopTip(content, duration_time, pop_time));
    }

    /// <summary>
    /// 执行左提示
    /// </summary>
    private IEnumerator ExcuteShowLeftTip(string content, float duration_time, float? pop_time = null)
    {
        IsShowLeftTip = true;
        //Language...
        string lan = CustomParseLanguage.GetLanguage(content);
        // "?" is treated as a failed lookup; the content is logged, but "?" is still displayed.
        if (lan == "?")
        {
            Debug.LogError($"{content}");
        }
        m_txtLeftTip.text = lan;

        float startTime = Time.time;
        float percent = 0;
        // A given pop_time replaces m_popTime for both the opening and the closing scale.
        float popTime = m_popTime;
        if (pop_time.HasValue)
        {
            popTime = pop_time.Value;
        }

        while (percent <= 1)
        {
            percent = (Time.time - startTime) / popTime;
            // The banner grows only along x, from zero width to full.
            m_tfLeftTip.localScale = Vector3.Lerp(new Vector3(0, 1, 1), Vector3.one, percent);

            yield return 0;
        }
        // Counts duration_time down by frame time, so 2 s is about 120 frames at 60 fps. A zero or
        // negative duration skips the wait.
        while (!TakeBackNow)
        {
            if (duration_time > 0)
            {
                duration_time -= Time.deltaTime;
                yield return 0;
            }
            else
            {
                break;
            }
        }
        startTime = Time.time;
        percent = 0;
        // TakeBackNow is shared by both banners, so it is cleared only when the other one is not
        // showing; otherwise it stays set for that one, and the next ShowTip clears it.
        if (!IsShowTopTip) TakeBackNow = false;

        while (percent <= 1)
        {
            percent = (Time.time - startTime) / popTime;
            m_tfLeftTip.localScale = Vector3.Lerp(Vector3.one, new Vector3(0, 1, 1), percent);

            yield return 0;
        }

        // Cleared only after the close finishes, so IsShowTip stays true while the banner shrinks.
        IsShowLeftTip = false;
    }

    /// <summary>
    /// 执行上提示
    /// </summary>
    private IEnumerator ExcuteShowTopTip(string content, float duration_time, float? pop_time = null)
    {
        IsShowTopTip = true;

        //Language...
        string lan = CustomParseLanguage.GetLanguage(content);
        if (lan == "?")
        {
            Debug.LogError($"{content}");
        }
        m_txtTopTip.text = lan;

        float startTime = Time.time;
        float percent = 0;
        float popTime = m_popTime;
        if (pop_time.HasValue)
        {
            popTime = pop_time.Value;
        }

        while (percent <= 1)
        {
            percent = (Time.time - startTime) / popTime;
            // The top banner grows only along y.
            m_tfTopTip.localScale = Vector3.Lerp(new Vector3(1, 0, 1), Vector3.one, percent);

            yield return 0;
        }
        while (!TakeBackNow)
        {
            if (duration_time > 0)
            {
                duration_time -= Time.deltaTime;
                yield return 0;
            }
            else
            {
                break;
            }
        }
        if (!IsShowLeftTip) TakeBackNow = false;

        startTime = Time.time;
        percent = 0;


        while (percent <= 1)
        {
            percent = (Time.time - startTime) / popTime;
            m_tfTopTip.localScale = Vector3.Lerp(Vector3.one, new Vector3(1, 0, 1), percent);

            yield return 0;
        }

        IsShowTopTip = false;
    }
}
