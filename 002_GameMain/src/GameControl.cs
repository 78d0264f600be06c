/*
 * Keeps the core game state of the main scene: config tables, the per-level car table, car
 * tallies, task flags and timers, and it saves and restores all of these through ArchiveManager.
 * Start reads every JSON table from GameMain.GameEntry.OtherData. It takes the car table from the
 * archive if one exists and builds it from config otherwise, then calls Init. Init fills in
 * defaults for a new save, resets the daily counters, restores the UI and lists, credits offline
 * income, revives timers and starts the other managers. Update runs the VIP popup countdown, the
 * shop offer timer and the Escape key. Save runs whenever the app loses focus or quits, and it
 * writes the timestamp that Off_Line reads on the next launch.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using UnityEngine;
using UnityEngine.UI;
using SUIFW;
using DG.Tweening;
using Newtonsoft.Json;

public class GameControl : MonoBehaviour {

    /// <summary>
    /// Filled lazily by Instance through GameObject.Find, so the scene needs an object named
    /// exactly "GameControl" that carries this component.
    /// </summary>
    private static GameControl _instance;

    public static GameControl Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("GameControl").GetComponent<GameControl>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set to 1 once the VIP window has opened on its own and never reset here, so the automatic
    /// popup fires at most once per run.
    /// </summary>
    private int vipCount;

    /// <summary>
    /// Init adds one zero entry per fuseList slot.
    /// </summary>
    public List<int> carPosList = new List<int>();

    /// <summary>
    /// The child index inside every fuseList slot where a placed car or box sits. It is taken from
    /// the child count of the first slot before anything is placed, and CarList and BoxList read
    /// each slot at this index.
    /// </summary>
    public int carIndex;

    /// <summary>
    /// Tally of cars obtained, with one entry per distinct Lv that GetCar keeps; it is saved and
    /// restored through ArchiveManager.GetCar.
    /// </summary>
    public List<GetCar> getCars = new List<GetCar>();

    public List<Task1_0> task1_0s = new List<Task1_0>();

    private TextAsset carJson;
    private TextAsset gameInfoJson;
    private TextAsset signInJson;
    private TextAsset turntableJson;
    private TextAsset shopJson;
    private TextAsset taskJson;
    private TextAsset btnJson;
    private TextAsset timePropJson;
    private TextAsset unlockJson;
    private TextAsset diamondsJson;
    private TextAsset timeJson;
    private TextAsset propJson;

    /// <summary>
    /// Per-level car table, indexed by car id in CoinUp and by BuyLv - 1 in UpdateCarList; CoinUp
    /// changes it at runtime and SaveCarList stores it.
    /// </summary>
    public List<Car> cars;
    private List<GameInfo> gameInfos;
    private List<Shop> shopInfos;

    public GameInfo gameInfo;
    public Shop shopInfo;
    public List<SignIn> signIns;
    public List<Turntable> turntables;
    public List<Task> tasks;
    public List<ButtonInfo> buttonInfos;
    public List<TimeProps> TimeProps;
    public List<UnlockInfo> unlockInfos;
    public List<DiamondsCD> diamondsCDs;
    public List<TimeCD> timeCDs;
    public List<Prop> props;
    private GameControl() { }

    private void Start()
    {
        carIndex = MainUIForm.Current.fuseList[0].childCount;
        carJson = GameMain.GameEntry.OtherData["Harvester_"] as TextAsset ;
        if (GameMain.GameEntry.OtherData["GameInfo"] != null)
        {
            gameInfoJson = GameMain.GameEntry.OtherData["GameInfo"] as TextAsset;
        }
        else
        {
            // Only this table is checked for absence, and the check just logs an error.
            Debug.LogError("找不到资源GameInfo");
        }
        signInJson = GameMain.GameEntry.OtherData["Day"] as TextAsset;
        turntableJson = GameMain.GameEntry.OtherData["Turntable"] as TextAsset;
        shopJson = GameMain.GameEntry.OtherData["ShopInfo"] as TextAsset;
        taskJson = GameMain.GameEntry.OtherData["TASK"] as TextAsset;
        btnJson = GameMain.GameEntry.OtherData["DiamondsExpend"] as TextAsset;
        timePropJson = GameMain.GameEntry.OtherData["TimeProps"] as TextAsset;
        unlockJson = GameMain.GameEntry.OtherData["UnlockTable"] as TextAsset;
        diamondsJson = GameMain.GameEntry.OtherData["DiamondsCD"] as TextAsset;
        timeJson = GameMain.GameEntry.OtherData["TimeCD"] as TextAsset;
        propJson = GameMain.GameEntry.OtherData["Props"] as TextAsset;

        // An empty CarList archive means a first run: the table comes from config and is saved at
        // once. After that the saved table is used, so coin values changed by CoinUp survive
        // restarts.
        if (ArchiveManager.CarList.Equals(""))
        {
            cars = JsonToObject.JsonToObject_ByJsonContent<Car>(carJson.text);
            SaveCarList();
        }
        else
        {
            Recovery(JsonConvert.DeserializeObject<List<Car>>(ArchiveManager.CarList));
        }
        gameInfos = JsonToObject.JsonToObject_ByJsonContent<GameInfo>(gameInfoJson.text);
        signIns = JsonToObject.JsonToObject_ByJsonContent<SignIn>(signInJson.text);
        turntables = JsonToObject.JsonToObject_ByJsonContent<Turntable>(turntableJson.text);
        shopInfos = JsonToObject.JsonToObject_ByJsonContent<Shop>(shopJson.text);
        tasks = JsonToObject.JsonToObject_ByJsonContent<Task>(taskJson.text);
        buttonInfos = JsonToObject.JsonToObject_ByJsonContent<ButtonInfo>(btnJson.text);
        // Only the first row of GameInfo and ShopInfo is used, so each of those tables needs at
        // least one row.
        gameInfo = gameInfos[0];
        shopInfo = shopInfos[0];
        TimeProps = JsonToObject.JsonToObject_ByJsonContent<TimeProps>(timePropJson.text);
        unlockInfos = JsonToObject.JsonToObject_ByJsonContent<UnlockInfo>(unlockJson.text);
        diamondsCDs = JsonToObject.JsonToObject_ByJsonContent<DiamondsCD>(diamondsJson.text);
        timeCDs = JsonToObject.JsonToObject_ByJsonContent<TimeCD>(timeJson.text);
        props = JsonToObject.JsonToObject_ByJsonContent<Prop>(propJson.text);
        // Init has to run after gameInfo is set, because it reads Player_, StartCoin and
        // StartDiamonds from it.
        Init();
        Singleton<TechnologySystem>.Instance.Init();
        Singleton<BaseSystem>.Instance.Init();

        // OpenGuide defaults to 1 when the key is missing, so the guide is on unless it was set to
        // 0.
        if (PlayerPrefs.GetInt("OpenGuide", 1).Equals(1))
        {
            GuideManager.instance.Init(true);
        }
        // The archived states go out through events only after both systems have run Init.
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_TechnologyRenew, new object[] { ArchiveManager.TechnologySysArchive }, 0);
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemRenew, new object[] { ArchiveManager.BaseSysArchive }, 0);
        bool firstOpen = PlayerPrefs.GetInt(Application.productName + "_firstOpenGame", 0) == 0;
        // With the guide off, the method returns before the first-open flag is written, so turning
        // the guide on later still fires the FirstEnterGame trigger.
        if (PlayerPrefs.GetInt("OpenGuide", 1).Equals(0))
        {
            return;
        }
        // The first launch fires the first-enter guide and records it; later launches resume any
        // guide already in progress.
        if (firstOpen)
        {
            GuideManager.instance.CheckTriggerGuide(GuideType.TriggerType.FirstEnterGame, "", "");
            PlayerPrefs.SetInt(Application.productName + "_firstOpenGame", 1);
            return;
        }
        GuideManager.instance.CheckContinueGuide();
    }

    /// <summary>
    /// Looks up the asset stored under path in OtherData and converts it to a Sprite.
    /// </summary>
    public Sprite Sprites(string path)
    {
        return GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[path]);
    }
    private void Init()
    {

        // An empty name marks a new save. The name gets gameInfo.Player_ random digits, and
        // because Random.Range(int,int) excludes its upper bound each digit is 0–8: a value of 4
        // gives something like "Player_3078".
        if (ArchiveManager.PlayerName.Length == 0)
        {
            string name = "Player_";
            for (int i = 0; i < gameInfo.Player_; i++)
            {
                name += UnityEngine.Random.Range(0, 9);
            }
            ArchiveManager.PlayerName = name;
        }
        // Coins are kept as a string for CalculatorUtil big-number arithmetic, and diamonds as an
        // int. Both are seeded only when the coin string is empty.
        if (ArchiveManager.Coin.Length == 0)
        {
            ArchiveManager.Coin = gameInfo.StartCoin.ToString();
            ArchiveManager.Diamonds =(int)gameInfo.StartDiamonds;
        }
        TaskUpdate();
        MainUIForm.Current.UpdateBuyCarUI();
        MainUIForm.Current.ChangeThreeDCarModel();
        MainUIForm.Current.Recovery(JsonConvert.DeserializeObject<PlayerInfo>(ArchiveManager.PlayerInfo));
        RecoveryGetCar(JsonConvert.DeserializeObject<GetCarList>(ArchiveManager.GetCar));
        RecoveryTask1_0List(JsonConvert.DeserializeObject<Task1_0List>(ArchiveManager.Task1_0));
        
        // During a guide no offline income is credited. The next Save overwrites the stored
        // timestamp, so that absence is never counted.
        if (!GuideManager.instance.IsGuiding)
        {
            Off_Line();
        }
        // RecoveryData must run first: it fills TimerCtrl.timerList with the unexpired timers, and
        // RecoveryCountDowm creates running timers from that list.
        RecoveryData(JsonConvert.DeserializeObject<TimerList>(ArchiveManager.TimerList));
        RecoveryCountDowm();
        for (int i = 0; i < MainUIForm.Current.fuseList.Count; i++)
        {
            carPosList.Add(0);
        }
        // Starts the VIP popup countdown from zero.
        SetOpenVip(true);
        BoxControl.Instance.Init();
        TaskManager.Instance.init();
        TimePropManager.Instance.Init();
        TaskManager.Instance.TestingTask();
        if (IsSign())
        {
            MainUIForm.Current.dailyWarning.SetActive(true);
        }
    }
    /// <summary>
    /// Pending shop offer: Update sets it when shopAdTime reaches shopInfo.Time, and only ShopInit
    /// clears it together with the timer.
    /// </summary>
    public bool shopAd;
    public int shopAdId;
    float shopAdTime = 0; 
    private void Update()
    {
        // VIP time builds up only while every condition holds: no super-mine guide, the flag is
        // on, no guide is running, the player is not VIP, VIP is unlocked and the player is not in
        // the boss scene. SetOpenVip(false) then stops it.
        if (!SuperMineGuideTip.IsGuide && vipFlag && !GuideManager.instance.IsGuiding
            && !ArchiveManager.IsVip.Equals("true") && UnlockManager.VIP() && !GameMain.PlayerController.InBossScene)
        {
            vipTime += Time.deltaTime;
            if (vipTime >= gameInfo.VipViewShowTime && vipCount== 0)
            {
                vipCount = 1;
                MainUIForm.Current.VipClick(null);
                SetOpenVip(false);
            }
        }
        // The store warning is turned back on every frame while an offer is pending, so hiding it
        // elsewhere has no lasting effect until ShopInit.
        if (shopAd && !MainUIForm.Current.storeWarning.activeInHierarchy)
        {
        
            MainUIForm.Current.storeWarning.SetActive(true);
        }
        // An offer needs the highest car level to be at least 7. Random.Range(0, n) returns
        // 0..n-1, where n = |AdBuy2| - |AdBuy1|. For example, with max level 10, AdBuy1 = 1 and
        // AdBuy2 = 3, n is 2 and shopAdId comes out as 13 or 12.
        if (ArchiveManager.CarCurrentMaxLv >= 7 && !shopAd)
        {
            shopAdTime += Time.deltaTime;
            if (shopAdTime >= shopInfo.Time)
            {
                int random = UnityEngine.Random.Range(0, Mathf.Abs((int)shopInfo.AdBuy2) - Mathf.Abs((int)shopInfo.AdBuy1));
               
                shopAdId = ArchiveManager.CarCurrentMaxLv + (int)shopInfo.AdBuy2 - random;
                shopAd = true;
            }
        }
      
        // Editor-only shortcut: it applies CoinUp to car index 1 a hundred times.
        if (Input.GetKeyDown(KeyCode.Z) && Application.isEditor )
        {
            for (int i = 0; i < 100; i++)
            {
                CoinUp(1);
            }
        }
        // Escape does nothing during a guide. Otherwise it closes the last form in
        // _StaCurrentUIForms, unless no form is open or that last form is GuideUIForm.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GuideManager.instance.IsGuiding)
            {
                return;
            }
            int num = UIManager.GetInstance()._StaCurrentUIForms.Count;
            if (num <= 0 || isUIForm<GuideUIForm>(num))
                return;
            UIManager.GetInstance()._StaCurrentUIForms[num - 1].Close();
        }
    }
    /// <summary>
    /// Takes the stack count and checks the element at index - 1, which is the last one. The match
    /// is on the exact type, so a subclass of T does not count.
    /// </summary>
    private bool isUIForm<T>(int index) where T : BaseUIForm  //判断当前界面是否为T类型界面
    {
        if (UIManager.GetInstance()._StaCurrentUIForms[index - 1].GetType() == typeof(T))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Removes everything up to the first '.' of the full type name, so "SUIFW.ShopUIForm" becomes
    /// "ShopUIForm", and closes the form by that name.
    /// </summary>
    private void CloseUIForm(BaseUIForm baseUIForm)
    {
        string strDownUIFormTypeName = string.Empty;
        int intPosition = -1;
        strDownUIFormTypeName = baseUIForm.GetType().ToString();
        intPosition = strDownUIFormTypeName.IndexOf('.');
        if (intPosition != -1)
        {
            strDownUIFormTypeName = strDownUIFormTypeName.Substring(intPosition + 1);
        }
        UIManager.GetInstance().CloseUIForms(strDownUIFormTypeName);
    }

    public  void ShopInit()
    {
        shopAdTime = 0f;
     
        shopAd = false;
    }
    /// <summary>
    /// An empty stored timestamp means there is nothing to credit. offTime is the number of seconds
    /// since the last Save.
    /// </summary>
    private void Off_Line()//离线计算
    {
        if (ArchiveManager.Off_Line.Equals(""))
        {
            return;
        }
        long offTime = TimeUtils.GetCurrentSecond() - long.Parse(ArchiveManager.Off_Line);//离线时间求差
        Debug.Log(("离线时间" + offTime));
        // A long absence is passed to MainUIForm.Off_Line, which handles the reward, unless the
        // income rate is "0". This path leaves the stored timestamp as it is.
        if (offTime > gameInfo.IncomeViewCD) //广告收益评估 大于广告收益评估
        {
           
            if (MainUIForm.Current.rev == "0")
            {
                return;
            }
          
            MainUIForm.Current.Off_Line(offTime);
            return;
        }
        string coin="0";
        // Adds the per-second income once for each offline second using string arithmetic: 3
        // seconds at rev "150" gives "450". If offTime is negative the loop does not run and
        // nothing is added.
        for (int i = 0; i < offTime; i++)
        {
            coin = CalculatorUtil.Addtion(coin, MainUIForm.Current.rev);
        }
        ArchiveManager.Off_Line = "";
        Debug.Log("离线收益"+coin);
        ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, coin);
        MainUIForm.Current.UpdateMoney();
       
    }
    /// <summary>
    /// vipFlag lets Update count VIP time; vipTime holds the seconds counted since the last
    /// SetOpenVip.
    /// </summary>
    bool vipFlag;
    float vipTime;
    public void SetOpenVip(bool flag)
    {
        vipFlag = flag;
        vipTime = 0;
    }

    /// <summary>
    /// Saving when focus is lost keeps the state safe when a mobile app goes to the background.
    /// Quitting can save a second time.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            DebugUtil.Log("游戏结束，保存数据1", "green");
            Save();
        }
    }
    private void OnApplicationQuit()
    {
        DebugUtil.Log("游戏结束，保存数据2", "green");
        Save();
    }
    public void Save()//游戏保存
    {
       
        ArchiveManager.PlayerInfo = JsonConvert.SerializeObject(SavePlayerInfo());
        TimerCtrl.Instance.SaveTimer();//倒计时存储
        // This timestamp is what Off_Line subtracts from the current time on the next launch.
        ArchiveManager.Off_Line = TimeUtils.GetCurrentSecond().ToString();
        ArchiveManager.GetCar = JsonConvert.SerializeObject(SaveGetCar());
        ArchiveManager.Task1_0 = JsonConvert.SerializeObject(SaveTask1_0());
       

        TimePropManager.Instance.Save();
        GuideManager.instance.Save();
        // Asks the base and technology systems, through events, to write their archives.
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemArchive, new object[] { ArchiveManager.BaseSysArchive }, 0);
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_TechnologyArchive, new object[] { ArchiveManager.TechnologySysArchive }, 0);
    }
    private  PlayerInfo SavePlayerInfo()
    {
    
        // Snapshot built from the live UI state; NumberOfMine is always stored as 0.
        PlayerInfo info = new PlayerInfo()
        {
            Debris = Debris(),
            NumberOfMine = 0,
            lockCount = LockCount(),
            cars = CarList(),
            carUp = CarUpList(),
            boxes = BoxList() ,
        };

        return info;
    }
    /// <summary>
    /// Index 0 parses the mineral text and any other index parses the diamonds text; int.Parse
    /// throws if the text is not a plain integer.
    /// </summary>
    private int Money(int index)
    {
        int money;
        if (index == 0)
        {
            money = int.Parse(MainUIForm.Current.mineralText.text);
        }
        else
        {
            money = int.Parse(MainUIForm.Current.diamondsText.text);
        }
        
        return money;
    }
    /// <summary>
    /// 当前碎片数
    /// </summary>
    /// <returns></returns>
    private int Debris()
    {
        return MainUIForm.Current.CurrentDebris;
    }
    /// <summary>
    /// 当前解锁数
    /// </summary>
    /// <returns></returns>
    private int LockCount()
    {
        int count = 0;
        for (int i = 0; i < MainUIForm.Current.lockList.Count; i++)
        {
            if (!MainUIForm.Current.lockList[i].activeInHierarchy)
            {
                count++;
            }
        }
        return count;
    }
    //存储当前所有车
    private List<Cars> CarList()
    {
        List<Cars> carsList = new List<Cars>();

        for (int i = 0; i < MainUIForm.Current.fuseList.Count; i++)
        {
            if (MainUIForm.Current.fuseList[i].childCount >= carIndex+1)
            {
                Transform trans = MainUIForm.Current.fuseList[i].GetChild(carIndex);

                if (trans != null && trans.name.Contains("harvester"))
                {
                    Cars car = new Cars() ;
                    car.lv = trans.GetComponent<HarvesterDowm>().lv;
                    car.pos = i;
                    carsList.Add(car);
                }
            }
        }
        return carsList;
    }

    //存储当前所有升级车车
    private List<Cars> CarUpList()
    {
        List<Cars> carUpList = new List<Cars>();
        
        for (int i = 0; i < MainUIForm.Current.grid.childCount; i++)
        {
            HarvesterDowm harvesterDowm = MainUIForm.Current.grid.GetChild(i).GetComponent<HarvesterDowm>();
            Cars car = new Cars();
            car.lv = harvesterDowm.lv;
            carUpList.Add(car);
        }
        return carUpList;
    }

    //存储当前所有蛋
    private List<Boxs> BoxList()
    {
        List<Boxs> boxList = new List<Boxs>();

        for (int i = 0; i < MainUIForm.Current.fuseList.Count; i++)
        {
            if (MainUIForm.Current.fuseList[i].childCount >= carIndex+1)
            {
                Transform trans = MainUIForm.Current.fuseList[i].GetChild(carIndex);

                if (trans != null && trans.name.Contains("Box"))
                {
                    Box box = trans.GetComponent<Box>();
                    Boxs savedBox = new Boxs();
                    savedBox.Pos = box.Pos;
                    savedBox.carLv = box.carLv;
                    savedBox.boxtype = box.boxtype;
                    boxList.Add(savedBox);
                }
            }
        }
        return boxList;
    }

    public void RecoveryCountDowm()
    {
        List<Timer> timers = TimerCtrl.Instance.timerList;
        for (int i = 0; i < timers.Count; i++)
        {
            TimerCtrl.Instance.CreateTimer(timers[i]._name, timers[i].validity, timers[i].startTime);
        }
        // The VIP warning is shown if either free-reward object is missing from the scene.
        if (GameObject.Find("diamondsFree") == null || GameObject.Find("timeFree") == null)
        {
            MainUIForm.Current.vipWarning.SetActive(true);
        }
    }

    /// <summary>
    /// Elapsed time equal to validity already counts as overdue: 300 elapsed against a validity of
    /// 300 returns true.
    /// </summary>
    public bool IsOverdue(long time,long validity)
    {
        if (time < validity)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// A null argument means no timer archive exists. Unexpired timers are copied into timerList,
    /// and expired speed or income boosts reset their archive value to 0. Other expired timers are
    /// dropped.
    /// </summary>
    public void RecoveryData(TimerList timers)
    {
        if (timers == null)
        {
            return;
        }

        for (int i = 0; i < timers.timers.Count; i++)
        {
             if (!IsOverdue(TimeUtils.GetCurrentSecond()- timers.timers[i].startTime, timers.timers[i].validity))
             {
                 Timer timer = new Timer()
                 {
                     _name= timers.timers[i]._name,
                     startTime = timers.timers[i].startTime,
                     validity = timers.timers[i].validity
                 };
                TimerCtrl.Instance.timerList.Add(timer);
            }
            else
            {
                if (timers.timers[i]._name == "buy_speed_time")
                {
                    ArchiveManager.BuySpeedTime = 0;
                }
                else if (timers.timers[i]._name == "buy_income_time")
                {
                    ArchiveManager.BuyIncomeTime = 0;
                }
            }

        }
    }

    private void SaveCarList()
    {
        ArchiveManager.CarList = JsonConvert.SerializeObject(SaveCarListInfo());
    }

    /// <summary>
    /// Only the listed fields are copied, so any other Car field is not persisted.
    /// </summary>
    private List<Car> SaveCarListInfo()//只存储车每级的数据
    {
        List<Car> info = new List<Car>();
        for (int i = 0; i < cars.Count; i++)
        {
            Car car = new Car()
            {
                Lv = cars[i].Lv,
                Name = cars[i].Name,
                Speed =cars[i].Speed,
                Income = cars[i].Income,
                IncomeUnit = cars[i].IncomeUnit ,
                GiveLv = cars[i].GiveLv,
                Coin = cars[i].Coin,
                CoinUnit = cars[i].CoinUnit,
                Diamonds = cars[i].Diamonds,
                Price = cars[i].Price,
                PriceUnit = cars[i].PriceUnit

            };
            info.Add(car);
        }
        return info;
    }
    private void Recovery(List<Car> _cars)
    {
        cars = _cars;
    }
    /// <summary>
    /// Saves the table and reloads it from the archive, which rebuilds cars as fresh objects. BuyLv
    /// must be at least 1 because it is used as BuyLv - 1.
    /// </summary>
    public void UpdateCarList()
    {
        SaveCarList();
        Recovery(JsonConvert.DeserializeObject<List<Car>>(ArchiveManager.CarList));
        Unit2String.UnitToString(Instance.cars[ArchiveManager.BuyLv - 1].Coin, Unit2String.UType(Instance.cars[ArchiveManager.BuyLv - 1].CoinUnit));
        MainUIForm.Current.UpdateBuyCarUI();
    }
    /// <summary>
    /// Scales the car's Coin by incCoins_lv1 for id 0 and by incCoins_lv2 otherwise, then puts the
    /// result back in display form. Values up to 10000 stay whole. Larger values move the decimal
    /// point three digits left once and add 3 to the unit index. Example: 9000 × 2 = "18000.0" →
    /// "18.000.0" → "18.0" before RemoveZroe1, stored with unit (UnitType)(old index + 3).
    /// </summary>
    public void CoinUp(int id)
    {
        double coin = 0;
        if (id == 0)
        {
            coin = cars[id].Coin * gameInfo.incCoins_lv1;
        }
        else
        {
           
            coin = cars[id].Coin * gameInfo.incCoins_lv2;
        }
       
        // The "f1" format always keeps exactly one decimal, which the substring steps below depend
        // on.
        string str = coin.ToString("f1");

        int index = str.IndexOf(".");
        int count = (int)Unit2String.UType(cars[id].CoinUnit);  //记录增加次数
        if (str.Length > 5)
        {
            
            if (double.Parse(str) <= 10000)
            {
                str = double.Parse(str).ToString();
            }
            else
            {
                if (index != -1)   
                {
                    str = str.Substring(0, index + 2);

                    if (str.Length > 5)    //如果小数点前有数字，保证小数点前只有三个数字
                    {
                        // The shift happens only once per call, so "1234567.8" becomes "1234.5"
                        // and not a three-digit value.
                        str = str.Insert(index - 3, ".");
                        index = str.IndexOf(".");
                        str = str.Substring(0, index + 2);
                        str = CalculatorUtil.RemoveZroe1(str);
                        count += 3;

                    }
                    else
                    {
                        coin = double.Parse(str);
                    }
                }
                else              //纯数字位数超过6 需要进位

                {
                    str = str.Insert(str.Length - 3, ".");
                    index = str.IndexOf(".");
                    str = str.Substring(0, index + 2);
                    str = CalculatorUtil.RemoveZroe1(str);
                    count += 3;
                }
            }

        }
        else if (index != -1)   //保证小数点前只有三位
        {
            str = str.Substring(0, index + 2);
            str = CalculatorUtil.RemoveZroe1(str);
        }

        // When no unit is involved, the decimal part is cut off and only the integer is stored;
        // 1500.0 is stored as 1500.
        if (count == 0)    //不需要增加进位
        {
            index = str.IndexOf(".");
            if (index != -1)
            {
                str = str.Substring(0, index);
            }

            cars[id].Coin = double.Parse(str);
        }
        else              //增加count级进位
        {
            cars[id].Coin = double.Parse(str);

            cars[id].CoinUnit = ((UnitType)count).ToString();
        }
    }
    /// <summary>
    /// Adds one to the entry for this level, or adds a new entry with Count 1, so getCars keeps one
    /// entry per level.
    /// </summary>
    public void GetCar(int lv)
    {
        if (getCars.Count != 0)
        {
            for (int i = 0; i < getCars.Count; i++)
            {
                if(getCars[i].Lv == lv)
                {
                    getCars[i].Count++;
                    return;
                }
              
            }
        }

        GetCar c = new GetCar();
        c.Lv = lv;
        c.Count = 1;
        getCars.Add(c);
       
    }

    /// <summary>
    /// A null archive leaves the current list as it is; otherwise the list is replaced with copies
    /// of the saved entries.
    /// </summary>
    private void RecoveryTask1_0List(Task1_0List task1_0List)
    {
        if (task1_0List == null)
        {
            return;
        }
        task1_0s.Clear();
        for (int i = 0; i < task1_0List.task1_0s.Count; i++)
        {
            Task1_0 task1_0 = new Task1_0()
            {
                condition1 = task1_0List.task1_0s[i].condition1,
                condition2 = task1_0List.task1_0s[i].condition2,
                IsComplete = task1_0List.task1_0s[i].IsComplete
            };
            task1_0s.Add(task1_0);
        }
    }
    /// <summary>
    /// Copies every entry into a new wrapper so that it can be serialized.
    /// </summary>
    private GetCarList SaveGetCar()
    {
        GetCarList getCarList = new GetCarList();
        List<GetCar> getCars_1 = new List<GetCar>();
        for (int i = 0; i < getCars.Count; i++)
        {
            GetCar getCar = new GetCar()
            {
                Lv = getCars[i].Lv,
                Count = getCars[i].Count
            };
            getCars_1.Add(getCar); 
        }
        getCarList.getCars = getCars_1;
        return getCarList;
    }

    private void RecoveryGetCar(GetCarList getCarList)
    {
        if (getCarList == null)
        {
            return;
        }
        getCars.Clear();
        for (int i = 0; i < getCarList.getCars.Count; i++)
        {
            GetCar getCar = new GetCar()
            {
                Lv = getCarList.getCars[i].Lv,
                Count = getCarList.getCars[i].Count
            };
            getCars.Add(getCar);
        }
    }

    private Task1_0List SaveTask1_0()
    {
        Task1_0List task1_0List = new Task1_0List();
       
        List<Task1_0> task1_0s_1 = new List<Task1_0>();
        for (int i = 0; i < task1_0s.Count; i++)
        {
            Task1_0 task1_0 = new Task1_0()
            {
                condition1 = task1_0s[i].condition1,
                condition2 = task1_0s[i].condition2,
                IsComplete = task1_0s[i].IsComplete
            };
            task1_0s_1.Add(task1_0);
        }
        task1_0List.task1_0s = task1_0s_1;
        return task1_0List;
    }
    /// <summary>
    /// True once the tally for lv reaches count; a level that was never obtained gives false.
    /// </summary>
    public bool IsComplete(int lv,int count)
    {
        if(getCars == null)
        {
            return false;
        }
        
        for (int i = 0; i < getCars.Count; i++)
        {
            if (getCars[i].Lv  == lv )
            {
                if(getCars[i].Count >= count)
                {
                    return true;
                }
            }
        }
       
        return false;
    }
    /// <summary>
    /// Returns the tally for lv, or 0 if that level was never obtained.
    /// </summary>
    public int QueryTimes(int lv)
    {
        if (getCars == null)
        {
            return 0;
        }
        for (int i = 0; i < getCars.Count; i++)
        {
            if (getCars[i].Lv == lv)
            {
               return getCars[i].Count;
                
            }
        }
        
        return 0;
    }

    /// <summary>
    /// A TaskYear of 0 means no date was ever stored, so today's date is recorded without resetting
    /// anything. Otherwise the daily counters reset when the stored date is earlier than today,
    /// comparing year, then month, then day. A stored date later than today resets nothing.
    /// </summary>
    private void TaskUpdate()
    {
        if (ArchiveManager.TaskYear == 0)
        {
            SaveTaskTime();
            return;
        }
        
        if (ArchiveManager.TaskYear < DateTime.Now.Year)
        {
            SaveTaskTime(true);
        }
        else
        {
            if (ArchiveManager.TaskYear == DateTime.Now.Year )
            {
                if (ArchiveManager.TaskMonth < DateTime.Now.Month)
                {
                    SaveTaskTime(true);
                }
                else
                {
                    if (ArchiveManager.TaskMonth == DateTime.Now.Month)
                    {
                        if (ArchiveManager.TaskDay < DateTime.Now.Day)
                        {
                            SaveTaskTime(true);
                        }
                    }
                }
            }
        }
    
       
    }
    private void SaveTaskTime(bool flag = false)
    {
        ArchiveManager.TaskYear = DateTime.Now.Year;
        ArchiveManager.TaskMonth = DateTime.Now.Month;
        ArchiveManager.TaskDay = DateTime.Now.Day;
        if (flag)
        {
            ArchiveManager.DailyLogin = 0;
            ArchiveManager.SynthesisCount = 0;
            ArchiveManager.VideoCount = 0;
            ArchiveManager.SuperMinesOne = 0;
            // The turntable refills to 3 uses each day.
            ArchiveManager.TurntableCount = 3;
            ArchiveManager.Turntable = 0;
        }
        
    }
    /// <summary>
    /// A Year of 0 means the player has never signed in, so the result is true. Otherwise it is
    /// true only when today is after the stored date. For example, if the stored month is 12 of the
    /// previous year and today is in month 1, the later year makes it true.
    /// </summary>
    public bool IsSign()
    {
        if (ArchiveManager.Year == 0)
        {
            return true;
        }

        if (DateTime.Now.Year >= ArchiveManager.Year)
        {
            if (DateTime.Now.Month >= ArchiveManager.Month)
            {
                if (DateTime.Now.Year > ArchiveManager.Year || DateTime.Now.Month > ArchiveManager.Month || DateTime.Now.Day > ArchiveManager.Day)
                {
                    return true;
                }

                return false;
            }
            else
            {
                if (DateTime.Now.Year > ArchiveManager.Year)
                {
                    return true;
                }
                return false;
            }

        
        }
        return false;
    }
}
