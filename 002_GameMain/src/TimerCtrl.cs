/*
 * Owns the one-second ticker that drives every Timer, and creates, extends and saves timers.
 * Timers are keyed by GameObject name: CreateTimer reuses an object already bearing that name, and
 * each Timer subscribes itself to the static onCountDowm delegate that the single coroutine
 * raises. Listed timers are serialized with Json.NET into ArchiveManager.TimerList as name, start
 * second and length.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerCtrl : MonoBehaviour
{
    public static int SPEED_TIME = 120;
    public static int INCOME_TIME = 120;
    public static int BASE_TIME = 60;

    private static TimerCtrl _instance;
    /// <summary>
    /// Same lazy lookup on the GameControl object as TaskManager, adding the component when
    /// missing.
    /// </summary>
    public static TimerCtrl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("GameControl").GetComponent<TimerCtrl>();

                if (_instance == null)
                {
                    _instance = GameObject.Find("GameControl").AddComponent<TimerCtrl>();
                }
            }
            return _instance;
        }
    }
    public delegate void OnCountDowm();
    public static OnCountDowm onCountDowm;
    
    /// <summary>
    /// Holds the running ticker so a second coroutine is never started.
    /// </summary>
    private Coroutine _coroutine;

    public List<Timer> timerList = new List<Timer>();
    private List<Text> textList = new List<Text>();
    
    /// <summary>
    /// One cached yield instruction reused on every tick.
    /// </summary>
    WaitForSeconds _second = new WaitForSeconds(1);


    private TimerCtrl()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs until this component's object is disabled or destroyed; Timers measure time from the
    /// clock, so this only sets how often they refresh.
    /// </summary>
    public IEnumerator CountDowm()
    {
        while (true)
        {
            yield return _second;
            // onCountDowm fires once a second, listed timers or not.
            onCountDowm?.Invoke();
        }
    }

    /// <summary>
    /// With no object of that name a new Timer is built; otherwise the existing one gets the new
    /// text, image, bar and validity while its startTime and TimerEndEvent stay as they were.
    /// Either way the ticker is started if it is not running.
    /// </summary>
    public void CreateTimer(string name, long validity, Text text = null, Image image = null, bool flag = true, Transform tra = null, System.Action<Timer> endEvent = null)
    {
        GameObject timerObj = GameObject.Find(name);
        Timer timer = new Timer();
        //验证时间戳是否在，如果在不加入timerlist
        if (timerObj == null)
        {
            timerObj = new GameObject();
            timerObj.name = name;
            timer = timerObj.AddComponent<Timer>();
            timer._name = name;
            timer.text = text;
            timer.image = image;
            timer.validity = validity;
            timer.length = tra;
            timer.TimerEndEvent = endEvent;
            // Timers are started now and listed unless flag is false; listed ones are saved.
            if (flag)
            {
                timer.startTime = TimeUtils.GetCurrentSecond();
                timerList.Add(timer);
            }
        }
        else
        {
            timer = timerObj.GetComponent<Timer>();
            timer.text = text;
            timer.image = image;
            timer.validity = validity;
            timer.length = tra;
        }

        if (_coroutine == null)
        {
            _coroutine = StartCoroutine(CountDowm());
        }
    }
    /// <summary>
    /// Builds a timer with a given start second; it is not added to timerList, so SaveTimer leaves
    /// it out, and an existing object of that name is left untouched.
    /// </summary>
    public void CreateTimer(string name, long validity, long startTime)
    {
        GameObject timerObj = GameObject.Find(name);
        Timer timer = new Timer();
        if (timerObj == null)
        {
            timerObj = new GameObject();
            timerObj.name = name;
            timer = timerObj.AddComponent<Timer>();
            timer._name = name;
            timer.validity = validity;
            timer.startTime = startTime;
        }

        if (_coroutine == null)
        {
            _coroutine = StartCoroutine(CountDowm());
        }
    }
    public void AddTimer( string name,long addTime)
    {
        if (GameObject.Find(name) == null)
            return;
        // Remaining time grows by addTime because Timer subtracts elapsed time from validity: 30
        // seconds left plus 60 gives 90.
        GameObject.Find(name).GetComponent<Timer>().validity += addTime;
    }
    public void RemoveTimer(Timer timer)
    {
        // List.Remove ignores a timer that is not in the list.
        timerList.Remove(timer);
    }

    public void SaveTimer()
    {
        ArchiveManager.TimerList = JsonConvert.SerializeObject(SaveTimerList());
    }

    /// <summary>
    /// Saving startTime and validity rather than the seconds left lets a timer rebuilt with the
    /// three-argument CreateTimer recompute what remains from the clock. The local name shadows the
    /// field, hence this.timerList.
    /// </summary>
    TimerList SaveTimerList()
    {
        TimerList timerList = new TimerList();
        timerList.timers = new List<Timers>();
        for (int i = 0; i < this.timerList.Count; i++)
        {
            Timers timers = new Timers()
            {
                _name = this.timerList[i]._name,
                startTime = this.timerList[i].startTime,
                validity = this.timerList[i].validity
            };
            timerList.timers.Add(timers);
        }
        return timerList;
    }
}
