/*
 * Event raised to report a change in the boss fight's status, with optional user data.
 * PlayerController subscribes to it through EventId and fires it with End when the player loses.
 */
using GameFramework;
using GameFramework.Event;


namespace GameMain
{
    public class BossBattleStatusEvent : GameEventArgs
    {
        public BossBattleStatusEvent(BossBattleStatus status, object userdata)
        {
            this.Status = status;
            this.UserData = userdata;
        }
        /// <summary>
        /// 事件号
        /// </summary>
        public static readonly int EventId = typeof(BossBattleStatusEvent).GetHashCode();
        public override int Id => EventId;

        /// <summary>
        /// 用户自定义数据。
        /// </summary>
        public object UserData
        {
            get;
            private set;
        }

        public BossBattleStatus Status
        {
            get;
            private set;
        }

        /// <summary>
        /// Resets both fields to defaults, so a cleared event reads as status Start rather than as
        /// having no status.
        /// </summary>
        public override void Clear()
        {
            this.UserData = null;
            this.Status = BossBattleStatus.Start;
        }

        /// <summary>
        /// Copies both fields from another instance and returns this one, so the call can be
        /// chained.
        /// </summary>
        public BossBattleStatusEvent Fill(BossBattleStatusEvent e)
        {
            this.UserData = e.UserData;
            this.Status = e.Status;
            return this;
        }
    }
}
