/*
 * Routes each rewarded-ad and interstitial request from the UI to one of two ad provider
 * components, chosen by the inspector field AdmobType. Every public method switches on AdmobType.
 * It forwards its argument unchanged to the method of the same name on
 * GameEntry.MyGoogleAdmobComponent or GameEntry.MyFaceBookComponent. AdmobType is the only shared
 * state, and it is read again on every call. When AdmobType matches neither case, the request is
 * dropped without any log or return value.
 */
using GameMain;
using UnityEngine;
using UnityGameFramework.Runtime;

/// <summary>
/// 广告控制器，不知道渠道 必须要在上层做判断
/// </summary>
public class AdmobComponent : GameFrameworkComponent
{
    /// <summary>
    /// Set in the inspector; each dispatch method below reads it at call time, so changing it while
    /// the game runs sends later clicks to the other provider.
    /// </summary>
    [Header("当前广告类型")]
    public CurrentAdmobType AdmobType;

    /// <summary>
    /// The override keeps the base class's Awake work, which would be skipped if the base call were
    /// removed.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
    }
    
    /// <summary>
    /// 矿石用于广告SDK之间的传值
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedSuperMineResultAdmobButton(object sender)
    {
        // The sender is passed through as the same object reference, so the provider receives
        // whatever the calling UI handed in.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedSuperMineResultAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedSuperMineResultAdmobButton(sender);
                break;
        }
    }

    /// <summary>
    /// 升级广告
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedAdmobBuyCarFreeUpGraderButton(object sender)
    {
        // Both branches call methods with identical names and signatures, so a rename on one
        // provider class must be matched here and on the other provider.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedAdmobBuyCarFreeUpGraderButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedAdmobBuyCarFreeUpGraderButton(sender);
                break;

        }
    }

    /// <summary>
    /// 免费矿车广告.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedAdmobFreeCarFreeUpGraderButton(object sender)
    {
        // There is no default branch, so with neither provider selected this free-cart request
        // ends here.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedAdmobFreeCarFreeUpGraderButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedAdmobFreeCarFreeUpGraderButton(sender);
                break;
        }
    }

    /// <summary>
    /// 获得钻石回调.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedFreeDiamondButton(object sender) 
    {
        // The method returns nothing, so any outcome of the diamond ad can only come back through
        // the provider's own handling of sender.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedFreeDiamondButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedFreeDiamondButton(sender);
                break;

        }

    }

    /// <summary>
    /// 获得金币回调.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedFreeGoldButton(object sender)
    {
        // Same dispatch shape as the diamond request; only the target method differs.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedFreeGoldButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedFreeGoldButton(sender);
                break;
        }
    }
    /// <summary>
    /// 胜利时看到广告
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedGameWinAdmobButton(object sender)
    {
        // The win and fail requests use separate provider entry points, so each provider can tell
        // which result screen sent the request.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedGameWinAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedGameWinAdmobButton(sender);
                break;
        }
    }

    /// <summary>
    /// 失败时看到广告
    /// </summary>

    ///  <param name="sender">Sender.</param>
    public void OnClickedGameFailAdmobButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedGameFailAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedGameFailAdmobButton(sender);
                break;
        }
    }
    
    /// <summary>
    /// 切换场景时看到广告
    /// </summary>
    public void OnClickedTriggerUIInterstitialAdmobButton(GameObject go)
    {
        // This method takes a GameObject instead of an object, unlike its siblings.
        // UFOUIForm.GetReward passes its own gameObject here when Random.value is at most 0.7.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedTriggerUIInterstitialAdmobButton(go);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedTriggerUIInterstitialAdmobButton(go);
                break;
        }
    }

    /// <summary>
    /// 欢迎双倍收益
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedAdmobWelcomeDoubleIncomeButton(object sender) 
    {
        // Dispatch for the welcome double-income offer; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedAdmobWelcomeDoubleIncomeButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedAdmobWelcomeDoubleIncomeButton(sender);
                break;

        }
    }

    /// <summary>
    /// 加速广告
    /// </summary>
    /// <param name="sender">Sender.</param>

    public void OnClickedAdmobSpeedButton(object sender)
    {
        // Dispatch for the speed-up offer; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedAdmobSpeedButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedAdmobSpeedButton(sender);
                break;

        }
    }

    /// <summary>
    /// 领取收益广告
    /// </summary>
    public void OnClickedAdmobIncomeButton(object sender) 
    {
        // Dispatch for the collect-income offer; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedAdmobIncomeButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedAdmobIncomeButton(sender);
                break;

        }
    }

    /// <summary>
    /// 矿场升级广告.
    /// </summary>
    /// <param name="sender">Sender.</param>

    public void OnClickedBaseUpgradeAdmobButton(object sender)
    {
        // Dispatch for the base upgrade offer; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedBaseUpgradeAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedBaseUpgradeAdmobButton(sender);
                break;
        }
    }

    /// <summary>
    /// 转盘广告.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedTurntableAdmobButton(object sender)
    {
        // Dispatch for the turntable offer; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedTurntableAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedTurntableAdmobButton(sender);
                break;

        }
    }

    /// <summary>
    /// 点击购买钻石免费按钮
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedAdmobFreeBuyButton(object sender) 
    {
        // Dispatch for the free diamond purchase button; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedAdmobFreeBuyButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedAdmobFreeBuyButton(sender);
                break;
        }
    }
    

    /// <summary>
    /// 购买直接送 用以开始游戏
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedRewardBasedVideoAdmobDiscountButton(object sender)
    {       
         // Dispatch for the discount offer; the sender is forwarded as-is.
         switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedRewardBasedVideoAdmobDiscountButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedRewardBasedVideoAdmobDiscountButton(sender);
                break;

        }
    }

    /// <summary>
    /// 等级矿提前刷新特殊箱子.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedRewardBasedVideoAdmobBoxButton(object sender) {
        // Dispatch for the early special-box refresh; the sender is forwarded as-is.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedRewardBasedVideoAdmobBoxButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedRewardBasedVideoAdmobBoxButton(sender);
                break;
        }
    }

    /// <summary>
    /// UFO右键看广告得奖励.
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickedRewardBasedVideoAdmobUFOButton(object sender)
    {
        // UFOUIForm.OnClickedFreeGetAdmobButton calls this with the form itself as sender. In the
        // editor, that form has already granted its reward through ExcuteAdmob before this
        // dispatch runs.
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameEntry.MyGoogleAdmobComponent.OnClickedRewardBasedVideoAdmobUFOButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameEntry.MyFaceBookComponent.OnClickedRewardBasedVideoAdmobUFOButton(sender);
                break;
        }
    }
}
