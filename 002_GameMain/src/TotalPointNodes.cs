/*
 * Scene-wide holder of the path graph: CarController reads PointList, TowerList and this object's
 * position as the planet centre through Instance. The first instance to wake registers itself and
 * subscribes to MarsEffectEvent; later ones do neither, and only the registered one unsubscribes
 * on destroy. Start waits for base data, applies the base level, then moves this object under a
 * new AdaptationParent raised 1.7 units.
 */
using GameFramework;
using GameFramework.Event;
using GameMain;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TotalPointNodes : MonoBehaviour
{
    public static TotalPointNodes Instance
    {
        get;
        private set;
    }

    public List<PointNode> PointList = new List<PointNode>();
    public List<PointNode> TowerList = new List<PointNode>();
    public List<GameObject> HoneList = new List<GameObject>();

    public GameObject[] m_goMars;
    public GameObject[] m_gohalos;
    public GameObject m_goAdaptationParent;

    public GameObject m_goSuperMineDiamond;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
            return;

        GameEntry.Event.Subscribe(MarsEffectEvent.EventId, OnMarsEffectChanged);
    }


    private void OnDestroy()
    {
        if(Instance == this)
            GameEntry.Event.Unsubscribe(MarsEffectEvent.EventId, OnMarsEffectChanged);
    }

    public void ShowOrHideHalo(bool value)
    {
        for (int i = 0; i < m_gohalos.Length; i++)
        {
            m_gohalos[i].SetActive(value);
        }
    }
    private IEnumerator Start()
    {
        // Polls each frame until BaseSystem and its data exist, since the level read below needs
        // both.
        while (Singleton<BaseSystem>.Instance == null || Singleton<BaseSystem>.Instance.baseSysData == null)
        {
            yield return null;
        }

        SetMarsLevel((int)(Singleton<BaseSystem>.Instance.baseSysData.BaseLevel));

        m_goAdaptationParent = new GameObject("AdaptationParent");
        m_goAdaptationParent.transform.SetParent(transform.parent);
        m_goAdaptationParent.transform.localPosition = new Vector3(0, 1.7f, 0);
        m_goAdaptationParent.transform.localRotation = Quaternion.identity;
        m_goAdaptationParent.transform.localScale = Vector3.one;
        // After reparenting, a zero local position puts this object at the new parent's raised
        // point.
        transform.SetParent(m_goAdaptationParent.transform);
        transform.localPosition = Vector3.zero;


    }

    public void SetMarsLevel(int level)
    {
       
    }

    public void OnMarsEffectChanged(object sender, GameFramework.Event.GameEventArgs e)
    {
        MarsEffectEvent ne = (MarsEffectEvent)e;
    }

    private IEnumerator ExcuteMarsScaleAnimation(Vector3 targetValue)
    {
        // Scales to targetValue over 2 seconds, reaching halfway after 1 second. Lerp clamps, so
        // the frame where percent passes 1 sets exactly targetValue before the loop exits.
        Vector3 startValue = transform.localScale;
        float startTime = Time.time;
        float percent = 0;
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 2;
            transform.localScale = Vector3.Lerp(startValue, targetValue, percent);
            yield return null;
        }
    }
}
