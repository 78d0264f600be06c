/*
 * Runs the technology upgrade system for three technology types. Init loads rows from the
 * "TechnologyConfig" text asset, builds the current node for each type (first run only, when
 * nothing is archived) and subscribes to the upgrade, save, load and load-complete events. Current
 * nodes live in TechnologySets and next-level previews in NextTechnologySets, both keyed by type;
 * each node's data is a config row found by ConfigureTechnologySys. Upgrades, first-run setup and
 * the next-level refresh write nodes to ArchiveManager as newline-separated JSON, and LoadMemory
 * rebuilds TechnologySets from that text.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections;
using GameMain;

[System.Serializable]
public class TechnologyNodeData
{
    /// <summary>
    /// One config or save row; Type holds the TechnologyType number and Level holds the row's
    /// level.
    /// </summary>
    public double Type;        //科技类型ID_Ex
    public double Level;       //科技等级
    public double BaseLevel;   //解锁所需基地等级
    public string Name;        //名称
    public string Description; //描述
    public double Buff;        //加成系数
    public double Consume;     //消耗金币
    public string IncomeUnit;  //货币单位
}


/// <summary>
/// 科技系统 分化为 初始化好的静态科技数据 =》解析=》运行时科技数据
/// </summary>
public class TechnologySystem : Singleton<TechnologySystem>
{
    //==>>> 科技系统的配置数据化
    private Dictionary<TechnologyType, TechnologyNode> _TechnologySets = new Dictionary<TechnologyType, TechnologyNode>();
    public Dictionary<TechnologyType, TechnologyNode> TechnologySets { get { return _TechnologySets; } }

    //=>>>科技系统的下一级的配置数据化
    private Dictionary<TechnologyType, TechnologyNode> Next_TechnologySets = new Dictionary<TechnologyType, TechnologyNode>();
    public Dictionary<TechnologyType, TechnologyNode> NextTechnologySets { get { return Next_TechnologySets; } }



    private List<TechnologyNodeData> techDataConfigInfo;
    public List<TechnologyNodeData> TechDataConfigInfo { get { return techDataConfigInfo; } }


    /// <summary>
    /// 科技带来的BUFF加成
    /// </summary>
    private Dictionary<int, int> _DicUpgradeConditions;
    /// <summary>
    /// List position i-1 holds the buff for type i as Buff / 10000, so a Buff of 2500 gives 0.25;
    /// types must be numbered 1 to Count.
    /// </summary>
    public List<double> TechnologyBuff
    {
        get
        {
            List<double> TechBuffInstance = new List<double>();
            for (int i = 1; i <= Singleton<TechnologySystem>.Instance.TechnologySets.Count; i++)
            {
                double techBuffValue
              = Singleton<TechnologySystem>.Instance.TechnologySets[(TechnologyType)i].techNodeData.Buff / 10000f;
                TechBuffInstance.Add(techBuffValue);
            }
            return TechBuffInstance;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Config rows are loaded first because initialisation indexes into them.
        GetJsonContext();
        //初始化科技系统
        InitTechnologySysConfiguration();
        AddEventListener();
    }

    void AddEventListener()
    {
        EventMgr.Ins.AddEventListener(EventID.EID_TechnologyUpgrade, RequestUpgrade);
        EventMgr.Ins.AddEventListener(EventID.EID_TechnologyArchive, ArchiveTrigger);
        EventMgr.Ins.AddEventListener(EventID.EID_TechnologyRenew, LoadMemory);
        // MainUIForm.Current is read here, so that form must exist before Init runs.
        EventMgr.Ins.AddEventListener(EventID.EID_TechnologySysLoadingCompleted, MainUIForm.Current.OnLoadTechnologyData);
        // Two handlers share the upgrade event; this one is added after RequestUpgrade.
        EventMgr.Ins.AddEventListener(EventID.EID_TechnologyUpgrade, Singleton<BaseSystem>.Instance.CheckedCanUpgrade);
    }
    void RemoveEventListener()
    {
        EventMgr.Ins.RemoveEventListener(EventID.EID_TechnologyUpgrade, RequestUpgrade);
        EventMgr.Ins.RemoveEventListener(EventID.EID_TechnologyArchive, ArchiveTrigger);
        EventMgr.Ins.RemoveEventListener(EventID.EID_TechnologyRenew, LoadMemory);
        EventMgr.Ins.RemoveEventListener(EventID.EID_TechnologySysLoadingCompleted, MainUIForm.Current.OnLoadTechnologyData);
        EventMgr.Ins.RemoveEventListener(EventID.EID_TechnologyUpgrade, Singleton<BaseSystem>.Instance.CheckedCanUpgrade);
    }
    void RequestUpgrade(CoreEvent coreEvent)
    {
        // Param 0 is the TechnologyType and param 1 is its current level.
        TechnologyType type = (TechnologyType)coreEvent.EventParam[0];
        int currentLevel = (int)coreEvent.EventParam[1];
        TechnologyNode techNode = ConfigureTechnologySys(type, currentLevel);

        double consume = techNode.techNodeData.Consume;
        //===>>>判断是否有看广告事件和方法 
        if (type == TechnologyType.ProductRatio && ((OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill0) != 0))
        {
            consume *= 0.5f;
        }
        else if (type == TechnologyType.Offline && ((OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill1) != 0))
        {
            consume *= 0.5f;
        }
        else if (type == TechnologyType.SuperMineProfitability && ((OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill2) != 0))
        {
            consume *= 0.5f;
        }

        string outputContent = techNode.techNodeData.IncomeUnit;
        double levelLimit = Singleton<BaseSystem>.Instance.baseSysData.OwnerTechologyLevelLimit;
        // The upgrade goes ahead only while the base's limit is above the node's level; for
        // example, a limit of 5 allows upgrading from level 4 but not from level 5.
        if (levelLimit > (techNode.techNodeData.Level))
        {
            DebugUtil.Log("--->>>判断通过 在限制范围内" + levelLimit, "red");
            // When ConsumeMethod returns false, the level is left unchanged.
            if (Helper.ConsumeMethod(consume, outputContent, true))
            {
                if (_TechnologySets[type] != null)
                {
                    // The matching flag is cleared only after a paid upgrade, so the discount
                    // applies to one upgrade.
                    if (type == TechnologyType.ProductRatio && (OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill0) != 0)
                    {
                        OtherFrameWorkDataComponent.BaseUpgradeAdmobType &= ~BaseUpgradeAdmob.Skill0;
                    }
                    else if (type == TechnologyType.Offline && (OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill1) != 0)
                    {
                        OtherFrameWorkDataComponent.BaseUpgradeAdmobType &= ~BaseUpgradeAdmob.Skill1;
                    }
                    else if (type == TechnologyType.SuperMineProfitability && (OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill2) != 0)
                    {
                        OtherFrameWorkDataComponent.BaseUpgradeAdmobType &= ~BaseUpgradeAdmob.Skill2;
                    }

                    // The next level's config row replaces the current node.
                    TechnologyNode techNodeTemp = ConfigureTechnologySys(type, currentLevel + 1);
                    _TechnologySets[type] = techNodeTemp;

                    //==========>>>>>>>>>播放升级科技音效事件
                    DelayPlaySound();
                    //挨个依次播放特效
                    BaseViewUIForm.Current?.ShowUpgradeEffect(((int)type - 1));
                    BaseEffectController.Instance?.ShowBaseSkillUpgrade();
                }
            }
            else
            {
                Debug.LogError("金钱不够" + consume);
            }
        }
        else
        {
            Debug.LogError("超出当前基地限制的科技等级上限");
        }
        // The archive is rewritten whether or not the upgrade happened.
        SetDataPrefabs();
    }
    /// <summary>
    /// 设置PlayerPrefas 的存储数据
    /// </summary>
    void SetDataPrefabs()
    {
        ArchiveManager.TechnologySysArchive = "";
        string saveTechstr = "";
        // Writes one JSON line per type, types 1 to Count in order, each followed by a newline.
        for (int i = 0; i < _TechnologySets.Count; i++)
        {
            TechnologyType type = (TechnologyType)(i + 1);
            TechnologyNodeData techNodeData = _TechnologySets[type].techNodeData;
            saveTechstr += JsonConvert.SerializeObject(techNodeData) + "\n";
        }
        ArchiveManager.TechnologySysArchive = saveTechstr;
    }
    void DelayPlaySound()
    {
        StartCoroutine("DelayBroadcast");
    }
    IEnumerator DelayBroadcast()
    {
        // After 0.2 seconds this sends sound 10008 with a single param, which ProjectEnter plays
        // unconditionally.
        yield return new WaitForSeconds(0.2f);
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10008 }, 0);
    }
    /// <summary>
    /// 初始化科技系统 内存类
    /// </summary>
    void InitTechnologySysConfiguration()
    {
        if (_TechnologySets == null)
        {
            _TechnologySets = new Dictionary<TechnologyType, TechnologyNode>();
        }

        // Defaults are built only when no nodes exist and nothing is archived; otherwise the nodes
        // are expected to come from LoadMemory.
        if (_TechnologySets.Count == 0 && ArchiveManager.TechnologySysArchive == "")
        {
            //从json当中得到当前科技等级
            int currentLevel = (int)techDataConfigInfo[0].Level;
            Debug.LogError(string.Format("当前等级：{0}", currentLevel));
            string saveTechstr = "";
            for (int i = 0; i < 3; i++)
            {
                TechnologyType type = (TechnologyType)(i + 1);
                _TechnologySets[type] = ConfigureTechnologySys(type, currentLevel);
                TechnologyNodeData techNodeData = _TechnologySets[type].techNodeData;
                saveTechstr += JsonConvert.SerializeObject(techNodeData) + "\n";
            }
            ArchiveManager.TechnologySysArchive = saveTechstr;
        }
    }
    /// <summary>
    /// 刷新科技系统的下一级节点数据
    /// </summary>
    public void UpdateNextLevelTechnologySysConfiguration()
    {
        string saveTechstr = "";
        int nextLevel = 0;
        for (int i = 0; i < 3; i++)
        {
            TechnologyType type = (TechnologyType)(1 + i);
            nextLevel = (int)_TechnologySets[type].techNodeData.Level + 1;
            // The next level is the current level plus one, clamped to 0 to 20, so at level 20 the
            // preview stays at level 20.
            nextLevel = Mathf.Clamp(nextLevel, 0, 20);
            Next_TechnologySets[type] = ConfigureTechnologySys(type, nextLevel);
            TechnologyNodeData techNodeData = Next_TechnologySets[type].techNodeData;
            saveTechstr += JsonConvert.SerializeObject(techNodeData) + "\n";
        }
        ArchiveManager.NextLevelTechnologySysArchive = saveTechstr;
    }

    /// <summary>
    /// 配置科技类
    /// </summary>
    /// <param name="type">科技的类型</param>
    /// <returns></returns>
    public TechnologyNode ConfigureTechnologySys(TechnologyType type, int _level)
    {
        // The config holds 21 rows per type, levels 0 to 20, in type order; type 2 at level 5 is
        // row 26. The node references that config row object itself, so changing its data changes
        // the config list.
        int index = ((int)type - 1) * 21 + _level;
        TechnologyNode tech = new TechnologyNode(type) { techNodeData = techDataConfigInfo[index] };
        return tech;
    }
    public void GetJsonContext()
    {
        // OtherData must already hold a TextAsset under this key.
        TextAsset json = GameEntry.OtherData["TechnologyConfig"] as TextAsset;
        techDataConfigInfo = JsonToObject.JsonToObject_ByJsonContent<TechnologyNodeData>(json.text);
    }
    /// <summary>
    /// 检测升级限制
    /// </summary>
    /// <param name="content">解析字符串</param>
    /// <returns></returns>
    public bool Requirement(string content)
    {
        // The parsed map is keyed by type number, with the required level as the value.
        _DicUpgradeConditions = Helper.AnalysisToDictionary(content);
        bool isTrue = false;
        if (_DicUpgradeConditions != null)
        {
            // Every required level must be at most the type's current level. The first failing
            // type returns false, and an empty or null map also returns false.
            for (int i = 1; i <= _DicUpgradeConditions.Count; i++)
            {
                TechnologyNode node = _TechnologySets[(TechnologyType)i];
                if (_DicUpgradeConditions[i] <= (node.techNodeData.Level))
                {
                    isTrue = true;
                }
                else
                {
                    return false;
                }
            }
        }
        return isTrue;
    }
    private void ArchiveTrigger(CoreEvent coreEvent)
    {
        // Replaces the whole technology archive with the text of param 0.
        ArchiveManager.TechnologySysArchive = coreEvent.EventParam[0].ToString();
        Debug.Log("---->>>>科技存档" + ArchiveManager.TechnologySysArchive);
    }
    void LoadMemory(CoreEvent coreEvent)
    {
        //对数据进行分离，按照每行进行分割
        List<string> prefabs = new List<string>();
        prefabs = Helper.SplitPrefabString(ArchiveManager.TechnologySysArchive);

        TechnologyNode techNode = null;
        TechnologyNodeData techNodeData = null;
        // The loop stops before the last split element. Each parsed row replaces the node for the
        // type named in its own Type field.
        for (int i = 0; i < prefabs.Count - 1; i++)
        {
            techNodeData = JsonConvert.DeserializeObject<TechnologyNodeData>(prefabs[i]);
            int j = (int)techNodeData.Type;
            techNode = new TechnologyNode((TechnologyType)((int)techNodeData.Type));
            techNode.techNodeData = techNodeData;
            _TechnologySets[(TechnologyType)j] = techNode;
            Debug.Log("---->>>>科技读档" + prefabs[i]);
        }
        //刷新科技系统的下一级节点数据
        UpdateNextLevelTechnologySysConfiguration();
        // This reaches MainUIForm's OnLoadTechnologyData, which is registered in AddEventListener.
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_TechnologySysLoadingCompleted);
    }
    public void OnDestroy()
    {
        RemoveEventListener();
    }
}
