/*
 * Shows the task list popup. Tween rebuilds the tasks through TaskManager, hands them to the
 * infinite list renderer, scales the two panels up one after the other, scrolls to the top and
 * restacks the canvases. Display continues SuperMineGuideTip's task guide once. Cloce checks the
 * tasks, scales the panels down and closes the form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SUIFW;
using UnityEngine.EventSystems;
using GameFramework;
public class TaskUIForm : BaseUIForm
{
    private static TaskUIForm _instance = null;
    public static TaskUIForm Current
    {
        get
        {
            return _instance;
        }
    }
    private TaskUIForm() { }

    #region 成员变量
    public Transform bg;
    public Transform bg1;
    public GameObject item;
    public UnityEngine.UI.Button closeBtn;
    public Transform itemParent;
    public ScrollRect scrollRect; //任务滑动列表
    public DynamicInfinityListRenderer m_Dl;
    private bool flag_1;
    private bool flag_2;
    public bool Lock = false;
    List<int> orders = new List<int>();//记录canvas的首个Order
    #endregion

    #region 生命周期
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        //一定要设置，UI窗体的脚本，当前的window的属性是类型是什么?
        CurrentUIType.UIForms_Type = UIFormType.PopUp;

        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        // The renderer gets its select handler here, before SetData can give it any data.
        m_Dl.InitRendererList(OnSelectHandler, null);

    }
    void OnEnable()
    {

    }
    void OnDisable()
    {
    }
    public override void Display()
    {
        base.Display();

        // Runs at most once per saved PlayerPrefs flag, and only after the menu click has moved
        // the guide to step 1. It closes the guide panel, points the hand at the task get button
        // and shows only the third task mask.
        if (SuperMineGuideTip.Instance.IsTaskGuide && SuperMineGuideTip.Instance.m_task == 1 && PlayerPrefs.GetInt("FirstEnterTask0", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstEnterTask0", 1);
            SuperMineGuideTip.Instance.ShowOrHideGuideTip(false, null, MainMenuGuideType.Task);
            SuperMineGuideTip.Instance.StartCoroutine(SuperMineGuideTip.Instance.MoveHand(SuperMineGuideTip.Instance.m_tfTaskGetButton));
            SuperMineGuideTip.Instance.m_goTaskMasks[0].SetActive(false);
            SuperMineGuideTip.Instance.m_goTaskMasks[1].SetActive(false);
            SuperMineGuideTip.Instance.m_goTaskMasks[2].SetActive(true);
            // Lock makes Update turn vertical scrolling off every frame, which keeps the list from
            // scrolling.
            Lock = true;

            Debug.LogError("AAAAAAAAAAAAAAAAAA");
        }
    }
    public void SetTasks()
    {
    }
    public void SetData()
    {
        m_Dl.SetDataProvider(TaskManager.Instance.tasks);
    }
    void OnSelectHandler(DynamicInfinityItem item)
    {
        print("on select " + item.ToString());
    }
    #endregion

    #region 外部调用
    void Start()
    {
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }

    IEnumerator RollBACK()
    {
        // Waits one frame before setting the scroll position; 1 is the top of a vertical
        // ScrollRect.
        yield return 0;
        scrollRect.verticalNormalizedPosition = 1f;
    }
    void Update()
    {
        if (Lock)
        {
            scrollRect.vertical = false;
        }
    }

    public void Tween()
    {
        MainUIForm.Current.Top(true);
        TaskManager.Instance.SetTasks();
        SetData();
        bg.localScale = Vector3.zero;
        bg1.localScale = Vector3.zero;
        bg1.DOScale(1, 0.25f).OnComplete(delegate
        {
            bg.DOScale(1, 0.25f);
        });
        StartCoroutine(RollBACK());


        // The first call saves each canvas's base sortingOrder, and later calls add orderInLayer *
        // 10 to the saved values, so the offset is applied only once.
        bool isfirst = false;
        int _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        TransformUtils.SetAllComponentItem<Canvas>(transform, (Canvas canvas) =>
        {
            int order = 0;
            if (isfirst)
            {
                order = canvas.sortingOrder;
                orders.Add(order);
                canvas.sortingOrder = order + orderInLayer * 10;
            }
            else
            {
                order = orders[_index];
                canvas.sortingOrder = order + orderInLayer * 10;
                _index++;
            }
        });
    }

    void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        TaskManager.Instance.TestingTask();
        bg.DOScale(0, 0.25f).OnComplete(delegate
        {
            bg1.DOScale(0, 0.25f).OnComplete(delegate
            {
                CloseUIForm();
            });
        });
        // The guide hand is hidden at once, without waiting for the scale-down.
        SuperMineGuideTip.Instance.HideHand();
    }
    #endregion
}
