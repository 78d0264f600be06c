/*
 * Event argument that carries only a user-data object and a sender for a custom ad notification.
 * It is raised through GameFramework's event system, identified by its class-wide EventId, and
 * made reusable by Clear nulling both fields.
 */
using GameFramework.Event;
using GameFramework;
using ProtoBuf;

namespace GameMain
{
    public class FaceBookAdmobCustomEvent : GameEventArgs
    {
        public FaceBookAdmobCustomEvent(object userdata, object sender)
        {
            UserData = userdata;
            SenderData = sender;
        }

        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public static readonly int EventId = typeof(FaceBookAdmobCustomEvent).GetHashCode();


        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public override int Id
        {
            get
            {
                // Every instance returns the same value, taken from this class's Type hash, so a
                // handler registered for EventId receives all of these events.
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
        /// 清理事件。
        /// </summary>
        public override void Clear()
        {
            UserData = null;
            SenderData = null;
        }

        /// <summary>
        /// 填充事件。
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public FaceBookAdmobCustomEvent Fill(FaceBookAdmobCustomEvent e)
        {
            // Both references are shared with e rather than cloned.
            UserData = e.UserData;
            SenderData = e.SenderData;
            return this;
        }

    }
}
