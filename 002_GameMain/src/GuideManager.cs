/*
 * Runs the tutorial guides. Init groups the TableGuide rows by id into step lists, loads which
 * guides have already fired, restores the saved guide and step, and hooks up UI input and game
 * events. While curGuideId is above zero, UtilsUGUI lets only the two highlighted objects respond,
 * and clicks on the first one go to GuideTrigger. Game events also go to GuideTrigger, which
 * starts a guide or advances the current one. Advancing goes through ToNext, which stops the guide
 * once no step exists at the new index. GuideHandler performs each step and writes the highlighted
 * objects back here.
 */
using GameMain;
using System;
using System.Collections.Generic;
using SUIFW;
using UnityEngine;
public class GuideManager : MonoBehaviour
{
    private static GuideManager _inst;

    public GameObject guildingGo;
    public GameObject guildingGo2;
    public int curGuideId;  //当前引导ID
    public int curStep; //当前引导步骤

    public Dictionary<int, Guide> guides; //引导实例，通过引导ID区分每组引导
    public Dictionary<string, BaseUIForm> guideWindows; //引导依赖的窗口实例
    /// <summary>
    /// Maps a guide id to 1 once it has fired and 0 otherwise; it is loaded only when isTriggerOnce
    /// is set.
    /// </summary>
    private Dictionary<int, int> guideStatus;

    /// <summary>
    /// Expects a scene object named GameControl; adds the component to it when none is attached.
    /// </summary>
    public static GuideManager instance
    {
        get
        {
            if (_inst == null)
            {
                _inst = GameObject.Find("GameControl").GetComponent<GuideManager>();
                if (_inst == null)
                {
                    _inst = GameObject.Find("GameControl").AddComponent<GuideManager>();
                }
            }
            return _inst;
        }
    }

    /// <summary>
    /// When true, each guide can start only once; guideStatus tracks this and UtilsTableData stores
    /// it.
    /// </summary>
    bool isTriggerOnce = true;

    //每个步骤对应的引导实例   
    GuideHandler handler;
    GuideTrigger trigger;

    private string guideStatusKey = "guideStatus";

    bool isInit;

    private GuideManager()
    {
    }

    /// <summary>
    /// A guide id of 0 means no guide is running; StopGuide sets it back to 0.
    /// </summary>
    public bool IsGuiding { get { return this.curGuideId > 0; } }

    public void Init(bool _isTriggerOnce = true)
    {
        // Init runs once, and later calls return immediately, so the flag from the first call
        // stays in effect.
        if (isInit)
        {
            return;
        }

        this.isTriggerOnce = _isTriggerOnce;
        isInit = true;
        guides = new Dictionary<int, Guide>();

        initGuideWindow();

        // Rows are appended in table order, so a step's index is its position among the rows with
        // the same id.
        UtilsCollections.ListDoSomething(TableGuideList.inst.list, (tg, ind) =>
        {
            if (!guides.ContainsKey(tg.id))
            {
                guides[tg.id] = new Guide();
                guides[tg.id].steps = new List<TableGuide>();
            }
            guides[tg.id].steps.Add(tg);
        });

        if (isTriggerOnce)
        {
            // Guides missing from the saved status start at 0, so every guide has an entry.
            guideStatus = UtilsTableData.GetIntIntDatasFromCache(guideStatusKey);
            UtilsCollections.DicDoSomething(guides, (k, v) =>
            {
                if (!guideStatus.ContainsKey(k))
                {
                    guideStatus[k] = 0;
                }
            });
        }

        handler = new GuideHandler(this);
        trigger = new GuideTrigger(this);

        // Restores the id and step written by Save; CheckContinueGuide can then resume that guide.
        this.curGuideId = PlayerPrefs.GetInt(SAVE_KEY_ID);
        this.curStep = PlayerPrefs.GetInt(SAVE_KEY_STEP);

        // While a guide runs, only the two highlighted objects accept input and everything else is
        // blocked.
        UtilsUGUI.CanControl = (_go) =>
        {
            return !this.IsGuiding || _go == guildingGo || _go == guildingGo2;
        };

        // A click on the primary target is passed to GuideTrigger with the current step's handle
        // type, and GuideTrigger decides whether to advance.
        UtilsUGUI.OnClickGo = (_go) =>
        {
            if (IsGuiding && this.guildingGo == _go)
            {
                var curStep = GetGuideStep(this.curGuideId, this.curStep);
                if (curStep != null)
                {
                    GuideType.HandleType handleType = (GuideType.HandleType)curStep.handle_type;
                    trigger.HandleTrigger(handleType);
                }
            }
        };

        // These two events call ToNext directly, without the IsGuiding check that CheckToNext
        // makes.
        EventDispatcher.AddListener(GuideUIForm.Current.TalkWindowHideEvent, (param) =>
        {
            ToNext();
        });

        EventDispatcher.AddListener(GuideUIForm.Current.GuideTxtClickEvent, (param) =>
        {
            ToNext();
        });

        EventDispatcher.AddListener(OnActorEnterBattle, (param) =>
        {
            this.CheckTriggerGuide(GuideType.TriggerType.EnterMine, param + "");
        });

        EventDispatcher.AddListener(OnEnterBossBattle, (param) =>
       {
           this.CheckTriggerGuide(GuideType.TriggerType.EnterBossBattle, param + "");
       });

        EventDispatcher.AddListener(OnEndBossBattle, (param) =>
        {
            this.CheckTriggerGuide(GuideType.TriggerType.CrossBossBattle, param + "");
        });


        EventDispatcher.AddListener(OnCombineThing, (param) =>
        {
            this.CheckTriggerGuide(GuideType.TriggerType.CombineSuccess, param + "");
        });

        EventDispatcher.AddListener(OnSliderEnd, (param) =>
        {
            this.CheckTriggerGuide(GuideType.TriggerType.SliderEnd, param + "");
        });

        EventDispatcher.AddListener(OnUpgradeAndClose, (param) =>
        {
            // This listener ignores the event parameter and passes the archive's highest car level
            // as the trigger value.
            instance.CheckTriggerGuide(GuideType.TriggerType.UpgradeLvl, ArchiveManager.CarCurrentMaxLv + "");
        });
    }
    /// <summary>
    /// 立刻停止引导
    /// </summary>
    public void StopGuide()
    {
        // Only the guide id is cleared; curStep keeps its value until the next StartGuide
        // overwrites it.
        curGuideId = 0;
        if (UIManager.GetInstance().IsWindowShowing<GuideUIForm>())
        {
            UIManager.GetInstance().CloseUIForms("GuideUIForm");
        }
    }

    public void HideGuideWindow()
    {
        if (UIManager.GetInstance().IsWindowShowing<GuideUIForm>())
        {
            UIManager.GetInstance().CloseUIForms("GuideUIForm");
        }
    }

    public void CheckContinueGuide()
    {
        if (IsGuiding)
        {
            var curStep = GetCurGuide();
            if (curStep == null)
            {
                StopGuide();
                return;
            }
            // Resumes from the current step's breakBack index, so a table row can send a resumed
            // guide back to an earlier step; if no current step is found, the guide stops.
            this.curStep = curStep.breakBack;
            StartGuide();
        }
    }

    public TableGuide GetCurGuide()
    {
        if (IsGuiding)
        {
            return GetGuideStep(curGuideId, curStep);
        }
        return null;
    }

    public GuideType.HandleType GetCurGuideType()
    {
        var step = GetCurGuide();
        if (step == null)
        {
            return GuideType.HandleType.None;
        }
        return (GuideType.HandleType)step.handle_type;
    }

    public bool IsTrigged(int guideId)
    {
        // Always false when isTriggerOnce is off, so guides can then start repeatedly.
        return this.isTriggerOnce && this.guideStatus.GetByKey(guideId) == 1;
    }

    public void TokenTrigged(int guideId)
    {
        if (this.isTriggerOnce && this.guideStatus != null)
        {
            // Marks the guide as fired and writes the whole status table to storage on each call.
            this.guideStatus[guideId] = 1;
            UtilsTableData.SaveDatas(guideStatusKey, this.guideStatus);
        }
    }

    public void CheckTriggerGuide(GuideType.TriggerType triggerType, string trigger1 = "", string trigger2 = "")
    {
        if (this.trigger != null)
        {
            this.trigger.CheckTriggerGuide(triggerType, trigger1, trigger2);
        }
    }

    public void CheckToNext()
    {
        Debug.LogError("CheckToNext");
        if (IsGuiding)
        {
            ToNext();
        }
    }

    public void StartGuide(int gId, int step)
    {
        this.curGuideId = gId;
        this.curStep = step;
        StartGuide();
    }
    //开始启动引导
    private void StartGuide(TableGuide gstep = null)
    {
        if (gstep == null)
        {
            // With no step given, the step at curGuideId and curStep is loaded.
            gstep = GetGuideStep(curGuideId, curStep);
        }

        // The guide also stops when it is guide 2 and the archive's IsVip string equals "true".
        if (gstep == null
            || gstep.id == 2 && ArchiveManager.IsVip.Equals("true"))
        {
            StopGuide();
            return;
        }
        handler.HandleGuide(gstep);
    }

    public TableGuide GetNext()
    {
        // Reads the following step without moving curStep; GuideTrigger compares its trigger
        // fields with incoming events.
        return GetGuideStep(curGuideId, curStep + 1);
    }

    public Guide GetGuide(int id)
    {
        return guides.GetByKey(id);
    }

    /// <summary>
    /// Returns null for an unknown guide id; the step is looked up by list position, and ToNext
    /// treats a null result as the end of the guide.
    /// </summary>
    public TableGuide GetGuideStep(int id, int step)
    {
        var _guide = GetGuide(id);
        if (_guide == null)
        {
            return null;
        }

        if (id == 3 && step == 2)
            Debug.Log("=====");
        return _guide.steps.GetByIndex(step);
    }

    public BaseUIForm GetGuideWindow(string winName)
    {
        // The window entry is refreshed through AddGuideWindow first; the result is null when no
        // window is registered under winName.
        AddGuideWindow(winName);
        if (guideWindows.ContainsKey(winName))
        {
            return guideWindows[winName];
        }
        return null;
    }

    private void AddGuideWindow(string winName)
    {
        GuideExtendsWrap.AddGuideWindow(winName);
        if (guideWindows.ContainsKey(winName))
        {
            ReWindow(guideWindows[winName]);
        }
    }

    #region 私有方法

    private void ToNext()
    {
        curStep++;
        var gs = GetGuideStep(curGuideId, curStep);
        if (gs == null)
        {
            StopGuide();
            return;
        }
        StartGuide(gs);
    }

    private void ReWindow(BaseUIForm win)
    {
        // A registered window that is inactive in the hierarchy is told to hide and removed from
        // UIManager's list of current forms.
        if (!win.gameObject.activeInHierarchy)
        {
            win.Hiding();
            for (int i = 0; i < UIManager.GetInstance()._StaCurrentUIForms.Count; i++)
            {
                if (UIManager.GetInstance()._StaCurrentUIForms[i] == win)
                {
                    UIManager.GetInstance()._StaCurrentUIForms.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Event names used with EventDispatcher; Init listens to all of them except
    /// OnEndBossBattleUnOpenWin.
    /// </summary>
    public const string OnCombineThing = "OnCombineThing";
    public const string OnUpgradeAndClose = "OnClosePage_NewRole";
    public const string OnActorEnterBattle = "OnActorEnterBattle";
    public const string OnEnterBossBattle = "OnEnterBossBattle";
    public const string OnEndBossBattle = "OnEndBossBattle";
    public const string OnEndBossBattleUnOpenWin = "OnEndBossBattleUnOpenWin";
    public const string OnSliderEnd = "OnSliderEnd";


    /// <summary>
    /// Keys are prefixed with the product name, so each product's saved progress is kept under its
    /// own key.
    /// </summary>
    string SAVE_KEY_ID { get { return Application.productName + "_GUIDE_ID"; } }
    string SAVE_KEY_STEP { get { return Application.productName + "_GUIDE_SETP"; } }

    public void Save()
    {
        PlayerPrefs.SetInt(SAVE_KEY_ID, curGuideId);
        PlayerPrefs.SetInt(SAVE_KEY_STEP, curStep);
    }

    private void initGuideWindow()
    {
        guideWindows = new Dictionary<string, BaseUIForm>();
    }

    #endregion

}

/// <summary>
/// 引导数据
/// </summary>
public class Guide
{
    /// <summary>
    /// 引导id
    /// </summary>
    public int id;
    /// <summary>
    /// 引导步骤
    /// </summary>
    public List<TableGuide> steps;
}
