/*
 * Fills the base-info panel for one base level: the base level, battle limit, highest car level,
 * super mine profit and which bosses appear. Enabling the panel shows the current base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrentBasePropertity : MonoBehaviour
{
    public Text baseLv;
    public GameObject []bossGos;
    public Text maxCarLv;
    public Text count;
    public Text result;

    public static CurrentBasePropertity Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        // currentBaseLv is one-based, so it is reduced to the zero-based config index.
        UpdateUIForm(Singleton<BaseSystem>.Instance.currentBaseLv - 1);
    }

    public void UpdateUIForm(int index)
    {
        baseLv.text = Singleton<BaseSystem>.Instance.BaseDataConfigInfo[index].BaseLevel.ToString();
        // The level cap range is keyed one higher than the config index.
        List<int> list = Singleton<BaseSystem>.Instance.LevelCapRange[index + 1];
        string rg = list[0] + "-" + list[1];
        count.text = Singleton<BaseSystem>.Instance.BaseDataConfigInfo[index].BattleNumLimit.ToString();
        maxCarLv.text = ArchiveManager.CarCurrentMaxLv.ToString();
        // The profit is stored as a fraction, e.g. 0.25 is shown as 25%.
        result.text = (Singleton<BaseSystem>.Instance.BaseDataConfigInfo[index].SuperMineProfits * 100).ToString("0") + "%";
        string[] strs = Singleton<BaseSystem>.Instance.BaseDataConfigInfo[index].EnemyBoss.Split('_');
        bossGos[0].SetActive(true);
        for (int i = 1; i < bossGos.Length; i++)
        {
            bossGos[i].SetActive(false);
        }
        // EnemyBoss lists one-based boss ids joined by underscores, e.g. "2_3" shows bossGos[1]
        // and bossGos[2]; bossGos[0] stays shown whatever the list holds.
        for (int i = 0; i < strs.Length; i++)
        {
            int id = int.Parse( strs[i]);
            bossGos[id-1].SetActive(true);
        }
       
    }

   
    
}
