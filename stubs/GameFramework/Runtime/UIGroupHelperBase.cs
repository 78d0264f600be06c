// Stand-in for UnityGameFramework.Runtime's UIGroupHelperBase: the engine component of a UI group.
using GameFramework.UI;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Base of the component that puts a UI group at its depth.
    /// </summary>
    public abstract class UIGroupHelperBase : MonoBehaviour, IUIGroupHelper
    {
        public abstract void SetDepth(int depth);
    }
}
