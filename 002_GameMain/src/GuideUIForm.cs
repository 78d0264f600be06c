/*
 * Drives the beginner guide overlay in three modes: a talk box that slides in with localized text,
 * a pulsing hand over a target object, and a hand that repeatedly moves from one object to
 * another. Each public show method opens the form if it is not showing and then runs a coroutine
 * that waits briefly before setting up the elements, so callers see the change a fraction of a
 * second later. The hand modes share one looping tween in handTween, which InitTween kills before
 * each new one. isTouch, read by the raycast filter, makes the form catch taps during talk and let
 * them through during hand guides.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MyCode.Project.Tools;
using SUIFW;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 引导界面
/// </summary>
public class GuideUIForm : BaseUIForm, ICanvasRaycastFilter
{
    private static GuideUIForm _instance;
    public static GuideUIForm Current
    {
        get
        {
            // The first access builds the instance by showing the form, finding its clone by the
            // fixed name "GuideUIForm(Clone)", and closing it again, so the component exists while
            // the form stays hidden; this depends on the prefab being instantiated under that
            // name.
            if (_instance == null)
            {
                UIManager.GetInstance().ShowUIForms("GuideUIForm");
                _instance = GameObject.Find("GuideUIForm(Clone)").GetComponent<GuideUIForm>();
                UIManager.GetInstance().CloseUIForms("GuideUIForm");
            }
            return _instance;
        }
    }

    public GuideMask guideMask;
    public Image targetImage;
    public GameObject talkWindow;
    public GameObject handWindow;  //手指的父物体
    public Text talkText;
    public GameObject talkBG;

    //手指
    public Transform hand1;
    public Transform hand2;

    Tween handTween;
    Tween talkTween;
    Tween talkTweenBack;

    public Transform manTF;

    public Transform talkTF;
    public bool isTouch = false;

    public string TalkWindowHideEvent = "TalkWindowHideEvent";
    public string GuideTxtClickEvent = "GuideTxtClickEvent";
    private GuideUIForm() { }

    bool isClick = false;  //  标记当前是否可以点击对话框
    Coroutine c;
    void Awake()
    {

        //添加点击事件
        UtilsUGUI.SetOnPointDown(talkBG, (go, eventData) =>
        {

            // isClick drops taps that arrive while the slide-out is still running; it is cleared
            // only after the slide completes and the hide event is sent.
            if (isClick)
            {
                return;
            }
            isClick = true;
            float talkWidth = talkTF.GetComponent<RectTransform>().sizeDelta.x;
            var width = GameObject.FindGameObjectWithTag("_TagCanvas").GetComponent<RectTransform>().sizeDelta.x;
            var height = -(GameObject.FindGameObjectWithTag("_TagCanvas").GetComponent<RectTransform>().sizeDelta.y / 2 - talkTF.GetComponent<RectTransform>().sizeDelta.y / 2);
            height = talkTF.transform.localPosition.y;
            Debug.LogError(GameObject.FindGameObjectWithTag("_TagCanvas").name);
            // Slides the box to just past the left edge while keeping its current y: with a canvas
            // 1080 wide and a box 800 wide the target x is -(540 + 400) = -940.
            talkTF.DOLocalMove(new Vector3(-(width / 2 + talkWidth / 2), height, 0f), 0.5f).OnComplete(() =>
            {
                //隐藏界面
                if (isClick)
                {
                    EventDispatcher.Dispatch(TalkWindowHideEvent);
                    isClick = false;
                }
            });




        });
        // hand2 starts hidden and no method in this class shows it again.
        hand2.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击对话框尾部的按钮
    /// </summary>
    void TalkBackClick()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Image image)
    {
        // The image stored here is what GuideInitMask(true) hands to the mask, so Init must run
        // before the mask is shown.
        targetImage = image;
    }

    /// <summary>
    /// 对话框状态
    /// </summary>
    /// <param name="isShow"></param>
    public void TalkWindow(bool isShow)
    {
        talkWindow.SetActive(isShow);
    }






    /// <summary>
    /// 手指状态
    /// </summary>
    /// <param name="isShow"></param>
    public void HandWindow(bool isShow)
    {
        handWindow.SetActive(isShow);
    }
    /// <summary>
    /// 通知这个界面有一段对话要显示
    /// </summary>
    /// <param name="str"></param>
    public void SetTalkDataAndShow(string str)
    {
        Debug.LogError("SetTalkDataAndShow");
        if (!UIManager.GetInstance().IsWindowShowing<GuideUIForm>())
        {
            OpenUIForm("GuideUIForm");
        }
        // The form is opened before the coroutine starts, because a coroutine cannot be started on
        // an inactive object.
        StartCoroutine(_SetTalkDataAndShow(str));
    }
    IEnumerator _SetTalkDataAndShow(string str)
    {
        //初始化界面
        TalkWindow(false);
        yield return new WaitForSeconds(.1f);  //为保证可以让动画正常播放
        talkText.text = CustomParseLanguage.GetLanguage(str);
        TalkWindow(true);
        HandWindow(false);

        //第一次初始化位置
        float talkWidth = talkTF.GetComponent<RectTransform>().sizeDelta.x;
        var width = GameObject.FindGameObjectWithTag("_TagCanvas").GetComponent<RectTransform>().sizeDelta.x;
        var height = -(GameObject.FindGameObjectWithTag("_TagCanvas").GetComponent<RectTransform>().sizeDelta.y / 2 - talkTF.GetComponent<RectTransform>().sizeDelta.y / 2);
        height = talkTF.transform.localPosition.y;
        // The box is first placed off-screen to the left and then slides in over 0.4 seconds: with
        // a canvas 1080 wide and a box 800 wide it moves from x -940 to x 140.
        talkTF.transform.localPosition = new Vector3(-(width / 2 + talkWidth / 2), height, 0f);
        talkTF.DOLocalMove(new Vector3(width / 2 - talkWidth / 2, height, 0f), 0.4f);
        guideMask.gameObject.SetActive(false);
        // With isTouch true, IsRaycastLocationValid reports hits, so the form catches taps while
        // the talk box is up.
        isTouch = true;
    }

    /// <summary>
    /// 手指显示 可以点击
    /// </summary>
    public void ShowClick(GameObject go)
    {

        Debug.LogError("ShowClick");
        if (!UIManager.GetInstance().IsWindowShowing<GuideUIForm>())
        {
            OpenUIForm("GuideUIForm");
        }

        StartCoroutine(_ShowClick(go));

    }
    IEnumerator _ShowClick(GameObject go)
    {
        yield return new WaitForSeconds(.2f);  //为保证可以让动画正常播放
        // Kills the previous hand tween so the new loop does not run alongside an old one.
        InitTween();
        GuideInitMask(false);
        TalkWindow(false);
        HandWindow(true);
        hand1.transform.localScale = Vector3.one;  //将手指的放大缩小设置为常规大小，解决动画过程中被划走提示后，手指动画放大缩小不再继续。
        // SetLoops(-1) repeats the 1.2x pulse endlessly until InitTween kills it.
        handTween = hand1.transform.DOScale(Vector3.one * 1.2f, 1.5f).SetLoops(-1);
        //手指bug
        if (go != null)
        {
            // When go is null, the hand keeps its previous position and only a log entry records
            // the case.
            hand1.transform.position = go.transform.position;
        }
        else
        {
            Debug.LogError("新手引导 go is null");
        }

        handTween.Restart(true);
        // With isTouch false, taps pass through the form to whatever lies beneath it.
        isTouch = false;
        InitUIMaskPanel();
    }

    void InitUIMaskPanel()
    {
    }

    /// <summary>
    /// 手指遮罩状态
    /// </summary>
    /// <param name="isShow"></param>
    public void GuideInitMask(bool isShow)
    {
        if (!isShow)
        {
            guideMask.gameObject.SetActive(false);
            return;
        }
        guideMask.gameObject.SetActive(true);
        guideMask.InitMask(targetImage);
    }

    /// <summary>
    /// 显示拖拽引导
    /// </summary>
    public void ShowDrag(GameObject start, GameObject end, GameObject parent)
    {
        if (!UIManager.GetInstance().IsWindowShowing<GuideUIForm>())
        {
            OpenUIForm("GuideUIForm");
        }
        Debug.LogError("ShowDrag");
        StartCoroutine(_ShowDrag(start, end, parent));
    }
    IEnumerator _ShowDrag(GameObject start, GameObject end, GameObject parent)
    {
        yield return new WaitForSeconds(.2f);  //为保证可以让动画正常播放
        InitTween();
        HandWindow(true);
        // start and end must not be null; with the default loop type, the hand jumps back to
        // start's world position at the beginning of each loop.
        hand1.transform.position = start.transform.position;
        handTween = hand1.DOMove(end.transform.position, 1.5f).SetLoops(-1);
        handTween.Restart(true);


        GuideInitMask(false);
        TalkWindow(false);
        isTouch = false;
        InitUIMaskPanel();
    }

    /// <summary>
    /// 初始化补间(动画)
    /// </summary>
    public void InitTween()
    {
        if (handTween != null)
        {
            // Kill(false) stops the tween without first jumping it to its end state.
            handTween.Kill(false);
            handTween = null;
        }
    }

    /// <summary>
    /// 显示滑动
    /// </summary>
    public void ShowSlide(GameObject go)
    {

    }

    /// <summary>
    /// 隐藏所有元素
    /// </summary>
    public void HideElement()
    {
        TalkWindow(false);
        HandWindow(false);
        GuideInitMask(false);
    }
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Position and camera are ignored, so the whole form is either hit everywhere or nowhere,
        // depending only on isTouch.
        return isTouch;
    }

}
