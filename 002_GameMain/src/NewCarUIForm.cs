/*
 * Pop-up that animates two cars of one level merging into a car of the next level. Init must be
 * called with the current level: it loads both sprites, fills the income and speed bars, resets
 * every animated piece to its start pose and then runs Tween, which plays the merge and finally
 * scales in the background. Cloce reverses the slide and scale, then closes the form and
 * dispatches the close event. Hiding then reports newly unlocked features through tips and, the
 * first time only, a guide.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SUIFW;
public class NewCarUIForm : BaseUIForm
{
    private static NewCarUIForm _instance;
    public static NewCarUIForm Current
    {
        get { return _instance; }
    }

    private NewCarUIForm() { }

    public Text m_txtLv;
    public Transform bg;
    public Button closeBtn;

    public GameObject carParent;
    public GameObject bar;
    public Image incomeBar;
    public Image speedBar;
    public Image car1;
    public Image car2;
    public Image car3;
    public GameObject car1EFF;
    public GameObject car2EFF;
    public GameObject boomEFF;
    public GameObject musicEFF;
    Sprite carLv1;
    Sprite carLv2;
    Vector3 target = new Vector3(0, -60, 0);
    Vector3 startPoint = new Vector3(0, -1400, 0);
    Vector3 carTarget = new Vector3(0, 233, 0);
    Vector3 carStartPoint = new Vector3(0, 800, 0);
    Vector3 car1Pos = new Vector3(-200, 0, 0);
    Vector3 car2Pos = new Vector3(200, 0, 0);
    string path = "MyAtlas/Ui/harvester/";
    int? car3Order;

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
        // The close button and closeEvent share Cloce, so both paths play the same exit animation.
        UtilsUGUI.SetCloseOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }

    public override void Display()
    {
        base.Display();
        MainUIForm.Current.UpdateBuyCarUI();
    }

    public override void Hiding()
    {
        base.Hiding();
        TaskManager.Instance.TestingTask();

        // Each lock flag is cleared before its tip is shown, so the tip appears once per unlock,
        // and the PlayerPrefs key further limits the guide to the first unlock on this device.
        if (GameMain.GameEntry.OtherData.m_turntableLock)
        {
            GameMain.GameEntry.OtherData.m_turntableLock = false;
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[5].type, Singleton<BaseSystem>.Instance.TipSettingList[5].display);
            if (PlayerPrefs.GetInt("FirstEnterTurnTable", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstEnterTurnTable", 1);
                SuperMineGuideTip.Instance.ShowOrHideGuideTip(true, null, MainMenuGuideType.TurnTable);
            }
        }

        if (GameMain.GameEntry.OtherData.m_timePropLock)
        {
            GameMain.GameEntry.OtherData.m_timePropLock = false;
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[6].type, Singleton<BaseSystem>.Instance.TipSettingList[6].display);
        }

        if (UnlockManager.Task())
        {   //解锁任务系统
            if (!GameMain.GameEntry.OtherData.IsUnlockTask)
            {
                GameMain.GameEntry.OtherData.IsUnlockTask = true;
                GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[4].type,
                Singleton<BaseSystem>.Instance.TipSettingList[4].display);
                if (PlayerPrefs.GetInt("FirstEnterTask", 0) == 0)
                {
                    PlayerPrefs.SetInt("FirstEnterTask", 1);
                    SuperMineGuideTip.Instance.ShowOrHideGuideTip(true, null, MainMenuGuideType.Task);
                }
            }
        }
    }

    void Update()
    {
    }

    public void Init(int lv)
    {
        // Sprite paths are the atlas folder plus the level number: lv 3 loads
        // "MyAtlas/Ui/harvester/3" for the two source cars and "MyAtlas/Ui/harvester/4" for the
        // merged car.
        string carPath = GameMain.GameEntry.OtherData.GetAssetFromPath(path + lv);
        carLv1 = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[carPath]);
        carPath = GameMain.GameEntry.OtherData.GetAssetFromPath(path + (lv + 1));
        carLv2 = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[carPath]);
        car1.gameObject.SetActive(true);
        car2.gameObject.SetActive(true);
        // Income fill is the resulting level over the car count: lv 9 with 20 cars gives 10 / 20 =
        // 0.5.
        incomeBar.fillAmount = (float)(lv + 1) / (float)GameControl.Instance.cars.Count;

        {
            // The speed is read from the car mirrored from the end of the list and is remapped
            // inversely within 1.6 to 6, so after clamping a value s becomes 7.6 − s. For example,
            // s = 3 gives InverseLerp 0.68 and Lerp 4.6, which is then divided by the speed of the
            // car at index 59 to get the fill.
            float mirroredSpeed = (float)GameControl.Instance.cars[GameControl.Instance.cars.Count - lv].Speed;
            float max = (float)GameControl.Instance.cars[59].Speed;
            float speed = Mathf.Lerp(1.6f, 6, Mathf.InverseLerp(6, 1.6f, mirroredSpeed)) / max;
            speedBar.fillAmount = speed;
        }

        // The background, the merged car and the effects start hidden so that the sequence in
        // Tween can reveal them in order.
        bg.localScale = Vector3.zero;
        carParent.transform.localPosition = carStartPoint;
        car1.sprite = carLv1;
        car2.sprite = carLv1;
        car3.sprite = carLv2;

        car1.transform.localPosition = car1Pos;
        car1.DOFade(1, 0);
        car2.transform.localPosition = car2Pos;
        car2.DOFade(1, 0);
        car3.transform.localScale = Vector3.zero;

        car1EFF.SetActive(false);
        car2EFF.SetActive(false);
        boomEFF.SetActive(false);
        musicEFF.SetActive(false);

        // Lifts the merged car's canvas above this form's layer so it draws over the pop-up. The
        // authored order is kept from the first show, so a later show does not add onto it again.
        var car3Canvas = transform.Find("car/car3").GetComponent<Canvas>();
        if (car3Order == null) car3Order = car3Canvas.sortingOrder;
        car3Canvas.sortingOrder = car3Order.Value + orderInLayer * 10;
        Tween();
        m_txtLv.text = string.Format("Lv:{0}", lv + 1);
    }

    public void Tween()
    {
        MainUIForm.Current.Top(true);
        Sequence sequence = DOTween.Sequence();
        Tween move = carParent.transform.DOLocalMove(carTarget, 0.25f).OnComplete(() => {

            car1EFF.SetActive(true);
            car2EFF.SetActive(true);
            musicEFF.SetActive(true);
        });
        Tween car1Move = car1.transform.DOLocalMove(Vector3.zero, 0.5f).OnComplete(() =>
          {

          });
        Tween car2Move = car2.transform.DOLocalMove(Vector3.zero, 0.5f).OnComplete(() =>
        {
            musicEFF.SetActive(false);
            boomEFF.SetActive(true);
        });
        // Timeline: the parent drops in during 0 to 0.25 s. Both cars then slide to the centre and
        // fade to 0.4 alpha together during 0.25 to 0.75 s, because car1Move is appended at 0.25
        // and the others are inserted at that same time. When the sequence ends, the source cars
        // are hidden, the merged car scales up for 0.25 s, and only then does the background scale
        // in.
        sequence.Append(move).Append(car1Move).Insert(0.25f, car1.DOFade(0.4f, 0.5f)).Insert(0.25f, car2Move).Insert(0.25f, car2.DOFade(0.4f, 0.5f)).OnComplete(() =>
         {
             car1.gameObject.SetActive(false);
             car2.gameObject.SetActive(false);
             car3.transform.DOScale(1, 0.25f).OnComplete(() =>
             {
                 bg.DOScale(1, 0.25f);
             });
         });

        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10006 }, 0);
    }

    /// <summary>
    /// go defaults to null so closeEvent can call this without a button, and it is passed on to
    /// OnClickGo once the form has closed.
    /// </summary>
    void Cloce(GameObject go=null)
    {
        MainUIForm.Current.Top(false);
        carParent.transform.DOLocalMove(carStartPoint, 0.25f);
        bg.DOScale(0, 0.25f).OnComplete(() =>
        {
            // CloseUIForm runs only after the background has shrunk, and the close event carries
            // ArchiveManager.CarCurrentMaxLv.
            CloseUIForm();
            UtilsUGUI.OnClickGo(go);
            EventDispatcher.Dispatch("OnClosePage_NewRole", ArchiveManager.CarCurrentMaxLv);
        });
    }
}
