/*
 * Carries an ad reward notification through the GameFramework event system. The constructor or
 * Fill sets the user data, the sender and a label. Id returns the shared EventId so handlers can
 * match the event, and Clear empties every field so a reused instance keeps nothing from its last
 * use.
 */
using GameFramework.Event;

namespace GameMain
{
    public class ExcuteAdmobRewardEvent : GameEventArgs
    {
        public ExcuteAdmobRewardEvent(object userdata, object sender, string label)
        {
            UserData = userdata;
            SenderData = sender;
            Label = label;
        }

        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public static readonly int EventId = typeof(ExcuteAdmobRewardEvent).GetHashCode();


        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public override int Id
        {
            get
            {
                // The value comes from this class's Type hash and is computed once, so every
                // instance reports the same Id that subscribers compare against EventId.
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
            Label = null;
        }

        /// <summary>
        /// 填充事件。
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public ExcuteAdmobRewardEvent Fill(ExcuteAdmobRewardEvent e)
        {
            // This is a shallow copy: this instance ends up sharing the same UserData and
            // SenderData objects as e, and nothing is cloned.
            UserData = e.UserData;
            SenderData = e.SenderData;
            Label = e.Label;
            return this;
        }
    }

}
