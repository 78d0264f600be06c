/*
 * Notifies listeners of an in-app purchase through GameFramework events, carrying user data, a
 * sender and an integer Index. Id returns the class-wide EventId, Fill copies another instance's
 * fields, and Clear resets them for reuse.
 */
using System;
using GameFramework.Event;

namespace GameMain
{
    public class IAPPurchaseEvent : GameEventArgs
    {
        public IAPPurchaseEvent(object userdata, object sender, int index)
        {
            UserData = userdata;
            SenderData = sender;
            Index = index;
        }

        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public static readonly int EventId = typeof(IAPPurchaseEvent).GetHashCode();


        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        /// <summary>
        /// 获取用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取发送者
        /// </summary>
        public object SenderData
        {
            get;
            private set;
        }


        /// <summary>
        /// id
        /// </summary>
        public int Index
        {
            get;
            private set;
        }

        /// <summary>
        /// 清理事件。
        /// </summary>
        public override void Clear()
        {
            UserData = null;
            SenderData = null;
            // A cleared event reports Index 0, the same as a genuine purchase with index 0, so
            // Index alone cannot show that an event was reset.
            Index = 0;
        }

        /// <summary>
        /// 填充事件。
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public IAPPurchaseEvent Fill(IAPPurchaseEvent e)
        {
            // User data and sender become shared references, while Index is copied by value.
            UserData = e.UserData;
            SenderData = e.SenderData;
            Index = e.Index;
            return this;
        }
    }

}
