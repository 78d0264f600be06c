/*
 * Event that reports progress of a boss scene load: its scene index, scene name, load status and
 * user data. PlayerController fires it with LoadFinished from Awake, passing its own scene fields
 * and itself as user data.
 */
using GameFramework;
using GameFramework.Event;


namespace GameMain
{
	public class LoadBossSceneEventSets : GameEventArgs
	{
		/// <summary>
		/// 加载别的
		/// </summary>
		/// <param name="status"></param>
		/// <param name="userdata"></param>
		public LoadBossSceneEventSets(int index, string name, LoadSceneStatus status, object userdata)
		{
			this.SceneIndex = index;
			this.SceneName = name;
			this.CurrentStatus = status;
			this.UserData = userdata;
		}
		/// <summary>
		/// 事件号
		/// </summary>
		public static readonly int EventId = typeof(LoadBossSceneEventSets).GetHashCode();
		/// <summary>
		/// Taken from the type's hash, the same for every instance, so every subscriber to EventId
		/// sees every load of this kind.
		/// </summary>
		public override int Id => EventId;

		/// <summary>
		/// 场景索引
		/// </summary>
		public int SceneIndex
		{
			get;
			private set;
		}

		/// <summary>
		/// 场景名字
		/// </summary>
		public string SceneName
		{
			get;
			private set;
		}

		/// <summary>
		/// 当前状态
		/// </summary>
		public LoadSceneStatus CurrentStatus
		{
			get;
			private set;
		}

		/// <summary>
		/// 用户自定义数据。
		/// </summary>
		public object UserData
		{
			get;
			private set;
		}

		/// <summary>
		/// Resets to index 0, no name and status BeginLoad, so a cleared event looks like the start
		/// of a load rather than an empty one.
		/// </summary>
		public override void Clear()
		{
			this.UserData = null;
			this.SceneIndex = 0;
			this.SceneName = null;
			this.CurrentStatus = LoadSceneStatus.BeginLoad;
		}

		/// <summary>
		/// Copies all four fields from the given event and returns this instance for chaining.
		/// </summary>
		public LoadBossSceneEventSets Fill(LoadBossSceneEventSets e)
		{
			this.SceneIndex = e.SceneIndex;
			this.SceneName = e.SceneName;
			this.CurrentStatus = e.CurrentStatus;
			this.UserData = e.UserData;
			return this;
		}
	}
}
