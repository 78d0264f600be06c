// Stand-in for UnityGameFramework.Runtime's BaseComponent: framework settings and the per-frame tick.
using GameFramework;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// The framework's base: its Update delivers the queued events and ticks the procedures each
    /// frame; destroying it shuts the framework's managers down.
    /// </summary>
    public class BaseComponent : GameFrameworkComponent
    {
        /// <summary>
        /// True when assets load from the project's Assets folder as the editor does, without
        /// packaged resources or resource updates.
        /// </summary>
        public bool EditorResourceMode;

        private void Update()
        {
            FrameworkModules.Update(Time.frameCount, Time.deltaTime, Time.unscaledDeltaTime);
        }

        private void OnDestroy()
        {
            FrameworkModules.Shutdown();
        }
    }
}
