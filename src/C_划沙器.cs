/*
 * Links two trigger zones into a sand-slide segment. A player entering the entrance zone is moved
 * to the start point, switched into slide mode, and the 滑沙 special-scene event is raised with
 * true. A player leaving the exit zone is switched back and the event is raised with false.
 */
using UnityEngine;

public class C_划沙器 : MonoBehaviour
{
    public C_触发器 _入口;
    public C_触发器 _出口;
    public Transform _Tsf_Start;
    void Start()
    {
        // The handlers are attached in Start and never removed. Only colliders that carry a
        // PlayerController react.
        _入口._Enter += (Collider2D co) =>
        {
            if (co.TryGetComponent(out PlayerController pc))
            {
                // The player is placed at the start point before slide mode is entered.
                pc.F_SetPos(_Tsf_Start.position);
                pc.F_进入滑沙场地();
                EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.滑沙,true);
            }
            
        };
        // The exit reacts to _Exit rather than _Enter, so slide mode ends when the player leaves
        // the exit zone.
        _出口._Exit += (Collider2D co) =>
        {
            if (co.TryGetComponent(out PlayerController pc))
            {
                pc.F_离开滑沙场地();
                EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.滑沙, false);
            }
            
        };
    }

    /// <summary>
    /// Raises 滑沙 false whenever this component is disabled, even if no player is on the slide.
    /// </summary>
    private void OnDisable()
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.滑沙, false);
    }
}
