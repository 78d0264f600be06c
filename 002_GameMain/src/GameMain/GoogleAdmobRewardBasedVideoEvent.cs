/*
 * Wraps a rewarded video ad callback for GameFramework's event system. Data says which
 * GoogleAdmobEventType fired, EA keeps the callback's own EventArgs, and UserData and SenderData
 * travel alongside them. The constructor takes the event type first, followed by user data, sender
 * and arguments.
 */
using System;
using GameFramework.Event;

namespace GameMain
{
    public class GoogleAdmobRewardBasedVideoEvent : GameEventArgs
    {
        public GoogleAdmobRewardBasedVideoEvent(GoogleAdmobEventType data, object userdata, object sender, EventArgs e)
        {
            UserData = userdata;
            SenderData = sender;
            // EA is typed as the base EventArgs, so a handler that needs a more specific argument
            // type has to cast it.
            EA = e;
            Data = data;
        }

        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public static readonly int EventId = typeof(GoogleAdmobRewardBasedVideoEvent).GetHashCode();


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
        /// 获取广告发送者
        /// </summary>
        public object SenderData
        {
            get;
            private set;
        }
        /// <summary>
        /// 获取广告事件参数
        /// </summary>
        public EventArgs EA
        {
            get;
            private set;
        }

        /// <summary>
        /// 类型
        /// </summary>
        public GoogleAdmobEventType Data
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
            // After Clear, Data reads OnAdStarted, so a reset instance looks like a start
            // notification when only Data is checked.
            Data = GoogleAdmobEventType.OnAdStarted;
            SenderData = null;
            EA = null;
        }

        /// <summary>
        /// 填充事件。
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public GoogleAdmobRewardBasedVideoEvent Fill(GoogleAdmobRewardBasedVideoEvent e)
        {
            // All four fields are copied by reference or value, with no cloning.
            UserData = e.UserData;
            Data = e.Data;
            SenderData = e.SenderData;
            EA = e.EA;
            return this;
        }
    }

}
