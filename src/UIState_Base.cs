/*
 * Base for the UI states: empty enter and exit plus no-op ESC and return-home hooks that
 * subclasses override.
 */
using BELTELIO;
using UnityEngine;

public class UIState_Base : BELTELIO_State<UIState_Base, UIStateData>
{
    public override void OnEnter()
    {

    }

    public override void OnExit()
    {

    }



    public virtual void F_InGame_暂停游戏_继续游戏()
    {
        return;
    }
    public virtual void F_InGame_返回主页()
    {

    }

}
