/*
 * Handles a map switch. OnEnter freezes play and fades the mask in, then moves to the in-game
 * state. That change triggers OnExit, which runs a coroutine on _Data._Mono: it loads the target
 * map, positions and shows the player, fades the mask out and raises the switch start and end
 * events. _Exit结束 set at the end is the flag the pause state checks.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class UIState_切换地图 : UIState_Base
{
    public override void OnEnter()
    {
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        Time.timeScale = 0;
        AudioListener.pause = true;
        Debug.Log("UIState_切换地图<<OnEnter");
        _Data._UI_遮罩._CG.blocksRaycasts = true;
        _Data._UI_遮罩._CG.alpha = 0;
        // The state change happens only after the 0.5 s unscaled fade, so the screen is fully
        // covered before loading starts.
        _Data._UI_遮罩._CG.DOFade(1, 0.5f).SetUpdate(true).SetEase(Ease.OutCubic).OnComplete(() => 
        {
            Debug.Log("ChangeState(Enum_UIState.游戏主界面, true)");
            _Data._Mono.ChangeState(Enum_UIState.游戏主界面, true);
        });
    }

    public override void OnExit()
    {
        _Data._Mono.StartCoroutine(Cor_OnExit());
    }
    IEnumerator Cor_OnExit()
    {
        Debug.Log("UIState_切换地图<<OnExit");
        EventArgs_切换地图_开始.Trigger();
        // Kills any running mask fades and forces alpha to 1 before loading, in case OnExit runs
        // before the entering fade ends.
        _Data._UI_遮罩.DOKill();
        _Data._UI_遮罩._CG.blocksRaycasts = false;
        _Data._UI_遮罩._CG.DOKill();
        _Data._UI_遮罩._CG.alpha = 1;
        Vector2 pos;
        if (_Data._Next_Is_上香点)
        {
            //处理第一次进入游戏的事件
            if (_Data._上一个状态 == Enum_UIState.默认主页)
            {
                // The cloud unlock happens when the saved incense map ID is 200 or higher, or
                // chapter hint 1 has fired.
                if(MyDataManager.Instance._Data_SL._上香地图ID >= 200||
                    MyDataManager.Instance._Data_SL._List_章节提示_ID_已经触发.Contains(1))
                {
                    if (!MyDataManager.Instance._Data_SL._解锁_出租云)
                    {
                        GameManager.Instance.F_解锁_出租云();
                    }
                }
                if (MyDataManager.Instance.F_判断对话(3005)
                    && !MyDataManager.Instance._Data_SL._解锁_猪八戒)
                {
                    MyDataManager.Instance._Data_SL._解锁_猪八戒 = true;
                }
                if (MyDataManager.Instance.F_判断对话(4003)
                    && !MyDataManager.Instance._Data_SL._解锁_四姐)
                {
                    MyDataManager.Instance._Data_SL._解锁_四姐 = true;
                }
                _Data._UI_MainMenu._可见性 = false;
                _Data._UI_InGame._可见性 = true;
                _Data._UI_InGame.F_隐藏所有子面板();
                _Data._UI_InGame._InGame_Main._可见性 = true;
                _Data._UI_InGame._InGame_Main.F_设置技能的显示();
            }
            int mapID = MyDataManager.Instance._Data_SL._上香地图ID;
            // With no saved incense map, the game starts at map 101 at transfer point 0.
            if(mapID==-1)
            { 
                mapID = 101;
                // Each failed load yields on instantiating the map and then tries again, so the
                // loop ends only once the load reports success and sets pos.
                while (!MapManager.Instance.F_加载地图_To_传送点(101, 0, true, out pos))
                {
                    yield return MapManager.Instance.F_实例化地图(mapID);
                }
            }
            else
            {
                while (!MapManager.Instance.F_加载地图_To_上香点(mapID, out pos))
                {
                    yield return MapManager.Instance.F_实例化地图(mapID);
                }
            }

           
        }
        else
        {
            while (!MapManager.Instance.F_加载地图_To_传送点(_Data._Next_MapID, _Data._Next_传送点ID, false, out pos))
            {
                yield return MapManager.Instance.F_实例化地图(_Data._Next_MapID);
            }
        }

        // Waits one frame after loading before starting the mask fade-out and placing the player.
        yield return new WaitForEndOfFrame();
        _Data._UI_遮罩._CG.DOFade(0, 0.5f).SetEase(Ease.InCubic).SetUpdate(true);

        PlayerController player = GameManager.Instance.F_显示玩家();
        player.F_SetPos(pos);
        // The respawn flag is read once and cleared, so only the first switch after a respawn
        // resets the player.
        if(_Data._Is重生)
        {
            _Data._Is重生 = false;
            player.F_重置状态();
        }
        player.F_注册交互事件();
        yield return new WaitForEndOfFrame();
        EventArgs_切换地图_结束.Trigger();
        _Data._Exit结束 = true;
       
    }
}
