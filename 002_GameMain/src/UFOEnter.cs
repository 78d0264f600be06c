/*
 * Drives the UFO entry button. StartCountDown shows the panel and counts down from a given number
 * of seconds, 20 by default, hiding the panel again at zero, while a second coroutine rocks the
 * icon. Both coroutines are started and stopped by name, so calling StartCountDown again restarts
 * them. ExcuteUFOEnterCD is set true when a countdown starts and is cleared when the countdown
 * ends or the entry is clicked, which opens the UFO form and ends the countdown early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UFOEnter : MonoBehaviour
{
    public Text m_txtCountDown;
    public bool ExcuteUFOEnterCD;
    public GameObject m_goPanel;
    public GameObject m_goIcon;
    public GameObject m_goClicked;
    public GameObject m_goHand;

    public static UFOEnter Instance { get; private set; }

    public void Update()
    {

    }

    /// <summary>
    /// Pulses m_goClicked's scale between 1 and 1.6 at 2 units per second, one step per frame, with
    /// no end.
    /// </summary>
    IEnumerator ExcuteScale()
    {
        m_goClicked.transform.localScale = Vector3.one;

        bool isAdd = false;
        while (true)
        {
            if (isAdd)
            {
                if (m_goClicked.transform.localScale.x < 1.6f)
                {
                    m_goClicked.transform.localScale += Vector3.one * Time.deltaTime * 2f;
                }
                else
                {
                    isAdd = false;
                }
            }
            else 
            {
                if (m_goClicked.transform.localScale.x > 1f)
                {
                    m_goClicked.transform.localScale -=  Vector3.one * Time.deltaTime * 2f;
                }
                else
                {
                    isAdd = true;
                }
            }

            yield return 0;
        }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    #region ufo倒计时显示

    public void StartCountDown(float time = 20)
    {
        ExcuteUFOEnterCD = true;

        // Unity's StopCoroutine(string) only stops coroutines started with the string overload,
        // which is why both coroutines are started by name here.
        StopCoroutine("ExcuteUFOCountDown");
        StartCoroutine("ExcuteUFOCountDown", time);

        StopCoroutine("ExcuteAnimation");
        StartCoroutine("ExcuteAnimation");
    }

    /// <summary>
    /// Rocks the icon between -30 and +30 degrees at 360 degrees per second. count rises at each
    /// +30 turn, and while it is odd the first pass within 10 degrees of zero snaps the icon flat
    /// and pauses 1 s, so the pause comes once every two full swings.
    /// </summary>
    public IEnumerator ExcuteAnimation()
    {
        float angle = 0f;
        bool isAdd = false;
        int count = 1;

        bool isExcute = false;
        while (true)
        {
            if (isAdd)
            {
                if (angle < 30f)
                {
                    angle += Time.deltaTime * 360;
                }
                else
                {
                    count ++;
                    isAdd = false;
                    isExcute = false;
                }
            }
            else
            {
                if (angle > -30f)
                {
                    angle -= Time.deltaTime * 360;
                }
                else
                {
                    isAdd = true;
                }

                
            }
            if (count % 2 == 1 && Mathf.Abs(angle) <= 10)
            {
                if (isExcute == false)
                {
                    isExcute = true;
                    m_goIcon.transform.localEulerAngles = new Vector3(0, 0, 0);
                    yield return new WaitForSeconds(1);
                }
            }

            m_goIcon.transform.localEulerAngles = new Vector3(0, 0, angle);

            yield return 0;
        }
    }

    IEnumerator ExcuteUFOCountDown(float time)
    {
        ShowOrHideUFOEnter(true);

        while (time > 0.0f)
        {
            time -= Time.deltaTime;

            // 添加一个0
            if (time < 10)
            {
                m_txtCountDown.text = "0" + ((int)time).ToString("0");
            }
            else 
            {
                m_txtCountDown.text = time.ToString("0");
            }

            yield return 0;
        }

        ExcuteUFOEnterCD = false;

        ShowOrHideUFOEnter(false);
    }
    #endregion


    public void ShowOrHideUFOEnter(bool value)
    {
        m_goPanel.SetActive(value);
    }

    public void OnClickedEnterUFO()
    {
        UFOUIForm.OpenThisUIForm();

        // Stopping the coroutine skips its own ending code, so the panel is hidden and the flag
        // cleared here instead.
        StopCoroutine("ExcuteUFOCountDown");

        ShowOrHideUFOEnter(false);
        ExcuteUFOEnterCD = false;
    }

}
