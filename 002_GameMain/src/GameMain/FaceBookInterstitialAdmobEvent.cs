/*
 * Reports one interstitial ad callback to game code. Besides user data and the sender, it carries
 * an EventType saying which callback fired and a string label. The constructor sets all four
 * fields and Fill copies them from another instance. Clear resets them so the instance can be
 * reused, and Id always returns the class-wide EventId.
 */
using GameFramework.Event;
using GameFramework;
using ProtoBuf;

namespace GameMain
{
    public class FaceBookInterstitialAdmobEvent : GameEventArgs
    {
        public FaceBookInterstitialAdmobEvent(object userdata, object sender, FaceBookInterstitialEventType event_Type,string label)
        {
            UserData = userdata;
            SenderData = sender;
            EventType = event_Type;
            this.Label = label;
        }

        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public static readonly int EventId = typeof(FaceBookInterstitialAdmobEvent).GetHashCode();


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
        /// 事件方法
        /// </summary>
        public FaceBookInterstitialEventType EventType
        {
            get;private set;
        }

        /// <summary>
        /// 获取广告Label
        /// </summary>
        public string Label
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
            // A cleared event reads InterstitialAdDidLoad here rather than an empty value, so
            // EventType alone cannot tell a reset instance from a real load notification.
            EventType = FaceBookInterstitialEventType.InterstitialAdDidLoad;
            Label = null;
        }

        /// <summary>
        /// 填充事件。
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public FaceBookInterstitialAdmobEvent Fill(FaceBookInterstitialAdmobEvent e)
        {
            // The references are copied as they are, so this instance and e share the same user
            // data, sender and label objects.
            UserData = e.UserData;
            SenderData = e.SenderData;
            EventType = e.EventType;
            Label = e.Label;
            return this;
        }
    }

}
