/*
 * Drives the on-screen side of a boss fight: two health bars that ease toward values pushed in
 * through SetBar1Data and SetBar2Data, an aiming needle (a swinging arrow for play type One, an
 * oscillating slider for play type Two) whose state is handed to PlayerController when a shot is
 * fired, and a 10-second pre-battle countdown that cancels the fight unless the challenge button
 * is pressed. For boss type Two it also runs a timed mode in which each score step raises a
 * progress bar, and the star rating, win or fail outcome come from that bar's fill. Coroutines are
 * started and stopped by their string names, so each Start-style method stops the named coroutine
 * before starting it again and only one copy runs. State shared across calls includes the static
 * Current and TimeOver, the last-shot timestamp m_time that gates both fire buttons, and the
 * remaining time Boss2TimeCountDown, which missile hits reduce while the countdown reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameFramework.Event;
using GameMain;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class BossBattleUIForm : BaseUIForm {
    #region Public Fields

    /// <summary>
    /// Time in seconds for one leg of the arrow swing or the slider sweep, not a rate; a value of
    /// 1.5 gives a full there-and-back cycle of about 3 seconds.
    /// </summary>
    public float m_arrowTipSpeed;
    public Transform m_tfArrowTipOrigin;
    public Transform m_tfArrowTipLeft;
    public Transform m_tfArrowTipRight;
    public GameObject m_goBossHPBarEffect;
    public RectTransform m_rtfStart;
    public RectTransform m_rtfEnd;
    public RectTransform m_rtfHand;
    public RectTransform m_rtfDirctionTip;

    public RectTransform m_rtfSpeedUp0;
    public RectTransform m_rtfSpeedUp1;
    public RectTransform m_rtfSpeedUp2;
    public Text m_txtCountDown;
    public GameObject m_goTimeCountDown;
    public GameObject m_goHP;
    public string CurrentSceneName;
    public RectTransform m_rtfTip;
    public Image bar1;
    public Image m_bar1_1;
    public Image bar2;
    public Slider m_bar2Effect;
    public GameObject m_goBar2Effect;
    public GameObject m_goBar2Effect2;
    public Text shellCountText;
    public CanvasGroup m_cgOnHit;
    public Transform m_tfBox;

    /// <summary>
    /// Set when the boss type Two timer runs out and cleared by Awake and Replay; while it is set,
    /// StartPlayScoreAnimation does nothing.
    /// </summary>
    public static bool TimeOver = false;

    /// <summary>
    /// Time.time of the last accepted shot; both fire paths need more than 2 seconds to have passed
    /// since it.
    /// </summary>
    public float m_time;
    public Button m_btnFire;
    public Action onBar1EndEvent;
    public Action onBar2EndEvent;
    public Action onNoShellCountEvent;
    public Transform m_tf;
    public Slider m_sliderArrowTip;
    public GameObject m_goPlayOne;
    public GameObject m_goPlayTwo;
    public Image m_imageTimeCountDown;
    public Text m_txtTimeCountDown;
    public Image m_imageBossTwoProgress;
    public Image m_imageScoreTip0;
    public Image m_imageScoreTip1;
    public Image m_imageProgressTip0_0;
    public Image m_imageProgressTip0_1;
    public Image m_imageProgressTip1_1;
    public GameObject m_goBossTwoProgress;
    /// <summary>
    /// Total length of the boss type Two countdown in seconds; Boss2TimeCountDown starts here and
    /// OnHitMissile clamps it back into the range from 0 to this value.
    /// </summary>
    public float m_timeCountDown;
    public RectTransform m_rtfHPLeft;
    public RectTransform m_rtfHPRight;
    public GameObject m_goTest;

    #endregion Public Fields

    #region Private Fields

    private bool m_isDown;
    private float m_currentProgress;
    /// <summary>
    /// Fill the boss type Two progress bar animates toward; each score animation adds 0.05, so
    /// roughly twenty scores take it from 0 to full.
    /// </summary>
    private float m_targetProgress;
    private float m_currentHP;
    public Transform m_tfHandle0;
    public Transform m_tfHandle1;
    public int m_fireCount = 0;
    [Header("开火次数")]
    public int FireCount;
    public float m_playerHP = 0f;
    public float m_hpFadeSpeed = 0.1f;
    /// <summary>
    /// Target for bar1; LateUpdate eases the visible fill toward it.
    /// </summary>
    public float m_currentPercent = 1f;
    /// <summary>
    /// Seconds left in the boss type Two countdown, lowered by frame time and by 10 on each missile
    /// hit.
    /// </summary>
    public float Boss2TimeCountDown;
    public Text m_txtTimeEffect;

    #endregion Private Fields

    #region Public Properties

    public static BossBattleUIForm Current { get; private set; }

    #endregion Public Properties

    #region Private Constructors

    private BossBattleUIForm() {
    }

    #endregion Private Constructors
    /// <summary>
    /// Setting m_time here also blocks firing for the first 2 seconds. Only the first instance to
    /// wake becomes Current; later ones leave it unchanged.
    /// </summary>
    private void Awake() {
        m_time = Time.time;
        TimeOver = false;
        CurrentUIType.UIForms_Type = UIFormType.Normal;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Pentrate;
        if (Current == null) {
            Current = this;
        }
        GameEntry.Event.Subscribe(UIFormEvent.EventId, OnUIFormChanged);
        if (m_goBossHPBarEffect != null) {
            m_goBossHPBarEffect.SetActive(false);
        }

        if (m_goBar2Effect != null) {
            m_goBar2Effect.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the wait: with true, OnClickedCancle runs after wait_time seconds unless called
    /// again first; with false, any pending wait is dropped.
    /// </summary>
    public void ExcuteWaitPlayerChoise (bool value, float wait_time) {
        StopCoroutine ("ExcuteWaitPlayer");
        if (value) {
            StartCoroutine ("ExcuteWaitPlayer", wait_time);
        }
    }

    IEnumerator ExcuteWaitPlayer (float wait_time) {
        yield return new WaitForSeconds (wait_time);
        OnClickedCancle ();
    }

    void Start () {

        BarInit ();
        StartCountDown (true, 10f);
    }

    public void StartCountDown (bool value, float time) {
        m_txtCountDown.gameObject.SetActive (value);
        StopCoroutine ("ExcuteCountDown");
        if (value) {
            StartCoroutine ("ExcuteCountDown", time);
        }
    }

    /// <summary>
    /// Shows whole seconds as "00:SS", padding single digits, so a start of 10 shows 00:10, 00:09
    /// and so on down to 00:01, then cancels the battle one second later. OnClickedChallenge stops
    /// this before it ends.
    /// </summary>
    public IEnumerator ExcuteCountDown (float time) {
        while (time > 0f) {
            string text = "";
            if (time >= 10f) {
                text = time.ToString ("0");
            } else {
                text = "0" + time.ToString ("0");
            }

            m_txtCountDown.text = "00:" + text;
            time--;

            yield return new WaitForSeconds (1f);

        }

        OnClickedCancle ();
    }

    private void OnDestroy () {
        GameEntry.Event.Unsubscribe (UIFormEvent.EventId, OnUIFormChanged);
    }

    public void Replay () {
        bar1.fillAmount = 1f;
        bar1.fillAmount = 1f;
        bar2.fillAmount = 1f;
        if (m_bar2Effect != null) {
            m_bar2Effect.value = 1f;
        }
        TimeOver = false;
    }

    /// <summary>
    /// Both bars use exponential easing: each frame covers a share of the gap equal to twice the
    /// frame time, so at 60 fps about 3% of the remaining difference closes per frame. Bar1 is not
    /// driven for boss type Two.
    /// </summary>
    void LateUpdate () {
        if (PlayerController.Instance.m_bossType != GameWinUIForm.BossType.Two) {
            bar1.fillAmount = Mathf.Lerp (bar1.fillAmount, m_currentPercent, Time.deltaTime * 2f);
        }
        if (PlayerController.Instance.m_bossType != GameWinUIForm.BossType.Two) {
            // Point along the HP bar at the current fill, used below as a screen position for a
            // ray from the main camera; m_goTest is moved to where that ray meets a collider
            // tagged Plane.
            Vector3 barPoint = Vector3.Lerp (m_rtfHPLeft.position, m_rtfHPRight.position, bar1.fillAmount);
            // Dividing by the screen size and then multiplying back gives the same point, so
            // screenPoint equals barPoint's x and y.
            float x_new = barPoint.x / Screen.width;
            float y_new = barPoint.y / Screen.height;
            Vector2 screenPoint = new Vector2 (Screen.width * x_new, Screen.height * y_new);
            RaycastHit hitInfo;
            if (Physics.Raycast (Camera.main.ScreenPointToRay (screenPoint), out hitInfo) && hitInfo.collider.CompareTag ("Plane")) {
                m_goTest.transform.position = hitInfo.point;
            }
        }

        // In play type Two, handle 0 is shown only while the slider sits strictly between 0.65 and
        // 0.75.
        if (m_tfHandle0 != null && PlayerController.CurrentPlayType == PlayType.Two) {
            if (m_sliderArrowTip.value > 0.65f && m_sliderArrowTip.value < 0.75f) {
                m_tfHandle0.gameObject.SetActive (true);
            } else {
                m_tfHandle0.gameObject.SetActive (false);
            }

        }
        // In play type One, handle 1 is shown only while the arrow is within 5 degrees of its
        // unrotated pose.
        if (m_tfHandle1 != null && PlayerController.CurrentPlayType == PlayType.One) {
            if (Quaternion.Angle (Quaternion.identity, m_tfArrowTipOrigin.localRotation) < 5f) {
                m_tfHandle1.gameObject.SetActive (true);
            } else {
                m_tfHandle1.gameObject.SetActive (false);
            }

        }
    }

    /// <summary>
    /// Only play type One starts its needle here; the play type Two slider begins moving when the
    /// fire button is pressed.
    /// </summary>
    public void SetPlayType (PlayType t) {
        switch (t) {
            case PlayType.One:
                m_goPlayOne.SetActive (true);
                StartMoveArrowTip (true);
                break;
            case PlayType.Two:
                m_goPlayTwo.SetActive (true);
                break;
        }
    }

    public void ShowOnHitTip () {
        StopCoroutine ("ShowDamageTip");
        StartCoroutine ("ShowDamageTip");
    }

    /// <summary>
    /// Fades in over 1 second, then fades out using 2 minus half the elapsed time, which reaches 1
    /// after 2 seconds and 0 after 4, so the fade-out phase lasts about 4 seconds.
    /// </summary>
    IEnumerator ShowDamageTip () {
        m_cgOnHit.gameObject.SetActive (true);
        float startTime = Time.time;
        m_cgOnHit.alpha = 0f;
        while (m_cgOnHit.alpha < 1f) {
            m_cgOnHit.alpha = (Time.time - startTime) / 1f;
            yield return 0;
        }
        startTime = Time.time;
        while (m_cgOnHit.alpha > 0f) {
            m_cgOnHit.alpha = 2f - (Time.time - startTime) / 2f;
            yield return 0;
        }
        m_cgOnHit.gameObject.SetActive (false);
    }

    void Update () {
        bar2.fillAmount = Mathf.Lerp (bar2.fillAmount, m_playerHP, Time.deltaTime * 2f);
        if (m_bar2Effect != null) {
            m_bar2Effect.value = bar2.fillAmount;
        }
    }

    /// <summary>
    /// Ignored once the boss has no HP left. A shot needs the cooldown flag, at least one bullet
    /// and more than 2 seconds since m_time; the arrow's rotation at that moment sets the shot's
    /// direction.
    /// </summary>
    public void OnClickedFireBulletButton () {
        if (BossBehaviour.Instance.m_currentHP <= 0f) {
            return;
        }
        if (PlayerController.Instance.m_bulletArrowTipCD && PlayerController.Instance.CurrentBulletCount > 0 && Time.time - m_time > 2f) {
            m_time = Time.time;
            FireCount++;
            PlayerController.Instance.FireBulletByArrowRotateTip (m_tfArrowTipOrigin.localRotation);
        }
    }

    IEnumerator DelayEnableFireBulletButton () {
        yield return new WaitForSeconds (2f);
    }

    /// <summary>
    /// A press only arms the shot: it resets the slider to 0 and sets it sweeping. For boss type
    /// Three the fire effect is switched off and on so it restarts from the beginning.
    /// </summary>
    public void OnDownFireButton () {

        if (PlayerController.Instance.m_bulletArrowTipCD) {
            m_isDown = true;
            m_sliderArrowTip.value = 0f;
            StartSliderMove (true);
            if (PlayerController.Instance.CurrentBossType == GameWinUIForm.BossType.Three) {
                PlayerController.Instance.m_goFireEffect.SetActive (false);
                PlayerController.Instance.m_goFireEffect.SetActive (true);
            }
        }

    }

    /// <summary>
    /// Release fires with the slider's current value, but only after a press set m_isDown and with
    /// the same bullet and 2-second checks as the arrow button. The slider is stopped and m_isDown
    /// cleared only when those checks pass.
    /// </summary>
    public void OnUpFireButton () {
        if (BossBehaviour.Instance.m_currentHP <= 0f) {
            return;
        }
        if (PlayerController.Instance.m_bulletArrowTipCD && m_isDown && PlayerController.Instance.CurrentBulletCount > 0 && Time.time - m_time > 2f) {
            m_time = Time.time;
            m_isDown = false;
            StartSliderMove (false);
            PlayerController.Instance.FireBulletByMoveSlider (m_sliderArrowTip.value);
            if (PlayerController.Instance.CurrentBossType == GameWinUIForm.BossType.Three) {
                PlayerController.Instance.m_goFireEffect.SetActive (false);
            }
        }
    }

    private void DelayResumeSliderValue () {
        m_sliderArrowTip.value = 0f;
    }

    public void StartMoveArrowTip (bool value) {
        StopCoroutine ("ExcuteArrowMove");
        if (value) {
            StartCoroutine ("ExcuteArrowMove");
        }
    }

    /// <summary>
    /// Swings the arrow from the left pose to the right and back forever. The last frame of a leg
    /// can push percent past 1, but Quaternion.Lerp clamps it, so the arrow lands exactly on the
    /// end pose.
    /// </summary>
    IEnumerator ExcuteArrowMove () {
        float percent = 0f;
        float startTime = Time.time;
        while (true) {
            percent = 0f;
            startTime = Time.time;
            while (percent < 1f) {
                percent = (Time.time - startTime) / m_arrowTipSpeed;
                m_tfArrowTipOrigin.localRotation = Quaternion.Lerp (m_tfArrowTipLeft.localRotation, m_tfArrowTipRight.localRotation, percent);
                yield return 0;
            }

            percent = 0f;
            startTime = Time.time;
            while (percent < 1f) {
                percent = (Time.time - startTime) / m_arrowTipSpeed;
                m_tfArrowTipOrigin.localRotation = Quaternion.Lerp (m_tfArrowTipRight.localRotation, m_tfArrowTipLeft.localRotation, percent);
                yield return 0;
            }
            yield return 0;
        }

    }

    public void StartSliderMove (bool value) {
        StopCoroutine ("ExcuteSliderMove");
        if (value) {
            StartCoroutine ("ExcuteSliderMove");
        }
    }

    /// <summary>
    /// Same back-and-forth timing as the arrow, applied to the slider value from 0 to 1 and back;
    /// Mathf.Lerp clamps the overshoot on a leg's last frame.
    /// </summary>
    IEnumerator ExcuteSliderMove () {
        float percent = 0f;
        float startTime = Time.time;
        while (true) {
            percent = 0f;
            startTime = Time.time;
            while (percent < 1f) {
                percent = (Time.time - startTime) / m_arrowTipSpeed;
                m_sliderArrowTip.value = Mathf.Lerp (0, 1f, percent);
                yield return 0;
            }

            percent = 0f;
            startTime = Time.time;
            while (percent < 1f) {
                percent = (Time.time - startTime) / m_arrowTipSpeed;
                m_sliderArrowTip.value = Mathf.Lerp (1f, 0, percent);
                yield return 0;
            }
            yield return 0;
        }
    }

    public void BarInit () {
        SetBar1Data (1f);
        SetBar2Data (1f);
    }

    /// <summary>
    /// The target is stored even when out of range, but the end event fires only on exactly 0, so a
    /// negative value never raises it.
    /// </summary>
    public void SetBar1Data (float percent) {
        m_currentPercent = percent;
        if (percent >= 0f && percent <= 1f) {
            m_currentHP = percent;
        }
        if (percent.Equals (0f) && onBar1EndEvent != null) {
            onBar1EndEvent ();
        }
    }

    public void ShowOrHidePlayerBarEffect (bool value) {
    }

    /// <summary>
    /// When HP drops below what the effect slider shows (say from 0.8 to 0.5), the secondary effect
    /// is turned off and on to replay it. At exactly 0 both bars snap to empty instead of easing,
    /// and then the end event fires.
    /// </summary>
    public void SetBar2Data (float percent) {
        if (percent >= 0f && percent <= 1f) {
            m_playerHP = percent;
            if (m_bar2Effect != null && m_goBar2Effect != null) {
                if (m_bar2Effect.value > percent) {
                    m_goBar2Effect2.SetActive (false);
                    m_goBar2Effect2.SetActive (true);
                }
            }
        }
        if (percent.Equals (0)) {
            bar2.fillAmount = 0;
            if (m_bar2Effect != null) {
                m_bar2Effect.value = 0;
            }
            if (onBar2EndEvent != null) {
                onBar2EndEvent ();
            }
        }
    }

    /// <summary>
    /// The end event fires when the text contains "00/", as with "00/10".
    /// </summary>
    public void SetShellCountData (string shellCountData) {
        PlayerController.Instance.m_txtShellCount.text = shellCountData;
        if (shellCountData.Contains ("00/")) {
            if (onNoShellCountEvent != null) {
                onNoShellCountEvent ();
            }
        }
    }

    public void ShowTip (GameObject go) {
        m_rtfTip.gameObject.SetActive (true);
        StopCoroutine ("ExcuteShowTip");
        StartCoroutine ("ExcuteShowTip", go);
    }

    public void HideTip () {
        m_rtfTip.gameObject.SetActive (false);
        StopCoroutine ("ExcuteShowTip");
    }

    /// <summary>
    /// Each frame the tip follows the target's screen position, spins at 180 degrees per second and
    /// pulses its scale between 1 and 1.5 at 1.5 per second, about a third of a second each way.
    /// When the target is destroyed the loop ends but the tip stays visible until HideTip.
    /// </summary>
    private IEnumerator ExcuteShowTip (GameObject go) {
        bool plus = true;
        while (go != null) {
            m_rtfTip.position = Camera.main.WorldToScreenPoint (go.transform.position);
            m_rtfTip.Rotate (0f, 0f, 180f * Time.deltaTime);
            if (plus) {
                if (m_rtfTip.localScale.x < 1.5f) {
                    m_rtfTip.localScale += Vector3.one * 1.5f * Time.deltaTime;
                } else {
                    plus = !plus;
                }
            } else {
                if (m_rtfTip.localScale.x > 1f) {
                    m_rtfTip.localScale -= Vector3.one * 1.5f * Time.deltaTime;
                } else {
                    plus = !plus;
                }
            }
            yield return 0;
        }
    }

    public void ShowMissileTip (GameObject go) {
        // The target is not stopped first, so several missile tips can run at once, each with its
        // own copy. HideMissileTip stops them all and destroys the copies they leave.
        StartCoroutine ("ExcuteShowMissileTip", go);
    }

    private List<GameObject> m_missileTips = new List<GameObject> ();

    /// <summary>
    /// Stopping by name halts every running missile tip coroutine at once, so their copies are
    /// destroyed here rather than by the coroutines themselves.
    /// </summary>
    public void HideMissileTip () {
        StopCoroutine ("ExcuteShowMissileTip");
        foreach (GameObject tip in m_missileTips) {
            GameObject.Destroy (tip);
        }
        m_missileTips.Clear ();
    }

    /// <summary>
    /// Unlike ExcuteShowTip this uses the target's position with no camera projection. The copy
    /// shares m_rtfTip's parent and is tracked in m_missileTips so HideMissileTip can clean it up;
    /// when the target goes, the copy is destroyed and removed.
    /// </summary>
    private IEnumerator ExcuteShowMissileTip (GameObject go) {
        bool plus = true;
        GameObject goTemp = GameObject.Instantiate (m_rtfTip.gameObject);
        m_missileTips.Add (goTemp);
        goTemp.transform.SetParent (m_rtfTip.parent);
        goTemp.transform.localScale = Vector3.one;
        goTemp.SetActive (true);
        while (go != null) {
            goTemp.transform.position = go.transform.position;
            goTemp.transform.Rotate (0f, 0f, 180f * Time.deltaTime);
            if (plus) {
                if (goTemp.transform.localScale.x < 1.5f) {
                    goTemp.transform.localScale += Vector3.one * 1.5f * Time.deltaTime;
                } else {
                    plus = !plus;
                }
            } else {
                if (goTemp.transform.localScale.x > 1f) {
                    goTemp.transform.localScale -= Vector3.one * 1.5f * Time.deltaTime;
                } else {
                    plus = !plus;
                }
            }
            yield return 0;
        }
        if (goTemp != null) {
            GameObject.Destroy (goTemp);
        }
        m_missileTips.Remove (goTemp);
    }

    /// <summary>
    /// Five one-second passes move the hand from start to end; on odd passes the direction tip
    /// grows from 1 to 1.2, on even passes it shrinks back.
    /// </summary>
    IEnumerator PlayTip () {
        m_rtfHand.gameObject.SetActive (true);
        m_rtfDirctionTip.gameObject.SetActive (true);
        for (int i = 0; i < 5; i++) {
            float percent = 0f;
            float startTime = Time.time;
            while (percent <= 1f) {
                percent = (Time.time - startTime) / 1f;
                m_rtfHand.position = Vector3.Lerp (m_rtfStart.position, m_rtfEnd.position, percent);
                if ((i & 1) == 1) {
                    m_rtfDirctionTip.localScale = Vector3.Lerp (Vector3.one, Vector3.one * 1.2f, percent);
                } else {
                    m_rtfDirctionTip.localScale = Vector3.Lerp (Vector3.one * 1.2f, Vector3.one, percent);
                }

                yield return 0;
            }
            yield return 0;
        }
        m_rtfHand.gameObject.SetActive (false);
        m_rtfDirctionTip.gameObject.SetActive (false);
    }

    public void OnClickedSpeedUpButton () {
        if (PlayerController.Instance != null) {
            PlayerController.Instance.OnClickedButton();
        } 
    }

    /// <summary>
    /// Runs until stopped: each one-second pass scales both icons between 1 and 1.3, shrinking on
    /// even counts (starting with the first) and growing on odd ones, while icon 2 spins at 180
    /// degrees per second.
    /// </summary>
    IEnumerator PlayButtonAnimation () {
        m_rtfSpeedUp0.parent.gameObject.SetActive (true);
        int count = 0;
        while (true) {
            float percent = 0f;
            float startTime = Time.time;
            while (percent <= 1f) {
                percent = (Time.time - startTime) / 1f;
                if ((count & 1) == 1) {
                    m_rtfSpeedUp2.localScale = m_rtfSpeedUp1.localScale = Vector3.Lerp (Vector3.one, Vector3.one * 1.3f, percent);
                } else {
                    m_rtfSpeedUp2.localScale = m_rtfSpeedUp1.localScale = Vector3.Lerp (Vector3.one * 1.3f, Vector3.one, percent);
                }
                m_rtfSpeedUp2.Rotate(0f, 0f, 180f * Time.deltaTime);
                yield return 0;
            }
            count++;
            yield return 0;
        }
    }

    /// <summary>
    /// Passing false stops the pre-battle countdown and hides its text.
    /// </summary>
    public void OnClickedChallenge () {
        m_tf.gameObject.SetActive(false);
        GameEntry.Event.Fire (this, new BossBattleStatusEvent (BossBattleStatus.Start, this));
        StartCountDown (false, 10f);
    }

    /// <summary>
    /// Called by the button, by the end of the pre-battle countdown and by the player-wait timer.
    /// </summary>
    public void OnClickedCancle () {
        m_tf.gameObject.SetActive (false);
        PlayerController.Instance.m_txtShellCount.transform.parent.gameObject.SetActive (false);
        MainUIForm.Current.UnLoadBossScene ();
        StartCountDown (false, 10f);
    }

    /// <summary>
    /// Only acts for boss type Two. Calling it with false hides the timer and stops the countdown.
    /// </summary>
    public void StartTimeCountDown (bool value = true) {
        if (PlayerController.Instance.m_bossType == GameWinUIForm.BossType.Two) {
            m_imageTimeCountDown.gameObject.SetActive (false);

            StopCoroutine ("ExcuteTimeCountDown");

            if (value) {
                m_imageTimeCountDown.gameObject.SetActive (true);
                StartCoroutine ("ExcuteTimeCountDown");
                Debug.LogError ("开始倒计时");
            }
        }
    }

    /// <summary>
    /// Runs until the remaining time has dropped below zero. The display rounds to whole seconds:
    /// above 60 it shows minutes and seconds, so 75 shows 01:15, while 8 shows 00:08.
    /// </summary>
    IEnumerator ExcuteTimeCountDown () {
        Boss2TimeCountDown = m_timeCountDown;
        float startTime = Time.time;
        float timePercent = 0f;
        string text = "";
        float temp = 0f;

        while (timePercent <= 1f) {
            timePercent = (this.m_timeCountDown - Boss2TimeCountDown) / (this.m_timeCountDown);
            text = Boss2TimeCountDown.ToString ("0");
            temp = float.Parse (text);

            if (temp > 60f) {
                int minutes = (int) (temp / 60f);
                text = "0" + minutes.ToString ();

                float seconds = temp - (minutes * 60);

                if (seconds < 10f) {
                    text = text + ":" + "0" + seconds.ToString ("0");
                } else {
                    text = text + ":" + seconds.ToString ("0");

                }
            } else {
                if (temp >= 10f) {
                    text = "00" + ":" + temp.ToString ();
                } else {
                    text = "00" + ":" + "0" + temp.ToString ();

                }
            }

            m_txtTimeCountDown.text = text;

            Boss2TimeCountDown -= Time.deltaTime;

            yield return 0;
        }

        // After time runs out the stars are set from the progress fill: 0.8 or more gives 2 stars
        // and a win, a full bar gives 3, and anything below 0.8 is a fail even though Star was
        // first set to 1.
        TimeOver = true;

        BossBattleStar.Star = 1;
        if (m_imageBossTwoProgress.fillAmount >= 0.8f) {
            BossBattleStar.Star = 2;
            if (m_imageBossTwoProgress.fillAmount >= 1f) {
                BossBattleStar.Star = 3;
                MainUIForm.Current.OnWin(GameWinUIForm.BossType.Two, 1);
            } else {
                MainUIForm.Current.OnWin (GameWinUIForm.BossType.Two, 1);
            }
        } else {
            MainUIForm.Current.OnFail (GameWinUIForm.BossType.Two);
        }

        GameEntry.Event.Fire (this, new BossBattleStatusEvent (BossBattleStatus.End, this));
        yield return new WaitForSeconds (1f);
        // Uses the static Current rather than this instance.
        Current.m_goBossTwoProgress.SetActive (false);
        Debug.LogError ("游戏时间到了");
    }

    public void AddScore () {
        StopCoroutine ("ExcuteAddScoreProgressAnimation");
        StartCoroutine ("ExcuteAddScoreProgressAnimation");
    }

    /// <summary>
    /// Each call adds 0.05 to the target when its coroutine starts, so a call that interrupts a
    /// running animation still counts its own step.
    /// </summary>
    public void StartPlayScoreAnimation () {
        if (TimeOver) {
            return;
        }
        StopCoroutine ("ExcuteAddScoreAnimation");
        StartCoroutine ("ExcuteAddScoreAnimation");
    }

    /// <summary>
    /// Icon 0 shrinks to 0.4 in 0.15 s, grows to 1.5 in 0.2 s and settles at 1 in 0.15 s while icon
    /// 1 spins at 720 degrees per second; after these 0.5 seconds the spin is reset and the bar
    /// animation starts.
    /// </summary>
    IEnumerator ExcuteAddScoreAnimation () {
        m_targetProgress += 0.05f;
        float percent = 0f;
        float startTime = Time.time;
        while (percent < 1f) {
            percent = (Time.time - startTime) / 0.15f;
            m_imageScoreTip0.transform.localScale = Vector3.Lerp (Vector3.one, Vector3.one * 0.4f, percent);
            m_imageScoreTip1.transform.Rotate (0f, 0f, -720f * Time.deltaTime);
            yield return 0;
        }

        percent = 0f;
        startTime = Time.time;
        while (percent < 1f) {
            percent = (Time.time - startTime) / 0.2f;
            m_imageScoreTip0.transform.localScale = Vector3.Lerp (Vector3.one * 0.4f, Vector3.one * 1.5f, percent);
            m_imageScoreTip1.transform.Rotate (0f, 0f, -720f * Time.deltaTime);

            yield return 0;
        }

        percent = 0f;
        startTime = Time.time;
        while (percent < 1f) {
            percent = (Time.time - startTime) / 0.15f;
            m_imageScoreTip0.transform.localScale = Vector3.Lerp (Vector3.one * 1.5f, Vector3.one * 1.0f, percent);
            m_imageScoreTip1.transform.Rotate (0f, 0f, -720f * Time.deltaTime);
            yield return 0;
        }
        m_imageScoreTip1.transform.localRotation = Quaternion.identity;
        AddScore ();

    }

    /// <summary>
    /// Eases the bar from its present fill to m_targetProgress over 0.5 seconds, then checks
    /// thresholds: 0.6 shows the first tip with 1 star, 0.8 the second with 2 stars, and a full bar
    /// gives 3 stars.
    /// </summary>
    IEnumerator ExcuteAddScoreProgressAnimation () {
        float percent = 0f;
        float startTime = Time.time;
        m_currentProgress = m_imageBossTwoProgress.fillAmount;
        while (percent <= 1f) {
            percent = (Time.time - startTime) / 0.5f;
            m_imageBossTwoProgress.fillAmount = Mathf.Lerp (m_currentProgress, m_targetProgress, percent);
            yield return 0;
        }

        if (m_imageBossTwoProgress.fillAmount >= 0.6f) {
            m_imageProgressTip0_0.gameObject.SetActive (true);
            BossBattleStar.Star = 1;
        }

        if (m_imageBossTwoProgress.fillAmount >= 0.8f) {
            m_imageProgressTip0_1.gameObject.SetActive (true);
            BossBattleStar.Star = 2;
        }

        // A full bar ends the fight early: it fires the End event, stops the countdown, runs the
        // boss's death after 0.2 s, hides the progress bar 2.5 s later and reports a win.
        if (m_imageBossTwoProgress.fillAmount >= 1f) {
            BossBattleStar.Star = 3;
            m_imageProgressTip1_1.gameObject.SetActive (true);
            GameEntry.Event.Fire (this, new BossBattleStatusEvent (BossBattleStatus.End, this));
            Current.StartTimeCountDown (false);
            yield return new WaitForSeconds (0.2f);
            Boss_0Controller.Instance.ExcuteDie ();
            yield return new WaitForSeconds (2.5f);
            Current.m_goBossTwoProgress.SetActive (false);

            if (PlayerController.Instance.m_bossType == GameWinUIForm.BossType.Two) {
                MainUIForm.Current.OnWin(GameWinUIForm.BossType.Two, 1);
            } else {
                MainUIForm.Current.OnWin (GameWinUIForm.BossType.Two, 1);
            }

        }
    }

    IEnumerator PlayAnimation () {
        while (true) {
            yield return 0;
        }
    }

    /// <summary>
    /// Hides this form's first child while the event reports a form open and shows it again when a
    /// form closes.
    /// </summary>
    public void OnUIFormChanged (object sender, GameEventArgs e) {
        UIFormEvent evt = (UIFormEvent) e;
        if (evt != null) {
            transform.GetChild (0).gameObject.SetActive (!evt.IsOpen);
        }
    }

    /// <summary>
    /// Subtracts 10 seconds from the remaining time, clamped at 0, so with 4 seconds left the
    /// countdown ends on its next frames. The hit overlay and timer pulse restart, while each hit
    /// gets its own floating time effect.
    /// </summary>
    public void OnHitMissile () {
        Boss2TimeCountDown -= 10f;
        Boss2TimeCountDown = Mathf.Clamp (Boss2TimeCountDown, 0f, m_timeCountDown);
        StopCoroutine ("ExcuteOnHitTip");
        StartCoroutine ("ExcuteOnHitTip");
        StopCoroutine ("ScaleTime");
        StartCoroutine ("ScaleTime");
        StartCoroutine ("ShowTimeEffect");
    }

    /// <summary>
    /// Fades the hit overlay in over 1 second and out over 1 second, then hides it.
    /// </summary>
    IEnumerator ExcuteOnHitTip () {
        m_cgOnHit.gameObject.SetActive (true);
        float startTime = Time.time;
        float percent = 0f;
        while (percent <= 1f) {
            percent = (Time.time - startTime) / 1f;
            m_cgOnHit.alpha = percent;
            yield return 0;
        }

        startTime = Time.time;
        percent = 0f;
        while (percent <= 1f) {
            percent = (Time.time - startTime) / 1f;
            m_cgOnHit.alpha = 1f - percent;
            yield return 0;
        }
        m_cgOnHit.gameObject.SetActive (false);
    }

    /// <summary>
    /// Grows the timer text to 1.5 and turns it from green to red in 0.15 s, holds for 0.2 s, then
    /// returns to normal size and green in 0.1 s.
    /// </summary>
    IEnumerator ScaleTime () {
        float startTime = Time.time;
        float percent = 0f;
        Color gc = Color.green;
        Color rc = Color.red;
        while (percent <= 1f) {
            percent = (Time.time - startTime) / 0.15f;
            m_txtTimeCountDown.transform.localScale = Vector3.Lerp (Vector3.one, Vector3.one * 1.5f, percent);
            m_txtTimeCountDown.color = Color.Lerp (gc, rc, percent);
            yield return 0;
        }

        yield return new WaitForSeconds(0.2f);

        startTime = Time.time;
        percent = 0f;
        while (percent <= 1f) {
            percent = (Time.time - startTime) / 0.1f;
            m_txtTimeCountDown.transform.localScale = Vector3.Lerp (Vector3.one * 1.5f, Vector3.one, percent);
            m_txtTimeCountDown.color = Color.Lerp (rc, gc, percent);
            yield return 0;
        }
    }

    /// <summary>
    /// Spawns a copy of the time effect under the same parent, slides it from 100 units below to
    /// 100 above its origin over 0.8 seconds, then destroys it.
    /// </summary>
    IEnumerator ShowTimeEffect () {
        float startTime = Time.time;
        float percent = 0f;

        Transform tf = GameObject.Instantiate (m_txtTimeEffect.gameObject).transform;

        tf.SetParent (m_txtTimeEffect.transform.parent);
        tf.localPosition = Vector3.zero;
        tf.localScale = Vector3.one;
        tf.gameObject.SetActive (true);

        while (percent <= 1f) {
            percent = (Time.time - startTime) / 0.8f;
            tf.localPosition = Vector3.Lerp (Vector3.up * -100f, Vector3.up * 100f, percent);
            yield return 0;
        }

        GameObject.Destroy (tf.gameObject);

    }
}
