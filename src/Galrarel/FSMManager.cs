/*
 * Drives a finite state machine from a MonoBehaviour. Subclasses register FSMBase states by key
 * with AddState, then call UpdateState or LateUpdateState each frame. Each of those first asks the
 * current state for a transition through OnCheck and only lets the state advance when none is
 * requested. ChangeState swaps states, calling OnExit on the old state and OnEnter on the new one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
    public abstract class FSMManager<T> : MonoBehaviour
    {
        protected FSMBase<T> current = null;
        [HideInInspector]
        private T old = default(T);

        public T oldState
        {
            get
            {
                return old;
            }
        }

        public T state
        {
            get
            {
                if (current == null)
                {
                    return default(T);
                }
                return current.state;
            }
            set
            {
                ChangeState(value);
            }
        }

        public T stateValue;

        private Dictionary<T, FSMBase<T>> fsmList = new Dictionary<T, FSMBase<T>>();

        protected abstract void InitializeState();

        protected void UpdateState(float delta)
        {
            if (current == null)
            {
                return;
            }

            T next = default(T);
            // A requested transition takes the place of the update for this call, so the new
            // state's OnUpdate first runs on the next call.
            if (current.OnCheck(ref next) == true)
            {
                ChangeState(next);
            }
            else
            {
                current.OnUpdate(delta);
            }
        }

        protected void LateUpdateState(float delta)
        {
            if (current == null)
            {
                return;
            }

            T next = default(T);
            if (current.OnCheck(ref next) == true)
            {
                ChangeState(next);
            }
            else
            {
                current.OnLateUpdate(delta);
            }
        }

        /// <summary>
        /// Each key may be registered only once; a duplicate throws ArgumentException.
        /// </summary>
        protected void AddState(FSMBase<T> fsm)
        {
            if (fsmList.ContainsKey(fsm.state) == true)
            {
                throw new System.ArgumentException("중복된 state");
            }

            fsmList.Add(fsm.state, fsm);
        }

        protected void ChangeState(T state)
        {
            // stateValue is written before any check, so it holds the requested key even when the
            // change is refused below.
            stateValue = state;

            if (current != null)
            {
                // When selfTransition is set, the same state is exited and re-entered, which
                // resets its stateTime and makes oldState equal to the current state.
                if (current.state.Equals(state) == true && current.selfTransition == false)
                {
                    Debug.LogWarning(string.Format("동일한 STATE[{0}]로는 변경할 수 없습니다.", state));
                    return;
                }
            }

            if (fsmList.ContainsKey(state) == false)
            {
                Debug.LogWarning(string.Format("STATE[{0}]가 존재하지 않습니다.", state));
                return;
            }

            if (current != null)
            {
                current.OnExit();
                old = current.state;
            }

            current = fsmList[state];
            current.OnEnter();
        }
    }
}
