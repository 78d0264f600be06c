/*
 * Lazily created singleton that hands out reward effects for coins, diamonds and fragments, each
 * kept in its own pool list. A request takes the last pooled object, reactivates it and removes it
 * from the list. If the list is empty, it instantiates a new object from the prefab stored under
 * its name in GameEntry.OtherData instead. It then starts the effect's animation; the effect
 * objects add themselves back to the matching list when they finish, and that is what refills the
 * pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SUIFW;
public class GetAnimationManager
{
    private static GetAnimationManager _inst;
    public static GetAnimationManager instance
    {
        get
        {
            if (null == _inst)
            {
                _inst = new GetAnimationManager();
            }
            return _inst;
        }
    }

    /// <summary>
    /// These lists hold idle effects waiting for reuse; they are public so the effect classes can
    /// return themselves when done.
    /// </summary>
    public List<GetCoin> getCoinList = new List<GetCoin>();
    public List<GetDiamonds> getDiamondList = new List<GetDiamonds>();
    public List<GetFragment> GetFragmentList = new List<GetFragment>();
    public void GetCoinAnimation(BaseUIForm parent = null, Action endEvent = null)
    {
        GetCoin getCoin = null;
        if (getCoinList.Count == 0)
        {
            getCoin = GameObject.Instantiate(GameMain.GameEntry.OtherData["GetCoin"] as GameObject).GetComponent<GetCoin>();
        }
        else
        {
            // Taking from the end keeps the removal cheap and reuses the most recently returned
            // effect.
            getCoin = getCoinList[getCoinList.Count - 1];
            getCoin.gameObject.SetActive(true);
            getCoinList.Remove(getCoin);
        }
        if (getCoin != null)
        {
            getCoin.GetCoinAnimation(MainUIForm.Current, endEvent);
        }
    }

    public void GetDiamondAnimation(BaseUIForm parent = null, Action endEvent = null)
    {
        GetDiamonds getDiamond = null;
        if (getDiamondList.Count == 0)
        {
            // If the diamond prefab is not loaded, nothing is built, and neither the sound nor the
            // animation plays.
            if (GameMain.GameEntry.OtherData["GetDiamonds"] != null)
            {
                getDiamond = GameObject.Instantiate(GameMain.GameEntry.OtherData["GetDiamonds"] as GameObject).GetComponent<GetDiamonds>();
                // The gem sound (UI sound 10007) is sent when a new gem effect is built, and below
                // when a pooled one is reused.
                EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10007 });
            }
               
        }
        else
        {
            getDiamond = getDiamondList[getDiamondList.Count - 1];
            getDiamond.gameObject.SetActive(true);
            getDiamondList.Remove(getDiamond);
            EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10007 });
        }
        if (getDiamond != null)
        {
            getDiamond.GetDiamondsAnimation(MainUIForm.Current, endEvent);
        }
    }

    public void GetFragmentAnimation(Transform startTF,Transform endTF, Action endEvent = null)
    {
        GetFragment getFragment = null;
        // Other windows are closed before the fragment flight starts, whether or not an effect
        // object is found.
        UIManager.GetInstance().CloseOtherWindow();
        if (GetFragmentList.Count == 0)
        {
            if (GameMain.GameEntry.OtherData["GetFragment"] != null)
            {
                getFragment = GameObject.Instantiate(GameMain.GameEntry.OtherData["GetFragment"] as GameObject).GetComponent<GetFragment>();
            }
        }
        else
        {
            if (GetFragmentList != null && GetFragmentList.Count > 0)
            {
                getFragment = GetFragmentList[GetFragmentList.Count - 1];
                getFragment?.gameObject?.SetActive(true);
                GetFragmentList.Remove(getFragment);
            }
        }
        if (getFragment != null)
        {
            getFragment.GetFragmentAnimation(startTF,endTF,endEvent);
        }
    }
}
