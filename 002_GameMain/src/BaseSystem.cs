/*
 * Base-upgrade system. It loads one config row per base level from a JSON text asset, keeps the
 * current level's row in baseSysData, and stores that row as JSON in
 * ArchiveManager.BaseSysArchive. Init runs the steps in order: it loads the config, picks the row
 * for the saved level and derives fields from it, registers EventMgr handlers, and loads tip
 * settings. An UpgradeBaseSys event checks the technology requirement and the cost, then either
 * upgrades at once or starts a countdown saved in PlayerPrefs; SucceedUpgrade moves to the next
 * row. The same component runs the speed and income boost countdowns on shared GameEntry.OtherData
 * fields and fires CarEffectEvent so CarEffect objects follow them.
 */
using System.Collections;
using System.Collections.Generic;
using GameMain;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One config row per base level, filled from JSON. Numeric fields are doubles and are cast to int
/// wherever this system uses them.
/// </summary>
[System.Serializable]
public class BaseSysData
{
    /// <summary>
    /// 基地等级
    /// </summary>
    public double BaseLevel;
    /// <summary>
    /// 升级条件: 1f_21:00[1]&2f_20:00[1]&3f_20:00[1]
    /// </summary>
    public string UpgradeConditions;

    /// <summary>
    /// 基地样板
    /// </summary>
    public string BasePath;

    /// <summary>
    /// 行星名称
    /// </summary>
    public string PlanteName;

    /// <summary>
    /// 行星样板
    /// </summary>
    public string PlantePath;

    /// <summary>
    /// 目标采集车等级
    /// </summary>
    public double HarvesterLevelCap;

    /// <summary>
    /// 每名玩家是否可打怪次数限制
    /// </summary>
    public double BattleNumLimit;

    /// <summary>
    /// 基地背包出产矿石效率（1~2）
    /// </summary>
    public double OutputEfficiency;

    /// <summary>
    /// 自身科技等级上限
    /// </summary>
    public double OwnerTechologyLevelLimit;

    /// <summary>
    /// 首领被击杀后行星开始出产的超级矿石
    /// </summary>
    public double SuperMineral;

    /// <summary>
    /// 星球Boss
    /// </summary>
    public string EnemyBoss;

    /// <summary>
    /// 基地升级时间
    /// </summary>
    public double UpgradeCD;

    /// <summary>
    /// 基地升级需要消耗
    /// 数量[类型]
    /// </summary>
    public double Consume;
    /// <summary>
    /// 基地升级需要消耗货币的类型：金币、钻石
    /// </summary>
    public string CoinUnit;

    /// <summary>
    /// boss cd
    /// </summary>
    public string BossCd;

    /// <summary>
    /// 星球超级矿出产
    /// </summary>
    public double SuperMineProfits;
}
/// <summary>
/// After initialization, baseSysData and every derived field below are reset together by
/// InitBaseSysConfiguration.
/// </summary>
public class BaseSystem : Singleton<BaseSystem>
{
    /// <summary>
    /// Once configured, this refers to an element of baseDataConfigInfo rather than to a separate
    /// object.
    /// </summary>
    public BaseSysData baseSysData;

    /// <summary>
    /// Integer copy of baseSysData.BaseLevel, which CheckedCanUpgrade compares against 4.
    /// </summary>
    [Header("基地当前等级")]
    public int currentBaseLv;

    [Header("当前科技等级上限")]
    public int currentTechLevelLimit;

    /// <summary>
    /// One level per TechnologyType, taken in key order from 1 up to the number of technology
    /// nodes.
    /// </summary>
    [Header("当前3种科技等级")]
    public List<int> currentTechnologiesLevel;

    /// <summary>
    /// Parsed from the current row's BossCd string by Helper.AnalysisToList.
    /// </summary>
    [Header("boss刷新时间")]
    public List<int> bossRefreshTime;

    /// <summary>
    /// Full length of the current level's upgrade countdown. It is also the divisor for the
    /// countdown slider.
    /// </summary>
    [Header("当前基地升级所需时间")]
    public int cdTime;

    /// <summary>
    /// 完成基地升级才能方罗盘
    /// </summary>
    public bool IsClickedLandingButton
    {
        get
        {
            // Defaults to 1, so a player who never started an upgrade counts as having pressed the
            // landing button: no upgrade waits to land.
            return PlayerPrefs.GetInt("IsClickedLandingButton", 1) == 1;
        }

        // Stored as 1 or 0 in PlayerPrefs, so the flag survives a restart.
        set
        {
            if (value)
                PlayerPrefs.SetInt("IsClickedLandingButton", 1);
            else
                PlayerPrefs.SetInt("IsClickedLandingButton", 0);
        }
    }

    /// <summary>
    /// 当前基地升级所需时间
    /// </summary>
    public float CurrentBaseUpgradeCDTime
    {
        // Kept in PlayerPrefs, so a countdown cut off by a restart resumes from the remaining time
        // instead of starting over.
        get { return PlayerPrefs.GetFloat("CurrentBaseUpgradeCDTime", 0); }
        set { PlayerPrefs.SetFloat("CurrentBaseUpgradeCDTime", value); }
    }

    /// <summary>
    /// Set to true when the countdown coroutine starts and back to false when it finishes.
    /// </summary>
    public bool IsExcuteBaseUpgrade
    {
        get;
        private set;
    }

    /// <summary>
    /// 星球Boss
    /// </summary>
    private List<int> enemyBosses = new List<int>();

    /// <summary>
    /// 存储基地升级的所有data
    /// </summary>
    private List<BaseSysData> baseDataConfigInfo;


    /// <summary>
    /// 序列化后Data
    /// </summary>
    public List<BaseSysData> BaseDataConfigInfo { get => baseDataConfigInfo; }
    /// <summary>
    /// 星球Boss
    /// </summary>
    public List<int> EnemyBosses { get => enemyBosses; }
    /// <summary>
    /// 采集限制
    /// </summary>
    private Dictionary<int, List<int>> harvesterLevelCapRange;
    /// <summary>
    /// Keyed by base level. See ResolveLevelCapRange for how each range is built.
    /// </summary>
    public Dictionary<int, List<int>> LevelCapRange { get => harvesterLevelCapRange; }

    public int LimitNumber
    {

        get
        {
            // Configures lazily when read before Init, which also loads the config if needed.
            if (baseSysData == null)
            {
                InitBaseSysConfiguration();
            }
            return (int)this.baseSysData.BattleNumLimit;
        }
    }

    /// <summary>
    /// Loaded by InitiaTipSetting. UpgradeBaseSys reads element 0 when the player cannot pay.
    /// </summary>
    public List<TipSetting> TipSettingList;


    public void Start()
    {

    }

    /// <summary>
    /// Must run before upgrade events arrive, because UpgradeBaseSys reads baseDataConfigInfo and
    /// TipSettingList[0]. Configuration also calls CheckedCanUpgrade, which uses
    /// MainUIForm.Current.
    /// </summary>
    public void Init()
    {
        //获取配置文件信息
        this.GetJsonContext();
        //基地配置初始化
        this.InitBaseSysConfiguration();
        //添加事件监听
        this.AddEventListener();
        //初始化tip的显示
        InitiaTipSetting();
    }


    /// <summary>
    /// 基地Archive重置操作
    /// </summary>
    private void InitBaseSysConfiguration()
    {
        //没有进行存档的时候
        if (this.baseSysData == null && ArchiveManager.BaseSysArchive == "")
        {
            // Loads the config on demand when configuration runs before Init, for example through
            // LimitNumber.
            if (this.baseDataConfigInfo == null)
                this.GetJsonContext();
            // With no save, the first row (level 1) becomes the current data.
            this.baseSysData = this.baseDataConfigInfo[0];
        }
        else
        {
            /* 反序列化 */
            if (this.baseSysData == null)
                this.baseSysData = JsonConvert.DeserializeObject<BaseSysData>(ArchiveManager.BaseSysArchive);
            // Only BaseLevel is taken from the saved or preset data; every other field is replaced
            // by the config row. For example, a saved BaseLevel of 3 gives index 2, so
            // baseDataConfigInfo[2] is loaded.
            int index = (int)this.baseSysData.BaseLevel - 1;
            if (this.baseDataConfigInfo == null)
                this.GetJsonContext();
            this.baseSysData = this.baseDataConfigInfo[index];
        }

        currentBaseLv = (int)baseSysData.BaseLevel;

        enemyBosses = Helper.AnalysisToList(baseSysData.EnemyBoss);

        bossRefreshTime = Helper.AnalysisToList(baseSysData.BossCd);

        cdTime = (int)baseSysData.UpgradeCD;

        currentTechLevelLimit = (int)baseSysData.OwnerTechologyLevelLimit;

        // Needs TechnologySystem.Instance to be ready and its TechnologySets keyed from 1 up to
        // its count.
        currentTechnologiesLevel = this.ResolveTechnologiesLevel(TechnologySystem.Instance.TechnologySets);

        // Rebuilt from every config row each time, not just from the current one.
        harvesterLevelCapRange = this.ResolveLevelCapRange(baseDataConfigInfo);

        // Writes the current config row back as the save, so the stored JSON always matches the
        // config for that level.
        ArchiveManager.BaseSysArchive = JsonConvert.SerializeObject(this.baseSysData);

        // Runs on every reconfiguration, including after an upgrade or a load, so the warning
        // shows the new state.
        CheckedCanUpgrade();
    }

    /// <summary>
    /// 提前检测基地和科技能否升级
    /// </summary>
    public void CheckedCanUpgrade(CoreEvent evt = null)
    {
        // Leaves the warning as it is when the technology system does not exist yet.
        if (TechnologySystem.Instance == null)
        {
            return;
        }
        //1，先验证科技
        //有可升级的 科技 点亮按钮
        for (int i = 1; i <= TechnologySystem.Instance.TechnologySets.Count; i++)
        {
            // Casting i to TechnologyType assumes the enum keys run from 1 up to the number of
            // technology nodes.
            TechnologyNode node = TechnologySystem.Instance.TechnologySets[(TechnologyType)i];
            // Nodes already at the current level cap are skipped. The first node below the cap
            // that the player can afford turns the warning on and ends the check; false asks
            // ConsumeMethod only whether the player can pay, without taking anything.
            if (node.techNodeData.Level != currentTechLevelLimit)
            {
                //消耗判断
                if (Helper.ConsumeMethod(node.techNodeData.Consume, node.techNodeData.IncomeUnit, false))
                {
                    MainUIForm.Current.skillWarning.SetActive(true);
                    return;
                }
            }
        }

        // Every condition must hold: a nonzero cost, a base level other than 4, no countdown time
        // remaining, the landing button pressed, and enough currency. For example, with 30 s of
        // upgrade time left the warning turns off even when the player can pay.
        if ((baseSysData.Consume != 0d) && (currentBaseLv != 4) && (CurrentBaseUpgradeCDTime <= 0) && (IsClickedLandingButton) && Helper.ConsumeMethod(baseSysData.Consume, baseSysData.CoinUnit, false))
        {
            MainUIForm.Current.skillWarning.SetActive(true);
        }
        else
        {
            MainUIForm.Current.skillWarning.SetActive(false);
        }

    }
    /// <summary>
    /// 解析当前采矿车等级上限
    /// </summary>
    private Dictionary<int, List<int>> ResolveLevelCapRange(List<BaseSysData> _baseSysData)
    {
        /* value解析  
         *  key = 1  目标采矿车的等级
         *  value = [1,5]
         *  key = 2  目标采矿车的等级
         *  value = [5,10]
         */
        Dictionary<int, List<int>> keyValues = new Dictionary<int, List<int>>();
        List<int> keyValuesValue = new List<int>();
        // Collects the level cap of every row, in row order.
        for (int i = 0; i < _baseSysData.Count; i++)
        {
            int HarvesterLevelCap = (int)_baseSysData[i].HarvesterLevelCap;
            keyValuesValue.Add(HarvesterLevelCap);
        }
        // Key i covers the range from the previous row's cap to row i's cap, with 1 as the lower
        // bound for key 1. Caps [5, 10, 15] give {1:[1,5], 2:[5,10], 3:[10,15]}, and an empty
        // config gives an empty dictionary.
        for (int i = 1; i <= keyValuesValue.Count; i++)
        {
            List<int> keyValuesValueConvert = new List<int>();
            if (i == 1)
            {
                keyValuesValueConvert.Add(1);
                keyValuesValueConvert.Add(keyValuesValue[0]);
                keyValues[i] = keyValuesValueConvert;
            }
            else
            {
                keyValuesValueConvert.Add(keyValuesValue[i - 2]);
                keyValuesValueConvert.Add(keyValuesValue[i - 1]);
                keyValues[i] = keyValuesValueConvert;
            }
        }
        return keyValues;
    }

    /// <summary>
    /// 解析科技等级切割数据
    /// </summary>
    private List<int> ResolveTechnologiesLevel(Dictionary<TechnologyType, TechnologyNode> keyValues)
    {
        List<int> keyValuesValue = new List<int>();
        // Reads keys 1..Count in order. If any key in that range is missing, the Dictionary
        // indexer throws KeyNotFoundException.
        for (int i = 1; i <= keyValues.Count; i++)
        {
            TechnologyType keyValue = (TechnologyType)i;
            int Level = (int)keyValues[keyValue].techNodeData.Level;
            keyValuesValue.Add(Level);
        }
        return keyValuesValue;
    }
    #region 事件

    private void AddEventListener()
    {
        // Each handler added here is removed by RemoveEventListener, which OnDestroy calls.
        EventMgr.Ins.AddEventListener((int)EventType.UpgradeBaseSys, UpgradeBaseSys);
        EventMgr.Ins.AddEventListener((int)EventType.UpgradeTechnologySys, UpgradeTechnologySys);
        EventMgr.Ins.AddEventListener((int)EventType.ArchiveTrigger, ArchiveTrigger);
        EventMgr.Ins.AddEventListener((int)EventType.LoadMemory, LoadMemory);
        EventMgr.Ins.AddEventListener((int)EventType.SucceedUpgrade, SucceedUpgrade);
    }

    private void RemoveEventListener()
    {
        EventMgr.Ins.RemoveEventListener((int)EventType.UpgradeBaseSys, UpgradeBaseSys);
        EventMgr.Ins.RemoveEventListener((int)EventType.UpgradeTechnologySys, UpgradeTechnologySys);
        EventMgr.Ins.RemoveEventListener((int)EventType.ArchiveTrigger, ArchiveTrigger);
        EventMgr.Ins.RemoveEventListener((int)EventType.LoadMemory, LoadMemory);
        EventMgr.Ins.RemoveEventListener((int)EventType.SucceedUpgrade, SucceedUpgrade);
    }

    private void UpgradeTechnologySys(CoreEvent coreEvent)
    {
        Debug.Log("UpgradeTechnologySys--->>");
        // Only refreshes the cached technology levels; the level cap and the warning are not
        // recalculated here.
        currentTechnologiesLevel = this.ResolveTechnologiesLevel(TechnologySystem.Instance.TechnologySets);
    }
    /// <summary>
    /// EventParam[0] is a 1-based base level whose config row supplies the technology conditions
    /// and the cost. For example, 2 reads row 1. The countdown length, however, comes from the
    /// current baseSysData.
    /// </summary>
    public void UpgradeBaseSys(CoreEvent coreEvent)
    {
        //基地升级等级
        int index = (int)coreEvent.EventParam[0] - 1;

        //[4]-1-21:12&2-20:02

        string _technologyStr = baseDataConfigInfo[index].UpgradeConditions;
        Debug.LogError($"index：{index}  " +
            $" _technologyStr：{_technologyStr}");
        //升级基地需要的道具数量
        double _ConsumeProps = baseDataConfigInfo[index].Consume;
        string _ConsumePropsUnit = baseDataConfigInfo[index].CoinUnit;

        // The coins are checked either way (for the tip below) but taken only when the technology
        // requirement holds.
        bool dependOn = TechnologySystem.Instance.Requirement(_technologyStr); // 科技条件验证
        bool ibuy = Helper.ConsumeMethod(_ConsumeProps, _ConsumePropsUnit, dependOn);

        if (dependOn && ibuy)
        {
            //升级CD为0 直接升级
            if (baseSysData.UpgradeCD == 0)
            {
                // A row with zero upgrade time moves to the next level at once, with no countdown
                // and no landing step.
                SucceedUpgrade();
            }
            else
            {
                BaseViewUIForm.Current?.skillView.SetActive(false);
                // The skill view is hidden before the countdown starts so the countdown panel
                // takes its place.
                this.StartCountDownBaseUpgrade();
            }
        }
        else
        {
            // Failing only the technology condition just logs. The tip below appears only when the
            // player cannot pay.
            Debug.LogError("基地升级条件不足");

        }
        // 提示
        if (!ibuy)
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[0].type, Singleton<BaseSystem>.Instance.TipSettingList[0].display);
    }

    /// <summary>
    /// 开始基地升级倒计时
    /// </summary>
    public void StartCountDownBaseUpgrade()
    {
        // Coroutines started by name can only be stopped by name, so stopping first keeps just one
        // countdown running.
        StopCoroutine("ExcuteBasesystemUpgradeCountdown");
        StartCoroutine("ExcuteBasesystemUpgradeCountdown");
    }

    /// <summary>
    /// 执行基地系统的倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator ExcuteBasesystemUpgradeCountdown()
    {
        //基地升级使用了codoutinie 避免频繁创建销毁时造成的报错 这里进行运行中的加锁 
        IsExcuteBaseUpgrade = true;
        // The landing button must be pressed again after this countdown; until then
        // CheckedCanUpgrade keeps the warning off.
        IsClickedLandingButton = false;

        // Saved time left over from a cut-off countdown is kept. Only when nothing remains does
        // the full cdTime start, so with cdTime 60 and 25 saved, the countdown continues from 25.
        if (CurrentBaseUpgradeCDTime <= 0)
        {
            CurrentBaseUpgradeCDTime = Singleton<BaseSystem>.Instance.cdTime;
        }

        if (BaseViewUIForm.Current != null)
        {
            BaseViewUIForm.Current.countDowm.gameObject.SetActive(true);
            BaseViewUIForm.Current.allBtn.gameObject.SetActive(false);
            BaseViewUIForm.Current.countDowm.transform.localPosition = new Vector3(0, 0, 0);
            BaseViewUIForm.Current.countDowm.transform.localScale = new Vector3(1, 1, 1);
        }
        while (CurrentBaseUpgradeCDTime > 0)
        {
            if (BaseViewUIForm.Current != null)
            {
                // The slider shows the fraction of time left. For example, 30 of 60 seconds gives
                // 0.5.
                BaseViewUIForm.Current.m_sliderCDTime.value = CurrentBaseUpgradeCDTime / Singleton<BaseSystem>.Instance.cdTime;
                if (BaseViewUIForm.Current.gameObject.activeSelf)
                {
                    BaseViewUIForm.Current.countDowm.gameObject.SetActive(true);
                    BaseViewUIForm.Current.allBtn.gameObject.SetActive(false);
                }
                var currentTimeStr = GameMain.GameEntry.OtherData.GetHMSTime(CurrentBaseUpgradeCDTime);
                BaseViewUIForm.Current.countDowmText.text = currentTimeStr;
            }
            // Half a second is taken off per half-second wait, so a 60 s upgrade takes 120 steps.
            // Each step writes PlayerPrefs, so the remaining time is saved as it falls.
            CurrentBaseUpgradeCDTime -= 0.5f;
            yield return new WaitForSeconds(0.5f);
        }

        // The level is not raised here. SucceedUpgrade does that, and it also runs as the
        // SucceedUpgrade event handler.
        if (BaseViewUIForm.Current != null)
        {
            BaseViewUIForm.Current.m_sliderCDTime.value = 0;
            BaseViewUIForm.Current.countDowm.gameObject.SetActive(false);
            BaseViewUIForm.Current.allBtn.gameObject.SetActive(true);
            BaseViewUIForm.Current.ShowLandingButton(true);
        }
        // Clamps any negative remainder to exactly 0, so later checks for "<= 0" and "> 0" agree.
        CurrentBaseUpgradeCDTime = 0;
        IsExcuteBaseUpgrade = false;
    }

    public void StartExcuteDoubleSpeedCountdown()
    {
        // A new full duration comes from GameControl.Instance.props[0] only when no speed time
        // remains. Otherwise calling this again restarts the coroutine from the remaining time.
        if (GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime <= 0)
        {
            GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime = (float)GameControl.Instance.props[0].time;
            GameMain.GameEntry.OtherData.DoubleSpeedCountTotalDownTime = (float)GameControl.Instance.props[0].time;
        }

        StopCoroutine("ExcuteDoubleSpeedCountdown");
        StartCoroutine("ExcuteDoubleSpeedCountdown");
    }
    private IEnumerator ExcuteDoubleSpeedCountdown()
    {
        // The speed flags are set and the car effect turned on before the loop, so listeners react
        // at once.
        GameMain.GameEntry.OtherData.DoubleSpeedTimeEnd = false;
        GameMain.GameEntry.OtherData.DoubleSpeed = true;
        GameMain.GameEntry.Event.Fire(this, new CarEffectEvent(this, true));
        MainUIForm.Current.UpdateSpeedInfo();
        while (GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime > 0)
        {
            TotalPointNodes.Instance?.ShowOrHideHalo(true);
            if (PropUIForm.Current != null)
            {

                PropUIForm.Current.speedBar.fillAmount = GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime / GameMain.GameEntry.OtherData.DoubleSpeedCountTotalDownTime;
                var currentTimeStr = GameMain.GameEntry.OtherData.GetHMSTime(GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime);
                PropUIForm.Current.speedTiemText.text = currentTimeStr;
            }
            // The main UI bar is updated on every tick, while the prop panel is updated only when
            // it exists.
            MainUIForm.Current._speedBar.fillAmount = GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime / GameMain.GameEntry.OtherData.DoubleSpeedCountTotalDownTime;

            GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime -= 0.5f;
            yield return new WaitForSeconds(0.5f);
        }
        GameMain.GameEntry.OtherData.DoubleSpeedCountTotalDownTime = 0;
        GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime = 0;
        GameMain.GameEntry.OtherData.DoubleSpeedTimeEnd = true;
        var isSuperMines = GameMain.GameEntry.OtherData.EnableSuperMine;
        // DoubleSpeed is cleared before the ThreeIncome check. That way, whichever boost ends last
        // finds the other one off and turns the halo and the car effect off.
        GameMain.GameEntry.OtherData.DoubleSpeed = false;
        // Halo and car effect are shared with the income boost, so they stay on while that boost
        // still runs.
        if (!GameMain.GameEntry.OtherData.ThreeIncome)
        {
            TotalPointNodes.Instance?.ShowOrHideHalo(false);
            GameMain.GameEntry.Event.Fire(this, new CarEffectEvent(this, false));
        }
        MainUIForm.Current.UpdateSpeedInfo();
    }
    public void StartExcuteThreeIncomeCountdown()
    {
        // Takes its duration from props[1]. As with the speed boost, a restart keeps any remaining
        // time.
        if (GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime <= 0)
        {
            GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime = (float)GameControl.Instance.props[1].time;
            GameMain.GameEntry.OtherData.DoubleIncomeTotalCountDownTime = (float)GameControl.Instance.props[1].time;
        }

        StopCoroutine("ExcuteDoubleIncomeCountdown");
        StartCoroutine("ExcuteDoubleIncomeCountdown");
    }
    private IEnumerator ExcuteDoubleIncomeCountdown()
    {
        // ThreeIncome is set before UpdateIncomeInfo, so the UI refresh reads the boost as active.
        GameMain.GameEntry.OtherData.ThreeIncome = true;
        GameMain.GameEntry.OtherData.DoubleIncomeTimeEnd = false;
        MainUIForm.Current.UpdateIncomeInfo();
        var deflation = MainUIForm.Current.SetIncomeEffectContent() / 10000f;
        TotalPointNodes.Instance?.ShowOrHideHalo(true);
        GameMain.GameEntry.Event.Fire(this, new CarEffectEvent(this, true));
        while (GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime > 0)
        {
            if (PropUIForm.Current != null)
            {

                PropUIForm.Current.incomeBar.fillAmount = GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime / GameMain.GameEntry.OtherData.DoubleIncomeTotalCountDownTime;
                var currentTimeStr = GameMain.GameEntry.OtherData.GetHMSTime(GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime);
                PropUIForm.Current.incomeTiemText.text = currentTimeStr;
            }
            MainUIForm.Current._incomeBar.fillAmount = GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime / GameMain.GameEntry.OtherData.DoubleIncomeTotalCountDownTime;

            GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime -= 0.5f;
            yield return new WaitForSeconds(0.5f);
        }
        // Checks DoubleSpeed before ThreeIncome is cleared at the end. This is the mirror of the
        // speed coroutine's check.
        if (!GameMain.GameEntry.OtherData.DoubleSpeed)
        {
            TotalPointNodes.Instance?.ShowOrHideHalo(false);
            GameMain.GameEntry.Event.Fire(this, new CarEffectEvent(this, false));
        }
        GameMain.GameEntry.OtherData.DoubleIncomeTotalCountDownTime = 0;
        GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime = 0;
        GameMain.GameEntry.OtherData.DoubleIncomeTimeEnd = true;
        GameMain.GameEntry.OtherData.ThreeIncome = false;
        MainUIForm.Current.UpdateIncomeInfo();
    }

    /// <summary>
    /// 完成了升级的操作
    /// </summary>
    /// <param name="coreEvent"></param>
    private void SucceedUpgrade(CoreEvent coreEvent = null)
    {
        // Taking the next level's config row (rows are in level order) makes
        // InitBaseSysConfiguration load it; the shared rows are left unchanged.
        this.baseSysData = this.baseDataConfigInfo[(int)this.baseSysData.BaseLevel];
        // Reconfiguring recomputes the derived fields, saves the new row and refreshes the
        // warning. For example, level 2 selects row 2, so level 3 is saved.
        this.InitBaseSysConfiguration();

        // The new level is passed on to the planet view when it exists.
        TotalPointNodes.Instance?.SetMarsLevel((int)this.baseSysData.BaseLevel);
        MainUIForm.Current.UpdateTramcarCount();
        // Reports the new level, which InitBaseSysConfiguration has already copied into
        // currentBaseLv.
        GameEntry.MyAppsFlyer.AddEvent("base upgrade", Singleton<BaseSystem>.Instance.currentBaseLv.ToString());
    }

    #endregion

    /// <summary>
    /// 验证金币是否足够
    /// </summary>
    public bool EnoughConsume(int money)
    {
        // The amount is passed to CalculatorUtil.CanBuy as a decimal string.
        DebugUtil.Log("升级基地 需要花费金币" + money, "red");
        //花费金币可允许负值 需要验证
        return CalculatorUtil.CanBuy(money.ToString());
    }


    public void GetJsonContext()
    {
        TextAsset textAsset = GameMain.GameEntry.OtherData["BaseSysConfig"] as TextAsset;
        // Rows are expected in level order: row i is level i + 1, as the index math in
        // InitBaseSysConfiguration and SucceedUpgrade requires.
        baseDataConfigInfo = JsonToObject.JsonToObject_ByJsonContent<BaseSysData>(textAsset.text);
    }

    /// <summary>
    /// 存档
    /// </summary>
    private void ArchiveTrigger(CoreEvent coreEvent)
    {
        // Stores the event's first parameter as given. The next configuration loads only its
        // BaseLevel and replaces the save with the config row.
        ArchiveManager.BaseSysArchive = coreEvent.EventParam[0].ToString();
        Debug.Log("基地存档" + ArchiveManager.BaseSysArchive);
    }
    /// <summary>
    /// 读档
    /// </summary>
    /// <param name="coreEvent"></param>
    private void LoadMemory(CoreEvent coreEvent)
    {
        // The parsed save is only the starting point; InitBaseSysConfiguration keeps its BaseLevel
        // and loads the matching config row.
        baseSysData = JsonConvert.DeserializeObject<BaseSysData>(ArchiveManager.BaseSysArchive);
        this.InitBaseSysConfiguration();
    }

    private void OnDestroy()
    {
        this.RemoveEventListener();
    }

    public void InitiaTipSetting()
    {
        TextAsset textAsset = GameMain.GameEntry.OtherData["TipSetting"] as TextAsset;
        // When the asset is missing, TipSettingList keeps whatever value it already had.
        if (textAsset != null)
        {
            TipSettingList = JsonToObject.JsonToObject_ByJsonContent<TipSetting>(textAsset.text);
            if (TipSettingList == null)
            {
                Debug.LogError("读不出来！");
            }
        }
    }

}
