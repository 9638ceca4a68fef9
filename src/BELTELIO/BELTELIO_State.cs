/*
 * Base class for FSM states that stores one shared data object and provides empty OnEnter, OnExit
 * and OnUpdate hooks to override.
 */
namespace BELTELIO
{
    /// <summary>
    /// 状态基类/
    /// </summary>
    public abstract class BELTELIO_State<TState, TData> : IState
            where TState : BELTELIO_State<TState, TData>
            where TData : IStateData
    {
        public TData _Data;//当前状态机Data

        /// <summary>
        /// Returns the instance as the derived type, so Init can be chained directly into a call
        /// such as AddState.
        /// </summary>
        public virtual TState Init(TData data)
        {
            _Data = data;
            return this as TState;
        }

        /// <summary>
        /// 刚进入时执行/
        /// </summary>
        public virtual void OnEnter()
        {

        }

        /// <summary>
        /// 退出时执行/
        /// </summary>
        public virtual void OnExit()
        {

        }

        /// <summary>
        /// 持续执行/
        /// </summary>
        public virtual void OnUpdate()
        {
            
        }
    }
}
