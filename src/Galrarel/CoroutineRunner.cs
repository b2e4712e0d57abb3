using System;
using System.Collections;
using UnityEngine;

namespace Galrarel
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, or that must not stop when its own
    /// object is disabled or destroyed. The runner object is made on first use, kept across scene
    /// loads, and made again if it was destroyed.
    /// </summary>
    public static class CoroutineRunner
    {
        class Runner : MonoBehaviour
        {
        }

        static Runner m_runner;
        static Runner runner
        {
            get
            {
                if (m_runner == null)
                {
                    var go = new GameObject("(dont destroy) coroutine runner");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    m_runner = go.AddComponent<Runner>();
                }
                return m_runner;
            }
        }

        public static Coroutine Start(IEnumerator routine)
        {
            return runner.StartCoroutine(routine);
        }

        /// <summary>
        /// Runs on owner, so it stops when owner is disabled or destroyed.
        /// </summary>
        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            return owner.StartCoroutine(routine);
        }

        /// <summary>
        /// Waits for wait (a loader or any other yield-able), then calls onDone.
        /// </summary>
        public static Coroutine Start(IEnumerator wait, Action onDone)
        {
            return runner.StartCoroutine(__WaitThen(wait, onDone));
        }

        public static void Stop(Coroutine coroutine)
        {
            if (coroutine != null && m_runner != null)
            {
                m_runner.StopCoroutine(coroutine);
            }
        }

        static IEnumerator __WaitThen(IEnumerator wait, Action onDone)
        {
            yield return wait;
            if (onDone != null)
            {
                onDone();
            }
        }
    }
}
