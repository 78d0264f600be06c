/*
 * Drives one row of a scrolling shop list, where each row offers the car at index id (level id +
 * 1). OnRenderer runs when the row gets data. It calls Set to hide every widget, then turns on
 * coin, diamond, free-ad, discount-ad, lock or shadow widgets by comparing id with
 * ArchiveManager.CarCurrentMaxLv and the shopInfo thresholds. The click handlers check currency
 * and a free slot, deduct through ArchiveManager and spawn a box through BoxControl. The two ad
 * buttons store this row in the static Instance so the ad callbacks reach it; their cooldowns are
 * Time.time stamps per level in ShopFreeCDDict and ShopDiscountCDDict. LateUpdate re-skins the
 * coin button every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameFramework;
using GameMain;
using GameFramework.Event;
using GameFramework.Resource;
using DG.Tweening;
using UnityEngine.Events;

public class ItemRender : DynamicInfinityItem
{
    /// <summary>
    /// 收割机显示界面
    /// </summary>
    public UnityEngine.UI.Image harvester;
    /// <summary>
    /// 收割机等级
    /// </summary>
    public UnityEngine.UI.Text lvText;
    /// <summary>
    /// 收入条
    /// </summary>
    public UnityEngine.UI.Image incomeBar;
    /// <summary>
    /// 速度条
    /// </summary>
    public UnityEngine.UI.Image speedBar;

    /// <summary>
    /// 金币购买按钮
    /// </summary>
    public Button mineralBtn;
    /// <summary>
    /// 金币购买文字
    /// </summary>
    public Text mineralText;

    /// <summary>
    /// 钻石购买按钮
    /// </summary>
    public Button diamondsBtn;
    /// <summary>
    /// 钻石购买文字
    /// </summary>
    public Text diamondsText;

    /// <summary>
    /// 免费购买按钮
    /// </summary>
    public Button freeBtn;

    /// <summary>
    /// 折扣购买按钮
    /// </summary>
    public Button discountBtn;
    /// <summary>
    /// 折扣文字
    /// </summary>
    public Text discountText;
    /// <summary>
    /// 折扣框
    /// </summary>
    public GameObject discount;
    /// <summary>
    /// 折扣文字
    /// </summary>
    public Text discountShowText;

    /// <summary>
    /// 解锁图标
    /// </summary>
    public GameObject lockBtn;
    /// <summary>
    /// 解锁文字
    /// </summary>
    public Text lockText;
    /// <summary>
    /// 阴影遮罩
    /// </summary>
    public GameObject shadow;


    /// <summary>
    /// 编号
    /// </summary>
    public int id;

    /// <summary>
    /// 等级
    /// </summary>
    public int lv;

    /// <summary>
    /// SetSprite swaps these two sprites onto the coin button depending on whether the coin price
    /// can be afforded.
    /// </summary>
    public Sprite canBuy;
    public Sprite noBuy;

    /// <summary>
    /// While m_useDiscount is true the diamond price is scaled to 70%; ExcuteDiscount sets it, and
    /// Set or a diamond purchase clears it. m_useFree is set in FreeBuy and gates the ad callback.
    /// </summary>
    public bool m_useDiscount = false;
    public bool m_useFree = false;
    /// <summary>
    /// Holds cars[id]. OnRenderer and ExcuteDiscount assign it, and the purchase handlers read its
    /// prices.
    /// </summary>
    Car car;
    /// <summary>
    /// The level is appended to this prefix, so level 3 loads "MyAtlas/Ui/harvester/3".
    /// </summary>
    string path = "MyAtlas/Ui/harvester/";

    /// <summary>
    /// Holds the row whose ad button was pressed last, so the ad callback can call back into it.
    /// </summary>
    public static ItemRender Instance { get; private set; }

    void Awake()
    {

    }
    void Start()
    {
        // Listeners are added once; the handlers read id, lv and car at click time, so they follow
        // whatever OnRenderer last assigned.
        mineralBtn.onClick.AddListener(CoinBuy);
        diamondsBtn.onClick.AddListener(DiamondBuy);
        freeBtn.onClick.AddListener(FreeBuy);
        discountBtn.onClick.AddListener(Discoun);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Cooldown in seconds, compared with the gap between Time.time and the stored stamp before the
    /// free or discount button shows again.
    /// </summary>
    float m_admobCD = 180;
    double m_coin = 0;

    void CoinBuy()
    {
        print("金币购买" + id);
        // The price is turned into a unit string because CalculatorUtil compares and subtracts
        // amounts as strings.
        string coin = Unit2String.UnitToString(car.Coin, Unit2String.UType(car.CoinUnit));
        if (CalculatorUtil.CanBuy(coin) && Singleton<HarvesterManager>.Instance.FindPos()!=-1)
        {
            // On the discounted row, while the discount box shows, the price becomes Coin × (1 −
            // Discount) in the same unit; for example 2.0 with Discount 0.2 gives 1.6. The box is
            // then hidden, so the discount is spent.
            if (id == ArchiveManager.CarCurrentMaxLv - 1 + GameControl.Instance.shopInfo.AdBuy1 && discount.activeSelf)
            {
                discount.SetActive(false);
                m_coin = car.Coin * (1 - GameControl.Instance.shopInfo.Discount);
                coin = Unit2String.UnitToString(m_coin, Unit2String.UType(car.CoinUnit));
            }
            else
            {
                coin = Unit2String.UnitToString(car.Coin, Unit2String.UType(car.CoinUnit));
            }
            MainUIForm.Current.ChangeThreeDCarModel();
            MainUIForm.Current.UpdateBuyCarUI();


            // Subtracts whichever price string was picked above.
            ArchiveManager.Coin = CalculatorUtil.Subtraction(ArchiveManager.Coin, coin);

            // Below CarCurrentMaxLv + FreeLvRange, and when ShopViewFreeUp allows it, a roll of
            // Random.Range(0,100)/100f (0.00–0.99) below BoxOpenUp calls OpenUpLv instead of
            // spawning a box. With BoxOpenUp 0.3, rolls 0–29 win, which is 30 in 100.
            if (lv < (ArchiveManager.CarCurrentMaxLv + GameControl.Instance.shopInfo.FreeLvRange)
                && UnlockManager.ShopViewFreeUp())
            {
                if (UnityEngine.Random.Range(0, 100)/100f<GameControl.Instance.gameInfo.BoxOpenUp)
                {
                    MainUIForm.Current.OpenUpLv(lv);
                }
                else
                {
                    BoxControl.Instance.CreatBox(Boxtype.Buy, lv);
                }
            }
            else
            {
                BoxControl.Instance.CreatBox(Boxtype.Buy, lv);
            }
         
            MainUIForm.Current.UpdateMoney();
            // lv is id + 1, so cars[lv - 1] is this row's car. The label is re-read after CoinUp
            // and UpdateCarList so it shows the new price, and RescaleCoin then rescales it.
            GameControl.Instance.CoinUp(id);
            GameControl.Instance.UpdateCarList();
            var updatedCar = GameControl.Instance.cars[lv - 1];
            string m_toNextOpenUICoin = Unit2String.UnitToString(updatedCar.Coin, Unit2String.UType(updatedCar.CoinUnit));
            mineralText.text = Unit2String.StringToUnit(m_toNextOpenUICoin, false);
            RescaleCoin(id);
        }
        else
        {
            // If the price can't be afforded, tip 0 shows; if it can but FindPos found no slot,
            // tip 2 shows.
            Debug.LogError("金币不足！或没有空位");
            if(!CalculatorUtil.CanBuy(coin))
            {
                GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[0].type,
                    Singleton<BaseSystem>.Instance.TipSettingList[0].display);
            }
            else
            {
                GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[2].type,
                    Singleton<BaseSystem>.Instance.TipSettingList[2].display);
            }
            
        }


    }


    void DiamondBuy()
    {
        print("钻石购买" + id);
        // With the discount a price of 50 becomes 35. The deduction truncates to int, so 15 × 0.7
        // = 10.5 takes 10 diamonds.
        float price = car.Diamonds * (m_useDiscount ? 0.7f : 1);
        if (ArchiveManager.Diamonds >= price && Singleton<HarvesterManager>.Instance.FindPos() != -1)
        {
            BoxControl.Instance.CreatBox(Boxtype.Buy, car.Lv);
            ArchiveManager.Diamonds -= (int)price;
            MainUIForm.Current.UpdateMoney();
            // The discount is used up by the purchase.
            m_useDiscount = false;
        }
        else if (ArchiveManager.Diamonds < price)
        {
            // Opens the VIP view when diamonds fall short.
            MainUIForm.Current.OpenVip();
        }
        else
        {
            // Enough diamonds but no free slot, as in CoinBuy.
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[2].type,
                Singleton<BaseSystem>.Instance.TipSettingList[2].display);
        }
        // Runs on every path, so the label matches the discount state after a purchase.
        UpdateDiamondText();

    }
    public void UpdateDiamondText()
    {
        // Reads cars[id] rather than the car field, and truncates the price, so 15 shows as "10"
        // while discounted.
        diamondsText.text = ((int)(GameControl.Instance.cars[id].Diamonds * (m_useDiscount ? 0.7f : 1))).ToString("0");
    }

    void FreeBuy()
    {
        // Instance is set before the ad request so the completion callback reaches this row.
        ItemRender.Instance = this;
        //观看广告免费购买
        GameMain.GameEntry.MyAdmobComponent.OnClickedAdmobFreeBuyButton(this);
        m_useFree = true;

        // In the editor the completion callback runs at once.
        if (Application.isEditor)
        {
            OnClickedAdmobFreeBuyButton();
        }
    }
    /// <summary>
    /// 广告完成回调
    /// </summary>
    public void OnClickedAdmobFreeBuyButton()
    {
        if (m_useFree && Singleton<HarvesterManager>.Instance.FindPos() != -1)
        {
            freeBtn.gameObject.SetActive(false);
            GameEntry.OtherData.ShopFreeCDDict[lv] = Time.time;
            MainUIForm.Current.OpenGetView(3, car.Lv, () =>
             {
                 GameControl.Instance.ShopInit();
                 BoxControl.Instance.CreatBox(Boxtype.Buy, car.Lv);
             });
        }
    }

    void Discoun()
    {
        ItemRender.Instance = this;
        // Marks the ad type before the request, so the ad component can tell a discount ad from
        // other rewarded ads.
        OtherFrameWorkDataComponent.CurrentClickedAdmobType = BaseUpgradeAdmob.Diamond;
        //观看广告功能
        GameMain.GameEntry.MyAdmobComponent.OnClickedRewardBasedVideoAdmobDiscountButton(this);
        if (Application.isEditor)
        {
            ExcuteDiscount();
        }
    }

    /// <summary>
    /// Called when the discount ad completes, or straight from Discoun in the editor. It stamps the
    /// cooldown and swaps the button for the discount box with the same label. It then re-prices
    /// the diamond label at 70%.
    /// </summary>
    public void ExcuteDiscount()
    {
        GameEntry.OtherData.ShopDiscountCDDict[lv] = Time.time;
        discountBtn.gameObject.SetActive(false);
        discount.SetActive(true);
        discountShowText.text = discountText.text;
        car = GameControl.Instance.cars[id];
        m_useDiscount = true;
        UpdateDiamondText();
    }

    private void LateUpdate()
    {
        // Running every frame lets the coin button follow coin changes without a re-render.
        SetSprite(id);
    }

     /// <summary>
     /// All three flags are cleared at the start of OnRenderer; each one marks which layout branch
     /// showed the diamond button.
     /// </summary>
     public   bool m_test0=false;
     public   bool m_test1=false;
     public   bool m_test2=false;

    protected override void OnRenderer()
    {

        m_test0 = false;
        m_test1 = false;
        m_test2 = false;
        base.OnRenderer();
        // mData carries the row's car index as text.
        id = int.Parse(mData.ToString());
        car = GameControl.Instance.cars[id];
        // Shows the level four above this row, for example id 0 gives "LV:4"; the last three rows
        // stay blank.
        if (id < GameControl.Instance.cars.Count - 3)
        {
            lockText.text = "LV:" + (id + 4);
        }
        else
        {
            lockText.text = "";
        }
        lv = id + 1;
        // A seed of −1000 makes Time.time + 1000 exceed the 180-second cooldown from the start, so
        // the ad buttons are available at once.
        if (!GameEntry.OtherData.ShopFreeCDDict.ContainsKey(lv))
        {
            GameEntry.OtherData.ShopFreeCDDict.Add(lv, -1000);
        }
        if (!GameEntry.OtherData.ShopDiscountCDDict.ContainsKey(lv))
        {
            GameEntry.OtherData.ShopDiscountCDDict.Add(lv, -1000);
        }



        lvText.text = "LV:" + lv;
        // Set hides everything first, so only the branches below turn widgets on.
        Set();

        if (id < ArchiveManager.CarCurrentMaxLv)
        {
            harvester.gameObject.SetActive(true);
            var path = GameEntry.OtherData.GetAssetFromPath(this.path + lv);
            harvester.sprite=GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path]);

            // The income bar is level over car count; for example lv 6 of 60 cars fills 0.1.
            incomeBar.fillAmount = (float)lv / (float)GameControl.Instance.cars.Count;

            // Reads the speed at the mirrored index Count − lv, so lv 1 reads the last car.
            // InverseLerp then Lerp over 6↔1.6 turns a speed s in [1.6, 6] into 7.6 − s; for
            // example s = 2 gives 5.6, which is divided by cars[59].Speed.
            float mirroredSpeed = (float)GameControl.Instance.cars[GameControl.Instance.cars.Count - lv].Speed;
            float max = (float)GameControl.Instance.cars[59].Speed;
            float speed =  Mathf.Lerp( 1.6f,6,Mathf.InverseLerp(6, 1.6f, mirroredSpeed))  / max;
          
            speedBar.fillAmount = speed;
        }
        else
        {
            incomeBar.fillAmount = 0;
            speedBar.fillAmount = 0;

        }


        // This layout is used while CarCurrentMaxLv is at most |CoinBuyLv|. Only values 1–4 have a
        // case; any other value shows nothing beyond Set's reset.
        if (ArchiveManager.CarCurrentMaxLv <= Mathf.Abs((float)GameControl.Instance.shopInfo.CoinBuyLv))
        {
            switch (ArchiveManager.CarCurrentMaxLv)
            {

                // At level 1 only row 0 is unlocked and shows the coin button; every other row
                // gets shadow and lock.
                case 1:

                    if (id < ArchiveManager.CarCurrentMaxLv)
                    {
                        mineralBtn.gameObject.SetActive(true);
                        mineralText.text = GameControl.Instance.cars[id].Coin + GameControl.Instance.cars[id].CoinUnit;

                        RescaleCoin(id);
                    }
                    else
                    {
                        shadow.SetActive(true);
                        lockBtn.SetActive(true);
                    }
                    break;
                // Row 0 is bought with coins, the other unlocked rows with diamonds, and the rest
                // stay locked.
                case 2:
                case 3:
                   
                            if (id == 0)
                            {
                                mineralBtn.gameObject.SetActive(true);
                                mineralText.text = GameControl.Instance.cars[id].Coin + GameControl.Instance.cars[id].CoinUnit;

                                RescaleCoin(id);
                            }
                            else if (id < ArchiveManager.CarCurrentMaxLv)
                            {
                                diamondsBtn.gameObject.SetActive(true);
                                UpdateDiamondText();
                            m_test0 = true;
                        }
                            else
                            {
                                shadow.SetActive(true);
                                lockBtn.SetActive(true);
                            }
                   

                    break;
                // With max 4, row 0 is coin, rows 1–2 are diamonds, row 3 shows the lock without a
                // shadow, and later rows are shaded.
                case 4:

                            if (id == 0)
                            {
                                mineralBtn.gameObject.SetActive(true);
                                mineralText.text = GameControl.Instance.cars[id].Coin + GameControl.Instance.cars[id].CoinUnit;

                                RescaleCoin(id);
                            }
                            else if (id < ArchiveManager.CarCurrentMaxLv - 1)
                            {
                                diamondsBtn.gameObject.SetActive(true);
                                UpdateDiamondText();
                            m_test1 = true;
                        }
                            else if (id == ArchiveManager.CarCurrentMaxLv - 1)
                            {
                                lockBtn.SetActive(true);
                            }
                            else
                            {
                                shadow.SetActive(true);
                                lockBtn.SetActive(true);
                            }
                  
                    break;
            }

        }
        else
        {

            // The discount ad appears on row max − 4 once max ≥ 5 and the cooldown has passed. The
            // label shows Discount × 100, so 0.2 becomes "-20%".
            if (id == ArchiveManager.CarCurrentMaxLv - 4)
            {
                if (ArchiveManager.CarCurrentMaxLv >= 5 && GameEntry.OtherData.ShopDiscountCDDict.ContainsKey(lv) && Time.time - GameEntry.OtherData.ShopDiscountCDDict[lv] > m_admobCD)
                {
                    discountBtn.gameObject.SetActive(true);
                }
                discountText.text = "-" + (GameControl.Instance.shopInfo.Discount * 100) + "%";
            }
            else
            {
                discountBtn.gameObject.SetActive(false);
            }
            // The free ad is offered on the two rows max − 5 and max − 6.
            if (id == ArchiveManager.CarCurrentMaxLv - 5 || id == ArchiveManager.CarCurrentMaxLv - 6)
            {
                if (ArchiveManager.CarCurrentMaxLv >= 5  && GameEntry.OtherData.ShopFreeCDDict.ContainsKey(lv) && Time.time - GameEntry.OtherData.ShopFreeCDDict[lv] > m_admobCD)
                {
                    freeBtn.gameObject.SetActive(true);
                }
            }
            else
            {
                freeBtn.gameObject.SetActive(false);

            }


            // Example with max 10, CoinBuyLv −3 and DbuyLv −1: ids 0–6 get coins, 7–8 diamonds, 9
            // a bare lock, and 10 and up are shaded.
            if (id <= ArchiveManager.CarCurrentMaxLv - 1 + GameControl.Instance.shopInfo.CoinBuyLv)
            {
                mineralBtn.gameObject.SetActive(true);
                RescaleCoin(id);
                mineralText.text = GameControl.Instance.cars[id].Coin + GameControl.Instance.cars[id].CoinUnit;
            }
            else if (id <= ArchiveManager.CarCurrentMaxLv - 1 + GameControl.Instance.shopInfo.DbuyLv)
            {
                diamondsBtn.gameObject.SetActive(true);
                UpdateDiamondText();
                m_test2 = true;
            }
            else if (id <= ArchiveManager.CarCurrentMaxLv - 1)
            {
                lockBtn.SetActive(true);
            }
            else
            {
                shadow.SetActive(true);
                lockBtn.SetActive(true);
            }

        }

    }
    /// <summary>
    /// 设置金币购买按钮图片 如果可购买显示可购买样式否则显示不可购买样式
    /// </summary>
    void SetSprite(int id)
    {
        // Guards the index, since LateUpdate can run before OnRenderer has assigned a valid id.
        if (id < 0 || id >= GameControl.Instance.cars.Count) return;
        string money = Unit2String.UnitToString(
            GameControl.Instance.cars[id].Coin, Unit2String.UType(GameControl.Instance.cars[id].CoinUnit));
        if (CalculatorUtil.CanBuy(
            money))
        {
            mineralBtn.GetComponent<Image>().sprite = canBuy;
        }
        else
        {
            mineralBtn.GetComponent<Image>().sprite = noBuy;
        }
    }



    /// <summary>
    ///生成后搜先设置
    /// </summary>
    void Set()
    {
        // Resets every toggled widget and the discount flag, so nothing from an earlier render
        // carries into the next.
        harvester.gameObject.SetActive(false);
        shadow.SetActive(false);
        mineralBtn.gameObject.SetActive(false);
        diamondsBtn.gameObject.SetActive(false);
        lockBtn.SetActive(false);
        freeBtn.gameObject.SetActive(false);
        discount.SetActive(false);
        m_useDiscount = false;
    }

    /// <summary>
    /// Above 1000 the car's coin price moves up one unit (1500 becomes 1.5 Thousand), then it is
    /// shown on the coin button.
    /// </summary>
    /// <param name="id"></param>
    void RescaleCoin(int id)
    {
         // Divides by 1000 only once per call and rounds to one decimal through a
         // format-and-parse, so 1234567 becomes 1234.6. The result is written back into the shared
         // cars entry.
         var coinValue = GameControl.Instance.cars[id].Coin;
         bool reduced = false;
        if (coinValue > 1000)
        {
            coinValue /= 1000;
            coinValue =double.Parse(coinValue.ToString("0.0"));
            GameControl.Instance.cars[id].Coin = coinValue;
            reduced = true;
        }
         // GetNames returns the names in declaration order, so units[i + 1] is the name declared
         // after the current unit. An empty unit becomes Thousand.
         var units = Enum.GetNames(typeof(UnitType));

        if (reduced)
        {
            if (string.IsNullOrEmpty(GameControl.Instance.cars[id].CoinUnit))
            {
                GameControl.Instance.cars[id].CoinUnit = UnitType.Thousand.ToString();

            }
            else
            {
                for (var i = 0; i < units.Length; i++)
                {
                    if (units[i] == GameControl.Instance.cars[id].CoinUnit)
                    {
                        GameControl.Instance.cars[id].CoinUnit = units[i + 1];
                        Debug.LogError("--------- " + GameControl.Instance.cars[id].CoinUnit + " : " +units[i]);
                        break;
                    }
                }
            }
        }
        // Value and unit are joined without a separator, such as "1.5Thousand".
        mineralText.text = GameControl.Instance.cars[id].Coin + GameControl.Instance.cars[id].CoinUnit;
    }
}
