/*
 * Generic state machine that keeps states in a dictionary keyed by an enum name and runs one
 * current state at a time. States must be registered with AddState before ChangeState can select
 * them. ChangeState exits the old state, raises OnStateChange with the old and new names, then
 * enters the new one, and OnUpdate forwards each tick to the current state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 状态机/
    /// </summary>
    public class BELTELIO_FSM<TStateName, TState> where TStateName : System.Enum where TState : IState
    {
        public TStateName lastState; //上一个状态
        public TStateName currStateName; //当前状态

        public TState currState; //状态机内部状态滚动
        public Dictionary<TStateName, TState> states = new Dictionary<TStateName, TState>();//状态机内部所有状态


        public event FSMDelegate<TStateName> OnStateChange; //状态被切换时的委托，用于处理切换状态时的逻辑

        /// <summary>
        /// 持续执行/
        /// </summary>
        public virtual void OnUpdate()
        {
            // Until the first successful ChangeState, currState holds its default value, so
            // OnUpdate does nothing when that is null.
            currState?.OnUpdate();
        }


        /// <summary>
        /// 和fsm添加状态/
        /// </summary>
        public bool AddState(TStateName name, TState state)
        {
            // TryAdd keeps the first state registered for a name; a duplicate returns false and
            // leaves the dictionary unchanged.
            return states.TryAdd(name, state);
        }

        /// <summary>
        /// 切换状态/
        /// </summary>
        public virtual bool ChangeState(TStateName stateName)
        {
            if (states.TryGetValue(stateName, out TState state))
            {
                //当前状态不为空，退出当前状态
                currState?.OnExit();

                //切换状态
                lastState = currStateName;
                // Handlers run before the fields change, so inside the event currStateName and
                // currState still refer to the old state; changing to the same name still exits
                // and re-enters that state.
                OnStateChange?.Invoke(currStateName, stateName);
                currStateName = stateName;
                currState = state;

                //进入下一个状态
                currState.OnEnter();
                return true;
            }
            else
            {
                Debug.LogError($"不存在状态--{stateName}--无法切换。");
                return false;
            }
        }
    }
}
