/*
 * Draws one task row in a scrolling list whose items are reused. OnRenderer reads the task index
 * from mData and looks the task up in TaskManager.tasks. It calls Set to hide every optional
 * widget, then fills the localized text, font, reward icon and progress through IsComplete. The
 * task kind is matched by Contains on type strings, and the first check that matches wins.
 * Claiming pays the reward at once and slides the row away. When the slide ends, it writes the
 * claimed state into ArchiveManager or GameControl for that kind, then rebuilds the task list and
 * the task UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class TaskItemRender : DynamicInfinityItem
{
    /// <summary>
    /// Copies of the current task as strings, shown in the Inspector. The shown code only writes
    /// them, in OnRenderer.
    /// </summary>
    [Header("任务ID")]
    public string m_taskid;
    [Header("任务类型")]
    public string m_taskType;
    [Header("任务条件1")]
    public string m_taskcondition1;
    [Header("任务条件2")]
    public string m_taskcondition2;
    [Header("任务奖励类型")]
    public string m_taskRewardType;
    [Header("任务奖励数量")]
    public string m_taskRewardCount;
    [Header("任务描述")]
    public string m_taskDescribe;

    public Text describe;                   //任务描述
    public Button shareBtn;                 //分享按钮
    public GameObject _bar;                 //条
    public Image bar;                       //任务条
    public Text barText;                    //任务进度
    public Image reward;                    //奖励图片
    public Text rewardCount;                //奖励数量
    public GameObject rewardBg;             //奖励背景
    public Button claimBtn;                 //领取按钮

    public Sprite Diamonds;                //钻石图片
    public Sprite Coin;                    //金币图片
    public GameObject coinEff;             //金币闪光
    public GameObject diamondsEff;         //钻石闪光
    public GameObject _diamondsEff;         //钻石闪光

    /// <summary>
    /// id is the index into TaskManager.tasks. OnRenderer sets it, and ClaimOnClick uses it to find
    /// the task again.
    /// </summary>
    private Task task = new Task();
    private int id = 0;
    public Font m_iniFont;

    public void Awake()
    {
        // Keeps the prefab's own font so a reused row can go back to it after a Chinese font was
        // applied.
        m_iniFont = describe.font;
    }

    void Start()
    {
        // Listeners are added once. Reused rows keep them, and the handlers read whatever id was
        // last rendered.
        shareBtn.onClick.AddListener(ShareOnClick);
        claimBtn.onClick.AddListener(ClaimOnClick);
    }

    /// <summary>
    /// 分享按钮响应
    /// </summary>
    private void ShareOnClick()
    {
        Debug.LogError("分享FaceBook");

        // The share is only started while TaskFB is below 1. The task list and UI are refreshed
        // either way.
        if (ArchiveManager.TaskFB < 1)
            GameMain.GameEntry.MyFaceBookComponent.ShareFaceBook();
        TaskManager.Instance.SetTasks();
        TaskUIForm.Current.SetData();
    }

    /// <summary>
    /// 领取
    /// </summary>
    private void ClaimOnClick()
    {
        Debug.LogError("000000000000000");

        // Guide step: the first claim made during the task guide ends the guide. The PlayerPrefs
        // flag makes this happen only once. The step hides the mask and hand and unlocks the list
        // so it can scroll again.
        if (SuperMineGuideTip.Instance.IsTaskGuide)
        {
            if (PlayerPrefs.GetInt("FirstEnterTask1", 0) == 0)
            {

                PlayerPrefs.SetInt("FirstEnterTask1", 1);
                SuperMineGuideTip.Instance.m_goTaskMasks[2].SetActive(false);
                SuperMineGuideTip.Instance.HideHand();
                SuperMineGuideTip.Instance.IsTaskGuide = false;
                SuperMineGuideTip.IsGuide = false;

                TaskUIForm.Current.Lock = false;

                TaskUIForm.Current.scrollRect.vertical = true;//短暂解锁这个东西
                Debug.LogError("11111111111111111");
            }

        }
        // The local task hides the field and is read again by id, so the claim uses the current
        // list entry.
        Task task = TaskManager.Instance.tasks[id];
        // The button hides at once, so a second tap during the slide pays nothing; OnRenderer
        // shows it again on a row whose task is done.
        claimBtn.gameObject.SetActive(false);
        //设置收益（类型）
        if (task.rewardType == 0)
        {
            // Coins are added through CalculatorUtil as a string, while diamonds are added as a
            // plain number.
            ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, task.rewardCount.ToString());
            GetAnimationManager.instance.GetCoinAnimation(TaskUIForm.Current);
        }
        else if (task.rewardType == 1)
        {
            ArchiveManager.Diamonds += task.rewardCount;
            GetAnimationManager.instance.GetDiamondAnimation(TaskUIForm.Current);
        }
        // The money display is updated before the slide, so the new total shows at once.
        MainUIForm.Current.UpdateMoney();

        // The row slides 250 units right in 0.25 s. Only after that does the task's state change,
        // so the list does not redraw this row under the moving animation.
        transform.DOLocalMoveX(250, 0.25f).OnComplete(() =>
        {
            if (task.type.Contains("1_3"))
            {
                // TaskFB counts claimed share tasks. IsComplete needs it to equal condition1
                // exactly.
                ArchiveManager.TaskFB++;
            }
            else if (task.type.Contains("0_1"))
            {
                // Setting a daily counter to -1 stops its check from passing again. Login needs
                // DailyLogin == 0, and a counter of -1 is below any target of 0 or more.
                ArchiveManager.DailyLogin = -1;
            }
            else if (task.type.Contains("0_2"))
            {
                ArchiveManager.SynthesisCount = -1;
            }
            else if (task.type.Contains("0_3"))
            {
                ArchiveManager.VideoCount = -1;
            }
            else if (task.type.Contains("0_4"))
            {
                ArchiveManager.SuperMinesOne = -1;
            }
            else if (task.type.Contains("1_0"))
            {
                // Adds an entry with this task's two conditions, marked done, to GameControl's
                // list of finished type 1_0 tasks.
                Task1_0 task1_0 = new Task1_0()
                {
                    condition1 = task.condition1,
                    condition2 = task.condition2,
                    IsComplete = true,
                };
                GameControl.Instance.task1_0s.Add(task1_0);
            }
            else if (task.type.Contains("1_1"))
            {
                // Stores the target just reached as the number received.
                ArchiveManager.ReceiveSuperMinesCount = task.condition1;
            }
            else if (task.type.Contains("1_2"))
            {
                ArchiveManager.ReceiveBossCount = task.condition1;
            }
            // Runs last, so the rebuilt list reflects the counters written above.
            TaskManager.Instance.SetTasks();
            TaskUIForm.Current.SetData();
        });
        // The guide hand is hidden on every claim, not only the first.
        SuperMineGuideTip.Instance.HideHand();
    }

    void Update()
    {

    }

    /// <summary>
    /// Called when the list gives this reused row new data. mData must turn into text that parses
    /// as an int index.
    /// </summary>
    protected override void OnRenderer()
    {
        base.OnRenderer();
        //获得id
        id = int.Parse(mData.ToString());

        // Set runs next so nothing from the task this row showed before stays visible.
        task = TaskManager.Instance.tasks[id];

        //设置任务条件内容
        Set();
        string value = CustomParseLanguage.GetLanguage(task.describe);
        // A result of "?" means no translation was found, so the key is logged.
        if (value == "?")
            Debug.LogError(task.describe);
        m_taskid = task.id.ToString();
        m_taskType = task.type;
        m_taskcondition1 = task.condition1.ToString();
        m_taskcondition2 = task.condition2.ToString();
        m_taskRewardCount = task.rewardCount.ToString();
        m_taskRewardType = task.rewardType.ToString();
        m_taskDescribe = task.describe;
        //设置任务描述
        value = string.Format(value, m_taskcondition1, m_taskcondition2);
        // The translated text is a format string. {0} and {1} take condition1 and condition2, so
        // "{0}" with a target of 20 reads "20".
        describe.text = value;
        // The font follows the system language. Any language other than Chinese falls back to the
        // font saved in Awake.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            describe.font = GameMain.GameEntry.OtherData.ChineseSimplifiedFont;
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            describe.font = GameMain.GameEntry.OtherData.ChineseTraditionalFont;
        else describe.font = m_iniFont;
        //设置收益（类型）
        if (task.rewardType == 0)
            reward.sprite = Coin;
        else reward.sprite = Diamonds;
        rewardCount.text = task.rewardCount.ToString();
        // Share tasks get the share button, and every other kind gets the progress bar.
        if (task.type.Contains("1_3"))
        {
            shareBtn.gameObject.SetActive(true);
        }
        if (!task.type.Contains("1_3"))
        {
            _bar.SetActive(true);
        }
        //判断是否达到要求
        if (IsComplete())
        {
            // A finished task lights the effect that matches its reward, shows the claim button
            // and fills the bar. An unfinished one shows the plain reward background instead.
            if (task.rewardType == 0)
                coinEff.SetActive(true);
            else if (task.rewardType == 1)
                diamondsEff.SetActive(true);

            claimBtn.gameObject.SetActive(true);
            bar.fillAmount = 1f;
        }
        else
        {
            rewardBg.SetActive(true);
        }
    }

    /// <summary>
    /// 判断是否要求
    /// </summary>
    private bool IsComplete()
    {
        // Each branch compares a saved counter with condition1 and writes "done/target", with the
        // done part colored. When not finished it fills the bar by the ratio: a count of 3 against
        // 10 gives 0.3 and "3/10". The float casts keep the ratio from becoming 0.
        bool ret = false;
        //判断类型
        //-------登录
        if (task.type.Contains("0_1"))
        {
            // Login is the only kind that checks a flag, not a count: 0 means done, and the text
            // shows the full target.
            if (ArchiveManager.DailyLogin == 0)
            {
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
                ret = true;
            }
            else
            {
                bar.fillAmount = 0;
                barText.text = "<color=#ffe65a>0</color>" + "/" + task.condition1;
            }
        }
        //-------合成
        else if (task.type.Contains("0_2"))
        {
            if (task.condition1 <= ArchiveManager.SynthesisCount)
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)ArchiveManager.SynthesisCount / (float)task.condition1;
                barText.text = "<color=#ffe65a>" + ArchiveManager.SynthesisCount + "</color>" + "/" + task.condition1;
            }
        }
        //观看视频
        else if (task.type.Contains("0_3"))
        {
            if (task.condition1 <= ArchiveManager.VideoCount)
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)ArchiveManager.VideoCount / (float)task.condition1;
                barText.text = "<color=#ffe65a>" + ArchiveManager.VideoCount + "</color>" + "/" + task.condition1;
            }

        }
        //领取超时空矿石
        else if (task.type.Contains("0_4"))
        {
            if (task.condition1 <= ArchiveManager.SuperMinesOne)
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)ArchiveManager.SuperMinesOne / (float)task.condition1;
                barText.text = "<color=#ffe65a>" + ArchiveManager.SuperMinesOne + "</color>" + "/" + task.condition1;
            }
        }
        //领取次数
        else if (task.type.Contains("1_0"))
        {
            // For type 1_0, condition2 picks what GameControl checks and condition1 is the target.
            if (GameControl.Instance.IsComplete(task.condition2, task.condition1))
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)GameControl.Instance.QueryTimes(task.condition2) / task.condition1;
                barText.text = "<color=#ffe65a>" + GameControl.Instance.QueryTimes(task.condition2) + "</color>" + "/" + task.condition1;
            }
        }
        //超级任务
        else if (task.type.Contains("1_1"))
        {
            if (task.condition1 <= ArchiveManager.SuperMinesCount)
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)ArchiveManager.SuperMinesCount / (float)task.condition1;
                barText.text = "<color=#ffe65a>" + ArchiveManager.SuperMinesCount + "</color>" + "/" + task.condition1;
            }
        }
        //boss
        else if (task.type.Contains("1_2"))
        {
            if (task.condition1 <= ArchiveManager.BossCount)
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)ArchiveManager.BossCount / (float)task.condition1;
                barText.text = "<color=#ffe65a>" + ArchiveManager.BossCount + "</color>" + "/" + task.condition1;
            }
        }
        else if (task.type.Contains("1_3"))
        {
            // Unlike the other kinds, this needs exact equality, so a count past the target no
            // longer counts as done.
            if (task.condition1 == ArchiveManager.TaskFB)
            {
                ret = true;
                barText.text = "<color=#ffe65a>" + task.condition1 + "</color>" + "/" + task.condition1;
            }
            else
            {
                bar.fillAmount = (float)ArchiveManager.TaskFB / (float)task.condition1;
                barText.text = "<color=#ffe65a>" + ArchiveManager.TaskFB + "</color>" + "/" + task.condition1;
            }
        }
        return ret;
    }

    /// <summary>
    /// Hides every optional widget. OnRenderer then turns back on only those the current task
    /// needs.
    /// </summary>
    private void Set()
    {
        shareBtn.gameObject.SetActive(false);
        _bar.SetActive(false);
        rewardBg.SetActive(false);
        claimBtn.gameObject.SetActive(false);
        coinEff.SetActive(false);
        diamondsEff.SetActive(false);
    }
}
