/*
 * Pause-menu state. OnEnter refreshes the inventory and save time, freezes time and audio, fades
 * the pause panel in and selects the continue button. OnExit saves the rest-related data, restores
 * timeScale and either hides the pause panel or, when _Exit结束 is false, covers the screen and
 * hides the previous map.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
public class UIState_游戏暂停界面 : UIState_Base
{
    /// <summary>
    /// True only between OnEnter and OnExit; it gates the return-home request.
    /// </summary>
    bool _CanOk;
    public override void OnEnter()
    {
        _Data._UI_InGame._InGame_Pause._InGame_Pause_物品栏.F_更新物品栏UI();
        Time.timeScale = 0;
        AudioListener.pause = true;
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        _Data._UI_InGame._InGame_Pause._CG.interactable = true;
        _Data._UI_InGame._InGame_Pause._CG.blocksRaycasts = true;
        // SetUpdate(true) is needed because timeScale is 0 here.
        _Data._UI_InGame._InGame_Pause._CG.DOFade(1, 0.15f).SetUpdate(true);
        _Data._UI_InGame._InGame_Pause.F_显示当前存档时间(MyDataManager.Instance._Data_SL._该存档游玩时间);
        _Data._UI_InGame._InGame_Main._CG_等级.alpha = 1;
        _Data._UI_InGame._InGame_Main._CG_经验.alpha = 1;
        _CanOk = true;
        _Data._UI_InGame._InGame_Pause.F_刷新UI();
        // Gives keyboard and controller navigation a starting point on the continue button.
        EventSystem.current.SetSelectedGameObject(_Data._UI_InGame._InGame_Pause._Btn_继续游戏.gameObject);
        MyInputManager.Instance._Key_Down_ESC += F_InGame_暂停游戏_继续游戏;
    }

    

    public override void OnExit()
    {
        MyInputManager.Instance._Key_Down_ESC -= F_InGame_暂停游戏_继续游戏;
        _Data._UI_InGame._InGame_Pause.F_保存调息休整相关数据();
        _CanOk = false;
        Time.timeScale = 1;
        _Data._UI_InGame._InGame_Main._CG_等级.alpha = 0;
        _Data._UI_InGame._InGame_Main._CG_经验.alpha = 0;
        Debug.LogError($"_Data._Exit结束>>{_Data._Exit结束}");
        // If _Exit结束 is false, the mask fades in over 0.5 s, then the previous map is hidden and
        // the flag set. Otherwise only the pause panel fades out.
        if (!_Data._Exit结束)
        {
            _Data._UI_遮罩._CG.interactable = true;
            _Data._UI_遮罩._CG.blocksRaycasts = true;
            _Data._UI_遮罩._CG.DOFade(1, 0.5f).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
            {
                MapManager.Instance.F_隐藏上一个地图();
                _Data._Exit结束 = true;
            });
        }
        else
        {
            _Data._UI_InGame._InGame_Pause._CG.interactable = false;
            _Data._UI_InGame._InGame_Pause._CG.blocksRaycasts = false;
            _Data._UI_InGame._InGame_Pause._CG.DOFade(0, 0.15f).SetUpdate(true);
        }
            
    }
   


    public override void F_InGame_暂停游戏_继续游戏()
    {
        _Data._Mono.F_InGame_继续游戏();
    }
    public override void F_InGame_返回主页()
    {
        if(_CanOk)
        _Data._Mono.ChangeState(Enum_UIState.默认主页, true);
    }
}
