/*
 * A countdown component driven by TimerCtrl's once-a-second broadcast. Each tick it recomputes the
 * remaining seconds from startTime and validity against the clock and updates the optional text,
 * fill image and bar scale. At zero it clears boost purchase times, its saved entry and its own
 * GameObject before raising TimerEndEvent. OnDestroy unsubscribes so the static broadcast stops
 * calling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public long startTime = 0;

    public long _time = 0;
    public long interval = 0;
    public Text text;
    public Image image;
    public Transform length;
    public long validity = 0;
    public long validityTotal;
    public string _text = "";
    public string _name = "";
    GameObject income;
    GameObject speed;
    Image incomeBar;
    Image speedBar;

    public System.Action<Timer> TimerEndEvent;
    // Start is called before the first frame update
    void Start()
    {
        TimerCtrl.onCountDowm += CountDowm;
        // validityTotal keeps the length set before Start; validity can later grow through
        // TimerCtrl.AddTimer while the bar scale still divides by this value.
        validityTotal = validity;
    }
    void CountDowm()
    {
        // Remaining time comes from the clock, not from counting ticks, so late ticks cause no
        // drift. Example: startTime 1000, now 1030, validity 120 gives interval 30 and _time 90;
        // Max keeps _time at 0 or above.
        interval = TimeUtils.GetCurrentSecond() - startTime;
        _time = System.Math.Max(validity - interval, 0);

        // Example: 3725 seconds shows as 01:02:05.
        _text = string.Format(
            string.Format("{0:D2}", _time / 60 / 60 % 60) + ":" + 
            string.Format("{0:D2}", _time / 60 % 60) + ":" +
            string.Format("{0:D2}", _time % 60)
            );

        if (image != null)
            image.fillAmount = (float)_time / validity;
        if (length != null)
            length.localScale = new Vector3(1 - (float)(_time <= 0 ? 0 : _time) / validityTotal, 1, 1);
        if (_time >= 0)
        {
            if (income != null)
            {
                income.SetActive(true);
                incomeBar.fillAmount = (float)_time / validity;
            }
            if (speed != null)
            {
                speed.SetActive(true);
                speedBar.fillAmount = (float)_time / validity;
            }
            if (text != null)
            {
                text.text = _text;
            }
            // At zero (a late tick that passes it counts as zero) it resets the bought boost time,
            // clears the saved entry, removes itself, and then raises TimerEndEvent.
            if (_time == 0)
            {
                if (income != null)
                    ArchiveManager.BuyIncomeTime = 0;
                if (speed != null)
                    ArchiveManager.BuySpeedTime = 0;
                BaseUp();
                TimerCtrl.Instance.RemoveTimer(gameObject.GetComponent<Timer>());
                PlayerPrefs.SetString(_name, "");
                if (_name == "diamondsFree" || _name=="timeFree")
                {
                    MainUIForm.Current.vipWarning.SetActive(true);
                }
                // DestroyImmediate runs OnDestroy at once, unhooking this method, but the rest of
                // this call still runs.
                DestroyImmediate(this.gameObject);
                if (GameObject.Find("VIPUIForm(Clone)") != null)
                {
                    VIPUIForm.Current.SetDown();
                }
                // Handlers receive a Timer that is already destroyed; its plain fields such as
                // _name are still readable.
                TimerEndEvent?.Invoke(this);
            }
            
        }
        else
        {
            if (text != null)
            {
                text.text = "00:00:00";
                BaseUp();
            }
            if (income != null)
                ArchiveManager.BuyIncomeTime =0;
            if (speed != null)
                ArchiveManager.BuySpeedTime = 0;
            TimerCtrl.Instance.RemoveTimer(gameObject.GetComponent<Timer>());
            DestroyImmediate(gameObject);
            if (GameObject.Find("VIPUIForm(Clone)") != null)
            {
                VIPUIForm.Current.SetDown();
            }
        }
    }

    private void OnDestroy()
    {
        TimerCtrl.onCountDowm -= CountDowm;
    }
    void BaseUp()
    {
        // Only a timer whose GameObject is named base_up_time notifies BaseViewUIForm.
        if (gameObject.name == "base_up_time")
        {
            BaseViewUIForm.Current.CountDowmTime();
        }
    }
}
