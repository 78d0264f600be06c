// Stand-in for DOTween's hidden runner object (DG.Tweening): one DontDestroyOnLoad GameObject whose Update advances every tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Lives on the "[DOTween]" object made on first use. Its list dies with it, so an engine reset
    /// (which destroys every object) also drops every running tween.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent s_Instance;
        private readonly List<Tween> m_Tweens = new List<Tween>();

        private static DOTweenComponent Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<DOTweenComponent>();
                }
                return s_Instance;
            }
        }

        /// <summary>Puts a top-level tween under the runner (once).</summary>
        internal static void Register(Tween tween)
        {
            List<Tween> list = Instance.m_Tweens;
            if (!list.Contains(tween))
            {
                list.Add(tween);
            }
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in m_Tweens.ToArray())
            {
                if (!t.active || t.parent != null)
                {
                    continue;
                }
                if (t.TargetDestroyed)
                {
                    t.KillNow();
                    continue;
                }
                t.Advance(dt);
            }
            m_Tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
