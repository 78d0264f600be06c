/*
 * Localizes the Text component on the same object by filling in its text when enabled and again
 * whenever a language event with its Update flag set arrives. The text comes either from the
 * configured key or, when m_useByText is set, from treating the Text's current content as the key.
 * After the text is set, a Chinese font is swapped in when the operating system language is
 * Chinese.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMain;
using GameFramework.Event;
using System.Collections;

public class LanguageComponent : MonoBehaviour
{
    public string key;
    //选择多语言后延迟更新，一些会影响读取结果的数据需要延迟更新，例如在线栏目列表
    public bool m_delay = false;
    public bool m_useByText = false;
    public Font m_initiaFont;
    Text txt;

    private void Awake()
    {
        FindTxt();
    }


    [ContextMenu("确定")]
    void Agree()
    {
    }
    private void OnEnable()
    {
        if (!m_delay)
        {
            UpdateLanguage();
        }
    }
    IEnumerator Start()
    {
        yield return 0;
        // The subscription is made one frame after Start begins, so language events raised before
        // then do not reach this component; OnEnable covers the first fill.
        GameEntry.Event.Subscribe(LanguageEvent.EventId, OnUpdateLanguage);
    }

    private void OnDestroy()
    {
        GameEntry.Event.Unsubscribe(LanguageEvent.EventId, OnUpdateLanguage);
    }

    void FindTxt()
    {
        if (txt == null)
        {
            txt = GetComponent<Text>();
            if (txt != null && m_initiaFont == null)
            {
                // The font in use before localization is recorded only if none was assigned in the
                // inspector.
                m_initiaFont = txt.font;
            }
        }

        if (txt == null)
        {
            Debug.LogError("多语言组件找不到Text组件" + transform.parent.name + "." + gameObject.name);
        }
    }

    public void UpdateLanguage()
    {
        SetText();
    }

    public void OnUpdateLanguage(object sender, GameEventArgs e)
    {
        LanguageEvent ne = (LanguageEvent)e;
        if (ne != null && ne.Update)
        {
            SetText();
        }
    }

    public void SetText()
    {
        if (txt == null)
            txt = GetComponent<Text>();

        if (m_useByText)
        {
            string v = CustomParseLanguage.GetLanguage(txt.text);
            // An empty or "?" result leaves the current text in place and only logs the object
            // name.
            if (!string.IsNullOrEmpty(v) && v != "?")
            {
                txt.text = v;
            }
            else
            {
                Debug.LogError(gameObject.name ?? "");
            }
        }
        else
        {
            if (txt == null)
            {
                Debug.LogError("0000    " + gameObject.name);
                return;
            }
            else
            {
                txt.text = CustomParseLanguage.GetLanguage(key);
            }
        }

        // The font follows the operating system language, not the language selected in
        // LanguageManager.
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            txt.font = GameEntry.OtherData.ChineseSimplifiedFont;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            txt.font = GameEntry.OtherData.ChineseTraditionalFont;
        }
    }

    public void SetText(string value)
    {
        if (txt == null)
            txt = GetComponent<Text>();
        txt.text = value;
    }

}
