using GameFramework.Event;
using GameMain;
using UnityEngine;

namespace HotFix
{
    /// <summary>
    /// Hot-fix side of the purchases: handles IAPPurchaseEvent. The free-trial request
    /// (IAPComponent.OnClickedFreeTrialButton) goes to IAPComponent's subscription purchase.
    /// </summary>
    public class IAPHotFix
    {
        /// <summary>
        /// Guards against subscribing twice, which would buy twice per request.
        /// </summary>
        public bool IsRegistedEvent
        {
            get;
            private set;
        } = false;

        /// <summary>
        /// 构造
        /// </summary>
        public IAPHotFix()
        {
            SubscribeIAPEvent();
        }

        /// <summary>
        /// 订阅IAP购买事件
        /// </summary>
        public bool SubscribeIAPEvent()
        {
            if (!IsRegistedEvent)
            {
                GameEntry.Event.Subscribe(IAPPurchaseEvent.EventId, OnIAPPurchaseEvent);
                IsRegistedEvent = true;
            }
            return IsRegistedEvent;
        }

        /// <summary>
        /// UserData names the request; "OnClickedFreeTrialButton" buys the subscription at Index.
        /// </summary>
        public void OnIAPPurchaseEvent(object sender, GameEventArgs e)
        {
            IAPPurchaseEvent ne = e as IAPPurchaseEvent;
            if (ne == null)
            {
                return;
            }
            string request = ne.UserData as string;
            if (request == "OnClickedFreeTrialButton")
            {
                Debug.Log("HotFix: free trial requested, buying the subscription");
                GameEntry.MyIAPComponent.BuySubscription(ne.Index);
            }
        }
    }
}
