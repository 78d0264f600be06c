/*
 * Pop-up describing a base level: name, level cap range, car count limit, profit buff and enemy
 * boss icons. Init slides the two panels in one after the other. It then fills the fields from the
 * live base state and overwrites them with the config entry for the given level. Cloce slides the
 * panels out in reverse order before closing. GetBaseInformation also runs on each base upgrade
 * event, and in the editor F1 to F4 preview config entries 0 to 3.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class BaseLvUIForm : BaseUIForm
{
    private static BaseLvUIForm _instance;
    public Transform bg;
    public Transform bg1;
    public Button closeBtn;
    public Text _name;//NAME
    public Text harLvCapRang;//CAP
    public Text count;//CAR COUNT
    public Text result;//BUFF
    public Text baseLv;//LV
    public GameObject[] bossGos;

    Vector3 target = new Vector3(8f, 54f, 0f);
    Vector3 startPoint = new Vector3(742f, 54f, 0f);
    Vector3 bgTarget = new Vector3(39f, 42.7f, 0f);
    Vector3 bgStartPoint = new Vector3(753f, 42.7f, 0f);
    private List<string> descriptions = new List<string>()
        {"Name: ", "Mine cars Lv: ", "Mine cars count: "};

    private BaseLvUIForm()
    {
    }

    public static BaseLvUIForm Current
    {
        get { return _instance; }
    }

    // Use this for initialization
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }

    void Start()
    {
        // EID_BasesystemUpgrade refreshes the panel from the live base state after an upgrade. The
        // listener is removed in OnDestroy.
        EventMgr.Ins.AddEventListener(EventID.EID_BasesystemUpgrade, UpdateBaseInfo);
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }

    public void Init(int baseLv)
    {
        bg1.localPosition = startPoint;
        bg.localPosition = bgStartPoint;
        Tween();
        GetBaseInformation();
        // Runs after GetBaseInformation, so the config values replace the live ones, and the boss
        // icons it sets replace those set there.
        UpdateUIForm(baseLv);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1) && Application.isEditor)
        {
            UpdateUIForm(0);
        }
        if (Input.GetKeyDown(KeyCode.F2) && Application.isEditor)
        {
            UpdateUIForm(1);
        }
        if (Input.GetKeyDown(KeyCode.F3) && Application.isEditor)
        {
            UpdateUIForm(2);
        }
        if (Input.GetKeyDown(KeyCode.F4) && Application.isEditor)
        {
            UpdateUIForm(3);
        }
    }

    void Tween()
    {
        // bg waits for bg1 to arrive, so the full slide-in takes 0.5 s. Cloce reverses this order.
        bg1.DOLocalMove(target, 0.25f).OnComplete(() => { bg.DOLocalMove(bgTarget, 0.25f); });
    }

    public void Cloce(GameObject go)
    {
        bg.DOLocalMove(bgStartPoint, 0.25f).OnComplete(() =>
        {
            bg1.DOLocalMove(startPoint, 0.25f).OnComplete(() => { CloseUIForm(); });
        });
    }

    /// <summary>
    /// 基地升级   更新基地信息
    /// </summary>
    private void UpdateBaseInfo(CoreEvent coreEvent)
    {
        Debug.Log("基地升级了,更新基地信息--->>");
        GetBaseInformation();
    }

    /// <summary>
    /// 获取基地信息
    /// </summary>
    private void GetBaseInformation()
    {
        baseLv.text = BaseSystem.Instance.currentBaseLv.ToString();
        _name.text = BaseSystem.Instance.baseSysData.PlanteName;
        harLvCapRang.text = ToStringLevelCapRange();
        count.text = BaseSystem.Instance.baseSysData.BattleNumLimit.ToString();
        // Buff is divided by 100 and rounded, so 1500 shows as "15%".
        result.text = (TechnologySystem.Instance.TechnologySets[TechnologyType.SuperMineProfitability].techNodeData.Buff / 100d).ToString("0") + "%";
        List<int> enemies = BaseSystem.Instance.EnemyBosses;
        ResetReveal();
        // A 0 entry ends the list. Each other entry is an index into bossGos, and bossGos[0] is
        // shown whenever at least one boss is listed.
        for (int i = 0; i < enemies.Count; i++)
        {
            if (enemies[i] == 0) break;
            bossGos[0].SetActive(true);
            bossGos[enemies[i]].SetActive(true);
        }
    }

    private void ResetReveal()
    {
        // The array is hidden only when its first entry is set.
        if (bossGos[0])
        {
            for (int i = 0; i < bossGos.Length; i++)
            {
                bossGos[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 基地组队等级范围
    /// </summary>
    private string ToStringLevelCapRange()
    {
        int baseLv = BaseSystem.Instance.currentBaseLv;
        List<int> tmpLevelCapRange = new List<int>();
        // LevelCapRange is keyed by base level and holds the low and high cap, so 10 and 20 give
        // "10-20".
        tmpLevelCapRange = BaseSystem.Instance.LevelCapRange[baseLv];
        return tmpLevelCapRange[0] + "-" + tmpLevelCapRange[1];
    }

    private void OnDestroy()
    {
        EventMgr.Ins.RemoveEventListener(EventID.EID_BasesystemUpgrade, UpdateBaseInfo);
    }


    /// <summary>
    /// 更新ui界面信息   更新基地信息
    /// </summary>
    public void UpdateUIForm(int index)
    {
        // 基地
        baseLv.text = BaseSystem.Instance.BaseDataConfigInfo[index].BaseLevel.ToString();      
        _name.text = BaseSystem.Instance.BaseDataConfigInfo[index].PlanteName;
        List<int> tmpLevelCapRange = new List<int>();
        // Config index i reads LevelCapRange at key i + 1, while GetBaseInformation reads it at
        // the current base level.
        tmpLevelCapRange = BaseSystem.Instance.LevelCapRange[index+1];
        string levelCapRange =tmpLevelCapRange[0]+"-"+ tmpLevelCapRange[1];
        harLvCapRang.text = levelCapRange;
        count.text = BaseSystem.Instance.BaseDataConfigInfo[index].BattleNumLimit.ToString();
        // SuperMineProfits is a fraction here, so 0.15 shows as "15%".
        result.text = (BaseSystem.Instance.BaseDataConfigInfo[index].SuperMineProfits*100).ToString("0") + "%";
        // EnemyBoss is a list of bossGos indices joined by '_'. For example, "1_3" shows bossGos 1
        // and 3 alongside bossGos 0. int.Parse throws on any non-numeric part.
        string[] intArr = BaseSystem.Instance.BaseDataConfigInfo[index].EnemyBoss.Split('_');

        bossGos[0].SetActive(true);
        for (int i = 1; i < bossGos.Length; i++)
        {
            bossGos[i].SetActive(false);
        }

        for (int j = 0; j < intArr.Length; j++)
        {
            int bossType = int.Parse(intArr[j]);
            Debug.LogError(String.Format("Boss 类型：{0}", bossType));
            bossGos[bossType].SetActive(true);
        }
    }
}
