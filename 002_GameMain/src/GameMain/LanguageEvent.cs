/*
 * Announces a language switch through GameFramework's event system, carrying user data and a
 * boolean Update. Id returns the class-wide EventId so subscribers can match it, Fill copies
 * another instance, and Clear resets the fields for reuse.
 */
using GameFramework.Event;

namespace GameMain
{
    public class LanguageEvent : GameEventArgs
    {


        #region 属性

        /// <summary>
        /// 获取切换语言事件编号。
        /// </summary>
        public static readonly int EventId = typeof(LanguageEvent).GetHashCode();

        /// <summary>
        /// 获取用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }


        /// <summary>
        /// 获取切换的事件
        /// </summary>
        public bool Update
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取切换语言事件编号。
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
        /// 创建切换语言实例。
        /// </summary>
        /// <param name="userdata"></param>
        /// <param name="value"></param>
        public LanguageEvent(object userdata, bool value)
        {
            UserData = userdata;
            Update = value;
        }

        /// <summary>
        /// 清理切换语言实例。
        /// </summary>
        public override void Clear()
        {
            UserData = null;
            // Update resets to false, so a cleared event and one raised with false read the same.
            Update = false;
        }

        /// <summary>
        /// 填充切换语言实例
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public LanguageEvent Fill(LanguageEvent e)
        {
            // Copies the user data reference without cloning it, and copies the flag by value.
            UserData = e.UserData;
            Update = e.Update;
            return this;
        }
        #endregion
    }
}
