/*
 * Holds a slider image, countdown text, and start and end callbacks.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;
public class CountDownData
{
    public Image m_imageSlider;
    public Text m_txtCountDown;
    public Action<object> OnStart;
    public Action<object> OnEnd;
}
