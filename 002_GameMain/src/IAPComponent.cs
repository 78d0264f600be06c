/*
 * Wraps Unity IAP for a diamond shop and a VIP subscription. Start copies the Android or iOS
 * product lists into the Current lists (the editor uses the Android ones), and
 * InitializePurchasing then registers the listed IDs with a ConfigurationBuilder and starts
 * UnityPurchasing with this component as listener. OnInitialized stores the controller and
 * extensions in static fields, which IsInitialized checks and which every purchase and restore
 * call goes through. Purchases start in BuyProductID and finish in ProcessPurchase, which looks
 * the product ID up in the Current lists to grant diamonds or VIP and report to analytics;
 * failures go to OnPurchaseFailed.
 */
using GameFramework;
using GameFramework.Event;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityGameFramework.Runtime;

public class IAPComponent : GameFrameworkComponent, IStoreListener
{
    public static IStoreController m_StoreController;          // The Unity Purchasing system.
    public static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    /// <summary>
    /// Both extension fields are filled in OnInitialized; RestorePurchases picks one of them by
    /// platform, and the Apple one also registers the deferred-purchase listener.
    /// </summary>
    public static IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
    public static IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// A product's position in this list is the index BuyConsumableProductByIndex takes;
    /// ProcessPurchase grants its DiamondCount and sends its USDPrice to analytics.
    /// </summary>
    [Header("苹果一次性消耗品产品数据")]
    public List<ConsumableProductData> IOSConsumableProductsList = new List<ConsumableProductData>()
    {
        new ConsumableProductData(){ Name="钻石100",ID="com.galaxyminer.ios.one", DiamondCount=100,USDPrice=0.99f,HKDPrice=8,Discount=0},
        new ConsumableProductData(){ Name="钻石600",ID="com.galaxyminer.ios.two", DiamondCount=600,USDPrice=4.99f,HKDPrice=38,Discount=20},
        new ConsumableProductData(){ Name="钻石1400",ID="com.galaxyminer.ios.three",DiamondCount=1400,USDPrice=9.99f,HKDPrice=78,Discount=40},
        new ConsumableProductData(){ Name="钻石3200", ID="com.galaxyminer.ios.four",DiamondCount=3200,USDPrice=19.99f,HKDPrice=158,Discount=60 },
        new ConsumableProductData(){ Name="钻石9000", ID="com.galaxyminer.ios.five",DiamondCount=9000,USDPrice=49.99f,HKDPrice=398,Discount=80 },
        new ConsumableProductData(){ Name="钻石20000", ID="com.galaxyminer.ios.six",DiamondCount=20000,USDPrice=99.99f,HKDPrice=788,Discount=100 }
    };



    [Header("安卓一次性消耗品产品数据")]
    public List<ConsumableProductData> AndroidConsumableProductsList = new List<ConsumableProductData>()
    {
        new ConsumableProductData(){ Name="钻石100",ID="com.galaxyminer.mars.one",DiamondCount=100,USDPrice=0.99f,HKDPrice=8,Discount=0},
        new ConsumableProductData(){ Name="钻石600",ID="com.galaxyminer.mars.two",DiamondCount=600,USDPrice=4.99f,HKDPrice=38,Discount=20},
        new ConsumableProductData(){ Name="钻石1400",ID="com.galaxyminer.mars.three",DiamondCount=1400,USDPrice=9.99f,HKDPrice=78,Discount=40},
        new ConsumableProductData(){ Name="钻石3200",ID="com.galaxyminer.mars.four",DiamondCount=3200,USDPrice=19.99f,HKDPrice=158,Discount=60 },
        new ConsumableProductData(){ Name="钻石9000",ID="com.galaxyminer.mars.five",DiamondCount=9000,USDPrice=49.99f,HKDPrice=398,Discount=80 },
        new ConsumableProductData(){ Name="钻石20000",ID="com.galaxyminer.mars.six",DiamondCount=20000,USDPrice=99.99f,HKDPrice=788,Discount=100 }
    };

  



    /// <summary>
    /// 当前一次性消耗品产品数据
    /// </summary>
    [Header("当前一次性消耗品产品数据")]
    public List<ConsumableProductData> CurrentConsumableProductDatas;
    /// <summary>
    /// 当前订阅产品数据
    /// </summary>
    [Header("当前订阅产品数据")]
    public List<SubscriptionProductData> CurrentSubscriptionProductDatas;

  

    /// <summary>
    /// Entry 0 is priced in USD and entry 1 in HKD, and both share one store ID; BuySubscription
    /// chooses between them by system language.
    /// </summary>
    [Header("IOS订阅产品数据")]
    public List<SubscriptionProductData> IOSSubcriptionProductsList = new List<SubscriptionProductData>()
    {
        new SubscriptionProductData(){ Name="VIP(美元)", Area="USD",ID="gmsubscribeVIP", Price=7.99f,Discount=0},
        new SubscriptionProductData(){ Name="VIP(港币)",Area="HKD", ID="gmsubscribeVIP", Price=38f,Discount=0}
    };
    [Header("安卓订阅产品数据")]
    public List<SubscriptionProductData> AndroidSubcriptionProductsList = new List<SubscriptionProductData>()
    {
        new SubscriptionProductData(){ Name="VIP(美元)", Area="USD",ID="gmvipsubscribe", Price=7.99f,Discount=0},
        new SubscriptionProductData(){ Name="VIP(港币)", Area="HKD",ID="gmvipsubscribe", Price=38f,Discount=0}
    };

    /// <summary>
    /// The getter reads true while the stored int is 0 or the key is absent (default 0). Setting
    /// true stores 1, after which the getter reads false.
    /// </summary>
    public bool FirstTryOutVIP
    {
        get
        {
            return PlayerPrefs.GetInt("FirstTryOutVIP", 0) == 0;

        }
        set
        {
                PlayerPrefs.SetInt("FirstTryOutVIP", value ? 1 : 0);
         

            
        }
    }
    /// <summary>
    /// Keeps a purchase time as text in PlayerPrefs and measures elapsed time against it. A
    /// missing, empty or unparsable value reads false.
    /// </summary>
    public bool HasFreeTryOutVIPThreeDay
    {
        get
        {
            string v=PlayerPrefs.GetString("HasFreeTryOutThreeDay", null);

            if (string.IsNullOrEmpty(v))
            {
                return false;
            }
            else
            {
                // TryParse reads the text written by DateTime.Now.ToString() in the setter; both
                // use the current culture.
                if (DateTime.TryParse(v,out DateTime result))
                {
                    TimeSpan c = DateTime.Now - result;   
                    Debug.LogError(string.Format("在 {0} 时购买,到现在已经过去了：{1} 秒",v,c.Hours));
                    return c.Seconds < 10;
                }
                else
                {
                    return false;
                }
              
            }
        }
        set
        {
            if (value)
            {
                // Setting true stamps the current local time, which restarts the getter's
                // elapsed-time measurement.
                PlayerPrefs.SetString("HasFreeTryOutThreeDay", DateTime.Now.ToString());
                Debug.LogError("设置购买时间  "+ DateTime.Now.ToString());
            }
         
            else
            {
                // An empty string is what the getter's IsNullOrEmpty check treats as false.
                PlayerPrefs.SetString("HasFreeTryOutThreeDay","");
                Debug.LogError("清空购买时间  "+ PlayerPrefs.GetString("HasFreeTryOutThreeDay", "xx:xx:xx"));
            }

        }
    }



    /// <summary>
    /// Kept only in memory: ProcessPurchase sets it true on a subscription purchase, and this
    /// component never writes it to PlayerPrefs.
    /// </summary>
    public bool HasSubscriptionVIP { get; set; }



    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// The Current lists must be assigned before InitializePurchasing runs, because it reads their
    /// Count. On platforms that match none of these branches, they keep whatever value they already
    /// had.
    /// </summary>
    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CurrentConsumableProductDatas = AndroidConsumableProductsList;
            CurrentSubscriptionProductDatas = AndroidSubcriptionProductsList;
            Debug.LogError(AndroidConsumableProductsList.Count);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            CurrentConsumableProductDatas = IOSConsumableProductsList;
            CurrentSubscriptionProductDatas = IOSSubcriptionProductsList;

            Debug.LogError(IOSConsumableProductsList.Count);

        }
        else if(Application.isEditor)
        {
            CurrentConsumableProductDatas = AndroidConsumableProductsList;
            CurrentSubscriptionProductDatas = AndroidSubcriptionProductsList;
        }

        InitializePurchasing();



    }

    /// <summary>
    /// 是否初始化
    /// </summary>
    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// 初始设置
    /// </summary>
    public void InitializePurchasing()
    {
        //如果已经初始化，直接返回
        if (IsInitialized() == true)
        {
            Debug.LogError("已经初始化过了！");
            return;
        }
        // The fake store UI mode only affects the simulated store used in the editor.
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);
        ProductCatalog.LoadDefaultCatalog();

        Debug.Log(string.Format("当前一次性消耗商品数量：{0}",this.CurrentConsumableProductDatas.Count));
        Debug.Log(string.Format("当前订阅商品数量：{0}", this.CurrentSubscriptionProductDatas.Count));




        // IDs are added only on the Android, iPhone or OSX players or in the editor. On any other
        // platform, the builder gets no products from these loops.
        for (int i = 0; i < CurrentConsumableProductDatas.Count; i++)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.OSXPlayer)
            {
                builder.AddProduct(CurrentConsumableProductDatas[i].ID, ProductType.Consumable);
                Debug.Log(CurrentConsumableProductDatas[i]);
            }
            else if (Application.isEditor)
            {
                builder.AddProduct(CurrentConsumableProductDatas[i].ID, ProductType.Consumable);
            }

        }
        for (int i = 0; i < CurrentSubscriptionProductDatas.Count; i++)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.OSXPlayer)
            {
                builder.AddProduct(CurrentSubscriptionProductDatas[i].ID, ProductType.Consumable);
                Debug.Log(CurrentSubscriptionProductDatas[i]);
            }
            else if(Application.isEditor)
            {
                builder.AddProduct(CurrentSubscriptionProductDatas[i].ID, ProductType.Consumable);
            }


        }


        Debug.Log("IAP执行初始化");
        // Initialization is asynchronous: the result arrives in OnInitialized or
        // OnInitializeFailed. Until then IsInitialized is false, so a BuyProductID call made in
        // between starts InitializePurchasing again.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// In the macOS and Windows editors, this only logs success and never contacts a store.
    /// OnInitialized calls it once the store is ready.
    /// </summary>
    public void StartRestore()
    {
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.LogError("Restore success!");
            return;
        }
        RestorePurchases();
    }

    #region F Privates
    /// <summary>
    /// Does nothing before initialization. iPhone and OSX players restore through the Apple
    /// extension, Android through the Google Play extension, and OnTransactionsRestored only logs
    /// the result.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.LogError("没有初始化");
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            m_GooglePlayStoreExtensions.RestoreTransactions(OnTransactionsRestored);
        }
        else
        {
            Debug.LogError("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Registered in OnInitialized; it only logs the deferred product's ID and grants nothing.
    /// </summary>
    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored." + success);
    }

    #endregion

    #region 购买项目
    /// <summary>
    /// 根据序列号购买一次性消耗项目
    /// </summary>
    public bool BuyConsumableProductByIndex(int index)
    {

        // A true result means a purchase was requested, not granted; the grant arrives later
        // through ProcessPurchase. Outside the two editors, an index outside 0..Count-1 returns
        // false and buys nothing.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            BuyProductID(CurrentConsumableProductDatas[index].ID);
            Debug.LogError(string.Format("购买商品Index：{0}", index));
            return true;
        }
        else if (index >= 0 && index < this.CurrentConsumableProductDatas.Count)
        {
            BuyProductID(CurrentConsumableProductDatas[index].ID);
            return true;
        }


        return false;
    }

    public bool BuySubscriptionProductByIndex(int index)
    {
        // In the editors, this only logs and returns true without contacting the store.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.LogError(string.Format("购买商品Index：{0}", index));
            return true;
        }
        else if (index >= 0 && index < this.CurrentSubscriptionProductDatas.Count)
        {
            BuyProductID(CurrentSubscriptionProductDatas[index].ID);
            return true;
        }


        return false;
    }

    public void BuySubscription(int? index=null)
    {
        if (!index.HasValue)
        {
            index = 0;
        }
        // The index is finally set from the system language. Any Chinese variant takes entry 1
        // (the HKD-priced VIP) and every other language takes entry 0 (the USD one), so the list
        // needs at least two entries.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified
            ||Application.systemLanguage==SystemLanguage.ChineseTraditional
            || Application.systemLanguage == SystemLanguage.Chinese)
        {
            index = 1;
        }
        else
        {
            index = 0;
        }
        BuyProductID(this.CurrentSubscriptionProductDatas[index.Value].ID);
    }
    /// <summary>
    /// Starts an asynchronous purchase and returns at once. The outcome comes back through
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    public void BuyProductID(string productId)
    {
        Product item = null;
        if (IsInitialized())
        {
            // WithID yields null for an ID that was not added to the builder during
            // InitializePurchasing.
            item = m_StoreController.products.WithID(productId);
            Debug.LogError("Buy ProductID: " + productId);
            if (item != null && item.availableToPurchase)
            {
                Debug.LogError(string.Format("Purchasing product asychronously: '{0}'", item.definition.id));
                m_StoreController.InitiatePurchase(item);
                // Records a charge request with the product's localized title right after the
                // purchase is started. The same product ID is later reported as a success or a
                // failure by the listener callbacks.
                GameMain.GameEntry.MyTapDB.OnChargeRequest(item.transactionID, item.metadata.localizedTitle, 1, "Diamond", 1, "Iap");

                Debug.LogError("发送数据统计：transactionID:" + item.transactionID + "\n" + item.metadata.localizedTitle);

            }
            else
            {
                Debug.LogError("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // The request is dropped here rather than queued, so the caller must buy again after
            // OnInitialized has run.
            InitializePurchasing();
            Debug.LogError("没初始化");
        }
    }
    #endregion


    #region IStoreListener接口的方法实现

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

        Debug.Log("IAP OnInitialized");
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        // LogProductDefinitions and StartRestore both read m_StoreController, and RestorePurchases
        // requires IsInitialized. They must therefore stay after the assignments above.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        LogProductDefinitions();

        StartRestore();

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("OnInitializeFailed InitializationFailureReason:" + error);
        

        if (error != InitializationFailureReason.AppNotKnown && error != InitializationFailureReason.NoProductsAvailable)
        {
        }


    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        var productId = args.purchasedProduct.definition.id;
    
        Debug.LogError("=================购买成功====================  " + productId
        + " ," + args.purchasedProduct.transactionID + "," + args.purchasedProduct.definition.storeSpecificId);

        // For consumables, the first entry whose ID matches opens the main UI's reward view with
        // its DiamondCount and reports its USD price; break stops at that entry.
        for (int i = 0; i < CurrentConsumableProductDatas.Count; i++)
        {
            if (CurrentConsumableProductDatas[i].ID == productId)
            {
                MainUIForm.Current.OpenGetView(1, GameMain.GameEntry.MyIAPComponent.CurrentConsumableProductDatas[i].DiamondCount);
                GameMain.GameEntry.MyTapDB.onChargeSuccess(args.purchasedProduct.definition.id);
                GameMain.GameEntry.MyAppsFlyer.AddEvent("buy diamond", GameMain.GameEntry.MyIAPComponent.CurrentConsumableProductDatas[i].USDPrice.ToString());
                Debug.LogError("一次性消耗商品ID：" + productId + " 购买成功！");
                break;
            }
        }
        // Both entries of each subscription list share one ID, so this block runs once per
        // matching entry for a single purchase. On the second pass, the GetDiamondToday flag and
        // the already-stamped trial time keep the bonus and the time stamp from repeating.
        foreach (var item in CurrentSubscriptionProductDatas)
        {
            if (item.ID == productId)
            {
                Debug.LogError("订阅商品ID：" + productId + " 购买成功！");

                GameMain.GameEntry.MyTapDB.onChargeSuccess(args.purchasedProduct.definition.id);

                HasSubscriptionVIP = true;


                GameMain.GameEntry.MyAppsFlyer.AddEvent("buy vip", "vip");

                // The 10-diamond bonus is granted at most once while GetDiamondToday stays true,
                // and the money display is refreshed only if a main form exists.
                if (!GameMain.GameEntry.OtherData.GetDiamondToday)
                {
                    GameMain.GameEntry.OtherData.GetDiamondToday = true;
                    ArchiveManager.Diamonds += 10;//购买VIP后额外增加10钻石
                    MainUIForm.Current?.UpdateMoney();
                }


                // Each UI call is skipped when that form has no current instance.
                VIPUIForm.Current?.statrBtn.gameObject.SetActive(false);
                VIPUIForm.Current?.CloseVIPUIForm();
                VIPTipUIForm.Instance?.ShowOrHideUIForm(true);


                // The purchase time is stamped only when the getter reads false, so a stamp that
                // still reads true is not overwritten.
                if (!HasFreeTryOutVIPThreeDay)
                {
                    HasFreeTryOutVIPThreeDay = true;
                }
                
     
            }
        }

        // Complete tells Unity IAP that the transaction is finished, so it is not delivered again.
        // This is returned even when the ID matches neither list.
        return PurchaseProcessingResult.Complete;


    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.LogError(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));


        string errCode = "";

        // ExistingPurchasePending, ProductUnavailable and PurchasingUnavailable each get their own
        // message box (Error0 to Error2). Any other reason except UserCancelled and
        // PaymentDeclined shows Error3, and those two show no box at all.
        if (failureReason == PurchaseFailureReason.ExistingPurchasePending)
        {
            errCode = PurchaseFailureReason.ExistingPurchasePending.ToString() + " ," + failureReason.ToString();
            GameMain.MessageBoxUIForm.Instance?.AddMessageBoxDataAndShow(1, "Error0! " + failureReason.ToString(), errCode);


        }
        else if (failureReason == PurchaseFailureReason.ProductUnavailable)
        {
            errCode = PurchaseFailureReason.ProductUnavailable.ToString() + " ," + failureReason.ToString();
            GameMain.MessageBoxUIForm.Instance?.AddMessageBoxDataAndShow(1, "Error1! " + failureReason.ToString(), errCode);
        }
        else if (failureReason == PurchaseFailureReason.PurchasingUnavailable)
        {
            errCode = PurchaseFailureReason.ProductUnavailable.ToString() + " ," + failureReason.ToString();
            GameMain.MessageBoxUIForm.Instance?.AddMessageBoxDataAndShow(1, "Error2! " + failureReason.ToString(), errCode);
        }
        else if (failureReason != PurchaseFailureReason.UserCancelled && failureReason != PurchaseFailureReason.PaymentDeclined)
        {
            errCode = PurchaseFailureReason.Unknown.ToString() + " ," + failureReason.ToString();
            GameMain.MessageBoxUIForm.Instance?.AddMessageBoxDataAndShow(1, "Error3! " + failureReason.ToString(), errCode);

        }

        // Every failure is reported to analytics, including cancellations and declined payments.
        GameMain.GameEntry.MyTapDB.onChargeFail(product.definition.id, failureReason.ToString());

    }

    /// <summary>
    /// Needs m_StoreController, so it is only called from OnInitialized after the controller is
    /// stored.
    /// </summary>
    private void LogProductDefinitions()
    {
        foreach (var item in m_StoreController.products.all)
        {
            Debug.Log(string.Format("id: {0}\nstore-specific id: {1}\ntype: {2}\nenabled: {3}\n", new object[]
            {
                item.definition.id,
                item.definition.storeSpecificId,
                item.definition.type.ToString(),
                item.definition.enabled ? "enabled" : "disabled"
            }));
        }
    }



    #endregion

    /// <summary>
    /// Buys nothing itself. It fires an IAPPurchaseEvent through the framework's event component,
    /// with the clicked object as sender and serial id 0, and leaves the handling to the event's
    /// subscribers.
    /// </summary>
    public void OnClickedFreeTrialButton(object sender)
    {
        string userData = "OnClickedFreeTrialButton";
        int serialId = 0;
        GameMain.GameEntry.Event.Fire(this,new GameMain.IAPPurchaseEvent(userData,sender,serialId));
    }

}
