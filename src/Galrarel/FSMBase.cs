/*
 * Base state for FSMManager: it holds its key, the time since it was entered and whether it may
 * re-enter itself, and subclasses override the hooks and OnCheck.
 */
using UnityEngine;

namespace Galrarel
{
    public class FSMBase<T>
    {
        public readonly T state;
        public float stateTime = 0.0f;
        public bool selfTransition = false;

        public FSMBase(T state)
        {
            this.state = state;
        }

        public virtual void OnEnter()
        {
            stateTime = 0.0f;
            Debug.Log("Enter : " + this.state);
        }

        public virtual void OnUpdate(float delta)
        {
            stateTime += delta;
        }

        public virtual void OnLateUpdate(float delta)
        {
            stateTime += delta;
        }

        public virtual void OnExit()
        {}

        /// <summary>
        /// Set state and return true to request a transition; this default never requests one.
        /// </summary>
        public virtual bool OnCheck(ref T state)
        {
            return false;
        }
    }
}
