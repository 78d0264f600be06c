/*
 * Popup that offers to raise a car level passed to Init. Init rolls a bonus of levels, caps it,
 * and shows the current and raised cars with their bars and a gem price. Every close goes through
 * Cloce, which opens the reward view through MainUIForm and, from its callback, creates a Buy box
 * at buyLv. buyLv starts as the original level; only the gem and ad paths switch it to the raised
 * level, so closing without paying keeps the original level. Update blinks two arrow objects in a
 * fixed cycle.
 */
using DG.Tweening;
using GameMain;
using SUIFW;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgraderUIForm : BaseUIForm {
    private static UpgraderUIForm _instance;
    public static UpgraderUIForm Current
    {
        get { return _instance; }
    }
    public Transform bg;
    public Button closeBtn;
    public GameObject carUpgrade;
    public Image upCar;
    public Text upLvText;
    public Image upIncomeBar;
    public Image upspeedBar;
    public GameObject up;
    public List<GameObject> upList;
    public Image lv;
    public Text lvText;
    public GameObject carP;
    public Image car;
    public Text carLvText;
    public Image incomeBar;
    public Image speedBar;
    public Button freeBtn;
    public Button DiamondsBtn;
    public Text diamonds;
    
    private int DiamondsBtnId;
    private string path = "MyAtlas/Ui/harvester/";
    private Sprite carLv1;
    private Sprite carLv2;

    private Vector3 target = new Vector3(0, -60f, 0);
    private Vector3 startPoint = new Vector3(0, -1400, 0);
    /// <summary>
    /// Accumulates frame time; each time it reaches timeTotal (0.3 s), Update advances timeId and
    /// resets it.
    /// </summary>
    private float times;
    private float timeTotal = 0.3f;
    private int timeId;
    private int diamondsCount;
    private int upCarLv;
    private Box box;
    private int buyLv;
    private List<int> orders = new List<int>();

    private UpgraderUIForm()
    {

    }
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }
    private void Start()
    {
        DiamondsBtnId = DiamondsBtn.GetComponent<DBtn>().id;
        UtilsUGUI.SetOnClick(freeBtn.gameObject, go => FreeClick());
        UtilsUGUI.SetOnClick(DiamondsBtn.gameObject, go => DiamondsBtnClick());
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }
    void Update()
    {
        // On each 0.3 s tick, timeId 0 shows upList[0], 1 shows upList[1], 2 hides all, and 3
        // wraps to 0 and shows upList[0] again, so the cycle repeats every 0.9 s.
        times += Time.deltaTime;
        if (times >= timeTotal)
        {
            if (timeId == 2)
            {
                SetUp();
            }
            else if (timeId == 3)
            {
                timeId = 0;
            }
            if (timeId < 2)
            {
                upList[timeId].SetActive(true);
            }
            times = 0;
            timeId++;
        }
    }

    public void Init(int lv)
    {
        MainUIForm.Current.Top(true);

        // Random.Range with ints excludes the max, so the bonus is 1 to BoxOpenUpLv levels.
        int upLv = Random.Range(1, (int)GameControl.Instance.gameInfo.BoxOpenUpLv + 1);
        upCarLv = lv+ upLv;

        // Cap example: lv 4 plus a roll of 3 gives 7, but with CarCurrentMaxLv 5 and FreeMaxLv 1
        // it becomes 6.
        if(upCarLv > ArchiveManager.CarCurrentMaxLv + GameControl.Instance.shopInfo.FreeMaxLv)
        {
            upCarLv = ArchiveManager.CarCurrentMaxLv + (int)GameControl.Instance.shopInfo.FreeMaxLv;
        }
        
        // The default result is the unchanged level, used if the form closes without a payment.
        buyLv = lv;
        bg.transform.localPosition = startPoint;
        SetUp();
        string path1 = GameEntry.OtherData.GetAssetFromPath(path + lv);
        carLv1 = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path1]);
        path1 = GameEntry.OtherData.GetAssetFromPath(path + upCarLv);
        carLv2 = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path1]);

        upCar.sprite = carLv2;
        car.sprite = carLv1;
        upLvText.text = "LV." + upCarLv;
        carLvText.text = "LV." + lv;
        lvText.text = "+"+(upCarLv - lv);
       
        // The gem price here comes from cars[lv - 1] with a minimum of RareBoxMinDiamonds. The
        // button charges this price.
        diamondsCount = GameControl.Instance.cars[lv - 1].Diamonds < (int)GameControl.Instance.gameInfo.RareBoxMinDiamonds ? (int)GameControl.Instance.gameInfo.RareBoxMinDiamonds : GameControl.Instance.cars[lv - 1].Diamonds;
        diamonds.text = diamondsCount.ToString();
        // Both cars use the same scaling: income is level / cars.Count and speed is cars[Count -
        // level].Speed over cars[0].Speed, so levels must lie between 1 and cars.Count.
        upIncomeBar.fillAmount = (float)upCarLv / GameControl.Instance.cars.Count;
        upspeedBar.fillAmount = (float)GameControl.Instance.cars[GameControl.Instance.cars.Count - upCarLv].Speed / (float)GameControl.Instance.cars[0].Speed;
        incomeBar.fillAmount = (float)lv / GameControl.Instance.cars.Count;
        speedBar.fillAmount = (float)GameControl.Instance.cars[GameControl.Instance.cars.Count - lv].Speed / (float)GameControl.Instance.cars[0].Speed;

        bg.DOLocalMove(target, 0.25f);
        // Fades the bonus icon and text toward 0.2 alpha over 0.8 s and back, looping with no end.
        this.lv.DOFade(0.2f,0.8f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        lvText.DOFade(0.2f, 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        #region Canvas
        bool isfirst = false;
        int _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        // The first Init stores each canvas's original order; later ones reuse it by visit
        // position, so the orderInLayer × 10 offset is not stacked.
        TransformUtils.SetAllComponentItem<Canvas>(transform, (canvas) =>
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
        #endregion
    }
    private void SetUp()
    {
        for (int i = 0; i < upList.Count;i++)
        {
            upList[i].SetActive(false);
        }
    }

    private void FreeClick()
    {
        print("视频按钮事件");
        GameEntry.MyAdmobComponent.OnClickedAdmobBuyCarFreeUpGraderButton(this);
    }

    public void ExcuteAdmob()
    {
        // Ad reward path: switches to the raised level and closes with no gem cost.
        buyLv = upCarLv;
        Cloce(null);
    }

    private void DiamondsBtnClick()
    {
        print("钻石按钮事件");
        if (ArchiveManager.Diamonds >= diamondsCount)
        {
            ArchiveManager.Diamonds -= diamondsCount;
            MainUIForm.Current.UpdateMoney();
            buyLv = upCarLv;
            Cloce(null);
        }
        else
        {
            MainUIForm.Current.OpenVip();
        }
    }

    /// <summary>
    /// ExcuteAdmob, the gem path and the close button all end here. CloseUIForm and the reward view
    /// both wait for the 0.25 s slide-out, and the Buy box is created at buyLv only from the view's
    /// callback.
    /// </summary>
    public void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        bg.DOLocalMove(startPoint, 0.25f).OnComplete(()=>
        {
            CloseUIForm();
            MainUIForm.Current.OpenGetView(3, (double)buyLv, () =>
            {
                BoxControl.Instance.CreatBox(Boxtype.Buy, buyLv);
            }, UnitType.Default, true);
        });
    }
}
