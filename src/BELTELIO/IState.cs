/*
 * Hooks BELTELIO_FSM calls when entering, ticking and leaving a state.
 */
namespace BELTELIO
{
    /// <summary>
    /// 状态机内状态/
    /// </summary>
    public interface IState
    {
        void OnEnter();
        void OnUpdate();
        void OnExit();
    }
}
