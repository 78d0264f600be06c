/*
 * Drives the main menu guide for three steps: super miner, task and turntable, each with its own
 * stack of masks. ShowOrHideGuideTip picks the step, sets the text and starts ShowAnimation. When
 * opening, ShowAnimation slides the character and the task panel in from x = -800 and only then
 * enables m_btnTask; when closing, it hides every mask and the hand and slides them out.
 * OnClickedTask swaps the step's first mask for its second and calls MoveHandTo, which runs
 * MoveHand toward that step's target. The panel slide and the hand animation each keep one running
 * coroutine, in m_coroutine0 and m_coroutine1. m_task and IsTaskGuide are also read by the task
 * form.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SUIFW;

public class SuperMineGuideTip : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to run Awake; other forms reach the guide through it.
    /// </summary>
    public static SuperMineGuideTip Instance
    {
        get;
        private set;
    }

    public Text m_txtTask;
    public GameObject m_goMask;
    public GameObject m_goMan;
    public GameObject m_goTask;
    public GameObject m_goHand;

    public Transform m_tfSuperMiner;
    public Transform m_tfSuperMinerButton;

    public Transform m_tfTask;
    public Transform m_tfTaskGetButton;

    public Transform m_tfTurnTable;
    public Transform m_tfTuranTableAdmobButton;

    public Button m_btnTask;

    public Coroutine m_coroutine;
    private Coroutine m_coroutine0;
    private Coroutine m_coroutine1;

    /// <summary>
    /// Set to true whenever a guide is shown; nothing in this class sets it back.
    /// </summary>
    public static bool IsGuide = false;

    public bool IsTurnTableGuide { get; set; }
    public bool IsTaskGuide { get; set; }


    public GameObject[] m_goSuperMineMasks;
    public GameObject[] m_goTaskMasks;
    public GameObject[] m_goTurnTableMasks;
    /// <summary>
    /// Set by the last ShowOrHideGuideTip call; it decides what OnClickedTask does.
    /// </summary>
    public MainMenuGuideType m_currentGuideType;

    //任务遮罩点击次数
    public int m_task = 0;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickedTask()
    {
        // SuperMiner and TurnTable restart the hand on every click. Task advances only once, from
        // m_task 0 to 1, so further clicks leave the running hand alone.
        switch (m_currentGuideType)
        {
            case MainMenuGuideType.SuperMiner:
                m_goSuperMineMasks[0].SetActive(false);
                m_goSuperMineMasks[1].SetActive(true);
                MoveHandTo(MainMenuGuideType.SuperMiner);
                break;

            case MainMenuGuideType.Task:
                if (m_task == 0)
                {
                    m_goTaskMasks[0].SetActive(false);
                    m_goTaskMasks[1].SetActive(true);
                    MoveHandTo(MainMenuGuideType.Task);
                    m_task = 1;
                }
                break;
            case MainMenuGuideType.TurnTable:
                MoveHandTo(MainMenuGuideType.TurnTable);
                m_goTurnTableMasks[0].SetActive(false);
                m_goTurnTableMasks[1].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// value true opens the guide for type, and false closes it. The panel button stays disabled
    /// until the opening slide ends. For Task and TurnTable, a fixed localized line replaces the
    /// task text, so the task argument only shows for the other types.
    /// </summary>
    public void ShowOrHideGuideTip(bool value, string task = null, MainMenuGuideType type = MainMenuGuideType.SuperMiner)
    {
        if (value)
        {
            IsGuide = true;
        }
        m_currentGuideType = type;
        m_btnTask.interactable = false;
        if (task != null)
        {
            m_txtTask.text = CustomParseLanguage.GetLanguage(task);
        }
        // Stops the previous slide and any stored hand loop before the new slide starts, so an
        // older coroutine does not keep moving these objects.
        if (m_coroutine0 != null)
        {
            StopCoroutine(m_coroutine0);
        }
        if (m_coroutine1 != null)
        {
            StopCoroutine(m_coroutine1);
        }
        switch (type)
        {
            case MainMenuGuideType.SuperMiner:
                m_coroutine0 = StartCoroutine(ShowAnimation(value, m_tfSuperMiner, type));
                if (value)
                {
                    m_goSuperMineMasks[0].SetActive(true);
                }
                break;

            case MainMenuGuideType.Task:
                // Resets the click step, so the next OnClickedTask moves from the first task mask
                // to the second.
                m_task = 0;
                if (value)
                {
                    IsTaskGuide = value;
                    m_goTaskMasks[0].SetActive(true);
                }
                m_coroutine0 = StartCoroutine(ShowAnimation(value, m_tfTask, type));
                m_txtTask.text = CustomParseLanguage.GetLanguage("Missions have been unlocked");
                break;

            case MainMenuGuideType.TurnTable:
                if (value)
                {
                    IsTurnTableGuide = value;
                    m_goTurnTableMasks[0].SetActive(true);
                }
                m_coroutine0 = StartCoroutine(ShowAnimation(value, m_tfTurnTable, type));
                m_txtTask.text = CustomParseLanguage.GetLanguage("Lucky Wheel has been unlocked");
                break;

            default:
                m_coroutine0 = StartCoroutine(ShowAnimation(value, null, type));
                break;
        }
    }

    IEnumerator ShowAnimation(bool open, Transform tf, MainMenuGuideType type)
    {
        // All three objects are turned on even when closing, so the slide-out is visible; the last
        // lines then set them to match open.
        m_goMask.SetActive(true);
        m_goMan.SetActive(true);
        m_goTask.SetActive(true);
        float percent = 0;
        float startTime = Time.time;
        if (!open)
        {
            for (int i = 0; i < m_goSuperMineMasks.Length; i++)
            {
                m_goSuperMineMasks[i].SetActive(false);
            }
            for (int i = 0; i < m_goTaskMasks.Length; i++)
            {
                m_goTaskMasks[i].SetActive(false);
            }
            for (int i = 0; i < m_goTurnTableMasks.Length; i++)
            {
                m_goTurnTableMasks[i].SetActive(false);
            }
        }
        if (open)
        {
            Vector3 startPosition = new Vector3(-800, 0, 0);
            Vector3 endPosition = new Vector3(0, 0, 0);
            switch (type)
            {
                case MainMenuGuideType.SuperMiner:
                    break;

                case MainMenuGuideType.Task:
                    endPosition = new Vector3(-100, 0, 0);
                    break;

                case MainMenuGuideType.TurnTable:
                    break;
            }
            while (percent < 1)
            {
                // percent is elapsed time over 0.3 s. Vector3.Lerp clamps it, so a last frame at
                // 0.33 s (percent 1.1) still lands exactly on endPosition.
                percent = (Time.time - startTime) / 0.3f;
                m_goMan.transform.localPosition = Vector3.Lerp(startPosition, endPosition, percent);
                yield return 0;
            }
            percent = 0;
            startTime = Time.time;
            // The task panel starts its 0.5 s slide only after the character's 0.3 s slide has
            // ended.
            while (percent < 1)
            {
                percent = (Time.time - startTime) / 0.5f;
                m_goTask.transform.localPosition = Vector3.Lerp(startPosition, endPosition, percent);
                yield return 0;
            }
            m_btnTask.interactable = true;
        }
        else
        {
            // Closing hides the hand and puts it back at its parent's origin, where MoveHand
            // starts.
            m_goHand.SetActive(false);
            m_goHand.transform.localPosition = Vector3.zero;
            while (percent < 1)
            {
                percent = (Time.time - startTime) / 0.3f;
                m_goMan.transform.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(-800, 0, 0), percent);
                m_goTask.transform.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(-800, 0, 0), percent);
                yield return 0;
            }
        }
        m_goMask.SetActive(open);
        m_goMan.SetActive(open);
        m_goTask.SetActive(open);
    }

    public void MoveHandTo(MainMenuGuideType type)
    {
        switch (type)
        {
            case MainMenuGuideType.SuperMiner:
                if (m_coroutine1 != null)
                {
                    StopCoroutine(m_coroutine1);
                }
                m_coroutine1 = StartCoroutine(MoveHand(m_tfSuperMinerButton));
                break;
            case MainMenuGuideType.Task:
                if (m_coroutine1 != null)
                {
                    StopCoroutine(m_coroutine1);
                }
                m_coroutine1 = StartCoroutine(MoveHand(m_tfTask));
                break;
            case MainMenuGuideType.TurnTable:
                if (m_coroutine1 != null)
                {
                    StopCoroutine(m_coroutine1);
                }
                m_coroutine1 = StartCoroutine(MoveHand(m_tfTurnTable));
                break;
        }
    }

    /// <summary>
    /// Hides the hand at once and stops the stored hand loop; the hand's scale stays wherever the
    /// pulse stopped.
    /// </summary>
    public void HideHand()
    {
        m_goHand.SetActive(false);
        if (m_coroutine1 != null)
        {
            StopCoroutine(m_coroutine1);
        }
    }

    public IEnumerator MoveHand(Transform endTF)
    {
        m_goHand.SetActive(true);
        float percent = 0;
        float startTime = Time.time;
        // The hand travels from the local origin to endTF.localPosition in 0.5 s, and that value
        // is used directly as a position in the hand's own parent space.
        while (percent < 1)
        {
            percent = (Time.time - startTime) / 0.5f;
            m_goHand.transform.localPosition = Vector3.Lerp(Vector3.zero, endTF.localPosition, percent);
            yield return 0;
        }
        bool flag = true;
        // Then pulses without end: the scale grows by Time.deltaTime each frame until x reaches
        // 1.5, then shrinks back to 1, about 0.5 s each way. It stops only when the coroutine is
        // stopped, as HideHand, MoveHandTo and ShowOrHideGuideTip do for m_coroutine1.
        while (true)
        {
            if (flag)
            {
                if (m_goHand.transform.localScale.x < 1.5f)
                {
                    m_goHand.transform.localScale += Vector3.one * Time.deltaTime;
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                if (m_goHand.transform.localScale.x > 1f)
                {
                    m_goHand.transform.localScale -= Vector3.one * Time.deltaTime;
                }
                else
                {
                    flag = true;
                }
            }
            yield return 0;
        }
    }
}
