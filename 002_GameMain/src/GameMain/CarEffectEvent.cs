/*
 * Event for a car on the map, with user data and an Open flag saying whether its effect is
 * switched on or off.
 */
using GameFramework;
using GameFramework.Event;


namespace GameMain
{
    /// <summary>
    /// 地图上的车子操作事件
    /// </summary>
    public class CarEffectEvent : GameEventArgs
    {
        /// <summary>
        /// Stores the caller's user data and the on/off flag as given.
        /// </summary>
        public CarEffectEvent(object userdata, bool open)
        {
            this.UserData = userdata;
            Open = open;
        }
        /// <summary>
        /// 事件号
        /// </summary>
        public static readonly int EventId = typeof(CarEffectEvent).GetHashCode();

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
            // Resets the fields, so a cleared event reads as closed with no user data.
            UserData = null;
            Open = false;
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        public CarEffectEvent Fill(CarEffectEvent e)
        {
            UserData = e.UserData;
            Open = e.Open;
            return this;
        }
    }
}
