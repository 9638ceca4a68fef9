/*
 * Main-menu state. OnEnter resets flags, shows the menu, hides the in-game UI and mask, plays the
 * menu animation and BGM, and clears the map cache. OnExit gives input back to the in-game UI,
 * saves rest data, restarts time accumulation and switches BGM.
 */
using BELTELIO;
using UnityEngine;

public class UIState_默认主页 : UIState_Base
{
    bool _CanOk;
    public override void OnEnter()
    {
        _Data._UI_MainMenu._CG.interactable = true;
        _Data._UI_InGame._CG.interactable = false;
         
        // Turns player and interact-point collisions back on in case they were ignored.
        Physics2D.IgnoreLayerCollision((int)Enum_TagLayer.Player, (int)Enum_TagLayer.InteractPoint, false);
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        // Time runs at normal speed while audio stays paused and gameplay flags stay off.
        Time.timeScale = 1;
        AudioListener.pause = true;
        EventArgs_回到主页.Trigger();
        EventArgs_清空同伴.Trigger(false);

        _Data._UI_MainMenu._可见性 = true;
        _Data._UI_InGame._可见性 = false;

        _Data._UI_遮罩._可见性 = false;
        _Data._UI_MainMenu._Ani_Btn.Play("默认");
        _Data._UI_MainMenu._GO_biligame.SetActive(false);
        _Data._UI_MainMenu._Ani.Play("进入主场景");
        GameManager._开启时间积累 = false;
        AudioManager.Instance.F_Play_BGM_云宫迅音();
        _CanOk = true;
        _Data._UI_MainMenu.F_刷新UI();
        MapManager.Instance.F_清空地图缓存();
    }
    
    public override void OnExit()
    {
        _Data._UI_MainMenu._CG.interactable = false;
        _Data._UI_InGame._CG.interactable = true;

        _Data._UI_MainMenu.F_保存调息休整相关数据();
        _CanOk = false;
        GameManager._开启时间积累 = true;
        AudioManager.Instance.F_Play_BGM_黑神话_悟空();
        _Data._UI_MainMenu._Ani.Play("默认");
    }
    /// <summary>
    /// The ESC and confirm hook starts the game only while this state is active.
    /// </summary>
    public override void F_InGame_暂停游戏_继续游戏()
    {
        if (_CanOk)
            _Data._Mono.开始游戏();
    }
}
