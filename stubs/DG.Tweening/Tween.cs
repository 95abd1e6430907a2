// Stand-in for DOTween's Tween, TweenCallback and the tween runner (the DOTween library is not available here).
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// A linear tween over scaled time. It starts moving on the frame after it is made; it stops
    /// silently when its target is destroyed, and runs its OnComplete callback when it reaches
    /// its end.
    /// </summary>
    public class Tween
    {
        private readonly Object m_target;
        private readonly float m_duration;
        private readonly Action<float> m_apply;
        private TweenCallback m_onComplete;

        internal Tween(Object target, float duration, Action<float> apply)
        {
            m_target = target;
            m_duration = duration;
            m_apply = apply;
            TweenRunner.Run(Play());
        }

        public Tween OnComplete(TweenCallback action)
        {
            m_onComplete = action;
            return this;
        }

        private IEnumerator Play()
        {
            float elapsed = 0f;
            while (true)
            {
                yield return null;
                if (m_target == null)
                {
                    yield break;
                }
                elapsed += Time.deltaTime;
                float t = m_duration <= 0f ? 1f : Mathf.Clamp01(elapsed / m_duration);
                m_apply(t);
                if (t >= 1f)
                {
                    break;
                }
            }
            if (m_onComplete != null)
            {
                m_onComplete();
            }
        }
    }

    /// <summary>
    /// The hidden "[DOTween]" object, kept across scene loads, whose coroutines drive the tweens.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner s_runner;

        public static void Run(IEnumerator routine)
        {
            if (s_runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_runner = go.AddComponent<TweenRunner>();
            }
            s_runner.StartCoroutine(routine);
        }
    }
}
