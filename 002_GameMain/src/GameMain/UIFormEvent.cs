/*
 * Reports that a UI form opened or closed through GameFramework's event system, carrying user data
 * and an IsOpen flag. Id returns the class-wide EventId for subscriber matching, Fill copies
 * another instance's fields, and Clear resets them for reuse.
 */
using GameFramework.Event;

namespace GameMain
{
    public class UIFormEvent : GameEventArgs
    {


        #region 属性

        /// <summary>
        /// 获取界面事件编号。
        /// </summary>
        public static readonly int EventId = typeof(UIFormEvent).GetHashCode();

        /// <summary>
        /// 获取用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }


        /// <summary>
        /// 获取界面是否打开
        /// </summary>
        public bool IsOpen
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取界面事件编号。
        /// </summary>
        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        #endregion
        #region 构造

        /// <summary>
        /// 创建界面事件实例。
        /// </summary>
        /// <param name="userdata"></param>
        /// <param name="open"></param>
        public UIFormEvent(object userdata, bool open)
        {
            UserData = userdata;
            IsOpen = open;
        }

        /// <summary>
        /// 清理界面事件实例。
        /// </summary>
        public override void Clear()
        {
            UserData = null;
            // A cleared event reads IsOpen false, the same as a genuine close notification.
            IsOpen = false;
        }

        /// <summary>
        /// 填充界面事件实例
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public UIFormEvent Fill(UIFormEvent e)
        {
            // The user data object is shared with e rather than copied, while IsOpen is copied by
            // value.
            UserData = e.UserData;
            IsOpen = e.IsOpen;
            return this;
        }
        #endregion
    }
}
