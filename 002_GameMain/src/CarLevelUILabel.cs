/*
 * Shows a car level as text: reading or writing Level passes straight through to the text of
 * m_txtLevel, which must be assigned before use.
 */
using DG.Tweening;
using GameFramework.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CarLevelUILabel : MonoBehaviour
{
    public Text m_txtLevel;
    public string Level
    {
        get
        {
              return m_txtLevel.text;
        }
        set
        {
            m_txtLevel.text = value;
        }
    }
}
