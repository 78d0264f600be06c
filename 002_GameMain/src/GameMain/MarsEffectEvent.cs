/*
 * Event for sparks on the map that switches their light effect, with user data and an Open flag
 * for on or off.
 */
using GameFramework;
using GameFramework.Event;


namespace GameMain
{
    /// <summary>
    /// 地图上的火星事件，用于光效开启
    /// </summary>
    public class MarsEffectEvent : GameEventArgs
    {
        /// <summary>
        /// Stores the caller's user data and the on/off flag exactly as passed.
        /// </summary>
        public MarsEffectEvent(object userdata, bool open)
        {
            this.UserData = userdata;
            Open = open;
        }
        /// <summary>
        /// 事件号
        /// </summary>
        public static readonly int EventId = typeof(MarsEffectEvent).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        /// <summary>
        /// 用户自定义数据
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否开启
        /// </summary>
        public bool Open
        {
            get;
            private set;
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public override void Clear()
        {
            // After clearing, the event reads as closed with no user data.
            UserData = null;
            Open = false;
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        public MarsEffectEvent Fill(MarsEffectEvent e)
        {
            UserData = e.UserData;
            Open = e.Open;
            return this;
        }
    }
}
