/*
 * Shows one dialogue while the game is paused. OnEnter freezes time, audio and input-driven play,
 * looks up the dialogue by _Data._下一个对话ID and starts it. On completion it returns to the in-game
 * state and then fires the stored callback and the GameManager dialogue-end notice.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class UIState_对话界面 : UIState_Base
{
    public override void OnEnter()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        GameManager._Can上香 = false;
        DataInfo_一条对话 context = MyDataManager.Instance._SOData_对话.F_得到一条对话(_Data._下一个对话ID);
        Debug.LogError($"触发对话>>{(Enum_对话)context._对话ID}");
        // The order matters: the state change comes first, so OnExit closes the dialogue UI before
        // the callbacks run.
        _Data._UI_InGame._UI_InGame_对话.F_开始对话(context,()=> 
        {
            _Data._Mono.ChangeState(Enum_UIState.游戏主界面, false);
            _Data._下一个对话回调?.Invoke();
            GameManager.Instance.F_对话结束回调(context._对话ID, context._回调事件ID);
        });
    }

    public override void OnExit()
    {
        _Data._UI_InGame._UI_InGame_对话.F_关闭对话();
    }
}
