/*
 * Runs the UI as a state machine: Start registers five states that share one UIStateData, then
 * enters the main menu. Every transition goes through Cor_ChangeState. It serialises requests,
 * exits the current state, optionally waits for _Exit结束, then enters the new state. Most public
 * helpers write request data, such as the next map or dialogue, into UIStateData and then switch
 * state; others forward to the in-game UI. UIStateData holds that shared data and lazily finds or
 * instantiates UI prefabs under the manager.
 */
using BELTELIO;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager : BELTELIO.BELTELIO_MonoSingleton<UIManager> {
    public UIStateData _mData;
    [HideInInspector]
    public bool _是固定摇杆 = false;
    bool _已经在切换中 = false;
    public Enum_UIState _当前状态_只读;//当前状态名称

    public BELTELIO.BELTELIO_FSM<Enum_UIState, UIState_Base> _FSM = new BELTELIO.BELTELIO_FSM<Enum_UIState, UIState_Base>();

    /// <summary>
    /// Builds the data on first access, or again if it was cleared, so every state receives the
    /// same instance bound to this manager.
    /// </summary>
    public UIStateData _Data {
        get {
            if (_首次更新Data || _mData == null) {
                _首次更新Data = false;
                _mData = new UIStateData(this);
            }
            return _mData;
        }
    }
    bool _首次更新Data = true;

    void Start() {
        // Reading _Data first creates the shared instance before any state's Init receives it.
        UIStateData que = _Data;
        _FSM.AddState(Enum_UIState.默认主页, new UIState_默认主页().Init(_Data));
        _FSM.AddState(Enum_UIState.切换地图, new UIState_切换地图().Init(_Data));
        _FSM.AddState(Enum_UIState.游戏主界面, new UIState_游戏InGame界面().Init(_Data));
        _FSM.AddState(Enum_UIState.游戏暂停界面, new UIState_游戏暂停界面().Init(_Data));
        _FSM.AddState(Enum_UIState.对话界面, new UIState_对话界面().Init(_Data));
        ChangeState(Enum_UIState.默认主页, false);
    }

    /// <summary>
    /// The ID and callback are written before the switch, which is when the dialogue state can read
    /// them.
    /// </summary>
    public void F_触发对话(Enum_对话 对话类型, Action 对话回调 = null) {
        _Data._下一个对话ID = (int)对话类型;
        _Data._下一个对话回调 = 对话回调;
        ChangeState(Enum_UIState.对话界面, false);
    }
    #region UI设置 对外方法
    /// <summary>
    /// 设置成固定摇杆或出触式摇杆
    /// </summary>
    /// <param name="是固定摇杆"></param>
    public void F_设置摇杆类型(bool 是固定摇杆) {
        _是固定摇杆 = 是固定摇杆;
        _Data._UI_InGame._InGame_Main.F_设置摇杆类型();
    }
    #endregion
    // 切换状态
    // stateName：状态名称
    public void ChangeState(Enum_UIState stateName, bool 需要等待) {
        StartCoroutine(Cor_ChangeState(stateName, 需要等待));
    }

    IEnumerator Cor_ChangeState(Enum_UIState stateName, bool 需要等待) {
        // 切换中，直接不给切换状态。等上一个状态切换完毕
        while (_已经在切换中) {
            // Each waiting request polls once a frame. When the lock clears, the first coroutine
            // to resume takes it and the rest keep waiting.
            yield return null;
        }
        // 标记切换中
        _已经在切换中 = true;
        // With no wait, _Exit结束 starts true and the loop below is skipped. With a wait, it starts
        // false and the switch pauses after OnExit until something sets it true.
        _Data._Exit结束 = !需要等待;
        // 切换后状态，直接取出来判断字典中是否存在
        if (_FSM.states.TryGetValue(stateName, out UIState_Base stateComponent)) {
            // 获取并退出当前状态
            UIState_Base CurrState = _FSM.currState;
            CurrState?.OnExit();
            while (需要等待 && !_Data._Exit结束) {
                yield return null;
            }
            _当前状态_只读 = stateName;
            // The previous name is recorded before currStateName changes, so it is available when
            // the new state's OnEnter runs.
            _Data._上一个状态 = _FSM.currStateName;
            _FSM.currStateName = stateName;
            _FSM.currState = stateComponent;
            _FSM.currState.OnEnter();
        } else {
            // An unknown state only logs, but it still holds the lock through the frames below.
            Debug.LogError($"不存在状态--{stateName}--无法切换。");
        }
        // After entry the lock stays set for five more frames, so any request made meanwhile runs
        // only after that.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        // 切换完毕，接触切换中标记
        _已经在切换中 = false;
    }
    public ItemUI_EnemyHP F_Get_ItemUI_EnemyHP() {
        return _Data._UI_InGame.F_Get_ItemUI_EnemyHP();
    }
    public ItemUI_EnemyHP_带盾 F_Get_ItemUI_EnemyHP_带盾() {
        return _Data._UI_InGame.F_Get_ItemUI_EnemyHP_带盾();
    }
    public ItemUI_BossHP F_Get_ItemUI_BossHP() {
        return _Data._UI_InGame.F_Get_ItemUI_BossHP();
    }
    public ItemUI_交互 F_Get_ItemUI_交互() {
        return _Data._UI_InGame.F_Get_ItemUI_交互();
    }
    public ItemUI_文本 F_Get_ItemUI_文本() {
        return _Data._UI_InGame.F_Get_ItemUI_文本();
    }
    public ItemUI_出租云 F_Get_ItemUI_出租云() {
        return _Data._UI_InGame.F_Get_ItemUI_出租云();
    }
    public void 开始游戏() {
        // Respawn queues the map switch first, and then the start-game event is triggered.
        F_重生(); EventArgs_开始游戏.Trigger();
    }
    public void F_再入轮回() {
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_重置数据_再入轮回();
        开始游戏();
    }
    public void F_新的轮回() {
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_重置数据();
        开始游戏(); 
    }
    #region InGame操作
    public void F_InGame_暂停游戏() {
        if (GameManager._暂停游戏) {
            return;
        }
        if (!GameManager._CanPlay) {
            return;
        }
        ChangeState(Enum_UIState.游戏暂停界面, false);
    }
    public void F_InGame_继续游戏() {
        ChangeState(Enum_UIState.游戏主界面, false);
    }
    public void F_InGame_返回主页() {
        // Delegates to whichever state is current, so the result depends on the active screen.
        _FSM.currState.F_InGame_返回主页();
    }
    public void F_通过传送区域切换场景(int next_MapID, int next_传送点ID) {
        // Passing false stores both the map ID and the teleport point ID.
        _Data.F_Set_Next_MapInfo(false, next_MapID, next_传送点ID);
        ChangeState(Enum_UIState.切换地图, false);
    }
    public void F_UI_定身术CD(float time) {
        _Data._UI_InGame._InGame_Main.F_UI_定身术CD(time);
    }
    public void F_UI_聚形散气CD(float time) {
        _Data._UI_InGame._InGame_Main.F_UI_聚形散气CD(time);
    }
    public void F_UI_身外身法CD(float time) {
        _Data._UI_InGame._InGame_Main.F_UI_身外身法CD(time);
    }
    public void F_UI_化形CD(float time) {
        _Data._UI_InGame._InGame_Main.F_UI_化形CD(time);
    }
    public void F_UI_精魄CD(float time) {
        _Data._UI_InGame._InGame_Main.F_UI_精魄CD(time);
    }
    public void F_重生() {
        _Data._Is重生 = true;
        BELTELIO_MonoSingleton<MapManager>.Instance.F_重置();
        // With true as the first argument, F_Set_Next_MapInfo returns early, so 114 and 514 are
        // not stored and only the shrine flag is set.
        _Data.F_Set_Next_MapInfo(true, 114, 514);
        ChangeState(Enum_UIState.切换地图, false);
    }
    public void F_显示Tips(string str) {
        _Data._UI_InGame._UI_InGame_Tips.F_显示Tips_前路不通(str);
    }
    public void F_隐藏Tips() {
        _Data._UI_InGame._UI_InGame_Tips.F_隐藏Tips_前路不通();
    }
    public void F_显示得胜(Enum_Enemy name, Action action) {
        _Data._UI_InGame._UI_InGame_得胜.F_显示得胜(name, action);
    }
    #endregion

    #region 工具
    /// <summary>
    /// Shows or hides a CanvasGroup fully: alpha, interaction and raycast blocking switch together.
    /// </summary>
    public static void F_CG_设置可见(CanvasGroup cg, bool 可见) {
        cg.alpha = 可见 ? 1 : 0;
        cg.interactable = 可见;
        cg.blocksRaycasts = 可见;
    }
    #endregion
}

[System.Serializable]
public class UIStateData : BELTELIO.IStateData {

    /// <summary>
    /// The owner is set by the constructor, and the _Mono getter throws instead of returning null.
    /// </summary>
    UIManager _mMono;
    public UIManager _Mono {
        get {
            if (_mMono == null) {
                throw new Exception("_mMono为空！");
            }
            return _mMono;
        }
    }
    public UIStateData(UIManager mono) {
        _mMono = mono;
        // Reading _UI_地图提示 here finds or creates that prefab as soon as the data object exists.
        bool empty = _UI_地图提示 == null;
    }

    /// <summary>
    /// 上一个状态
    /// </summary>
    public Enum_UIState _上一个状态;

    /// <summary>
    /// When false, Cor_ChangeState waits after OnExit until this becomes true.
    /// </summary>
    public bool _Exit结束 = false;

    #region Next_MapInfo
    /// <summary>
    /// 下一个主场景是否是上香点
    /// </summary>
    public bool _Next_Is_上香点;
    /// <summary>
    /// 下一个主场景的ID
    /// </summary>
    public int _Next_MapID = -1;
    /// <summary>
    /// 下一个主场景的传送点ID
    /// </summary>
    public int _Next_传送点ID = -1;
    /// <summary>
    /// 下一个要打开 对话界面 的ID
    /// </summary>
    public int _下一个对话ID;
    /// <summary>
    /// 下一个要打开 对话界面 的回调函数
    /// </summary>
    public Action _下一个对话回调 = null;
    /// <summary>
    /// When the next scene is the shrine, only the flag changes, and the stored map and teleport
    /// point IDs keep their previous values.
    /// </summary>
    public void F_Set_Next_MapInfo(bool next_Is_上香点, int next_MapID, int next_传送点ID) {
        this._Next_Is_上香点 = next_Is_上香点;
        if (next_Is_上香点) {
            return;
        }
        this._Next_MapID = next_MapID;
        this._Next_传送点ID = next_传送点ID;
    }
    #endregion

    private UI_MainMenu _mUI_MainMenu = null;
    /// <summary>
    /// UI_MainMenu子对象。都指向这一个，不需要设置也行，实例化更方便【因为实例化需要父对象，父对象可以动态设置，那么就可以动态设置成同一个了】
    /// </summary>
    public UI_MainMenu _UI_MainMenu {
        get {
            // Looks for an existing child first. Only when none is found does it load the
            // Resources prefab and instantiate it under the manager, and the result is cached.
            if (_mUI_MainMenu == null) {
                _mUI_MainMenu = _Mono.transform.GetComponentInChildren<UI_MainMenu>();
                if (_mUI_MainMenu == null) {
                    _mUI_MainMenu = GameObject.Instantiate(Resources.Load<UI_MainMenu>($"UI/UI_MainMenu"), _Mono.transform);
                }
            }
            return _mUI_MainMenu;
        }
    }
    private UI_InGame _mUI_InGame = null;
    public bool _Is重生 = false;
    public UI_InGame _UI_InGame {
        get {
            if (_mUI_InGame == null) {
                _mUI_InGame = _Mono.transform.GetComponentInChildren<UI_InGame>();
                if (_mUI_InGame == null) {
                    // Launcher._PCUI chooses between the PC layout prefab and the default one.
                    if (Launcher._PCUI) {
                        _mUI_InGame = GameObject.Instantiate(Resources.Load<UI_InGame>($"UI/UI_InGame_PC"), _Mono.transform);
                    } else {
                        _mUI_InGame = GameObject.Instantiate(Resources.Load<UI_InGame>($"UI/UI_InGame"), _Mono.transform);
                    }
                }
            }
            return _mUI_InGame;
        }
    }
    private UI_遮罩 _mUI_遮罩 = null;
    /// <summary>
    /// UI_InGame子对象。都指向这一个，不需要设置也行，实例化更方便【因为实例化需要父对象，父对象可以动态设置，那么就可以动态设置成同一个了】
    /// </summary>
    public UI_遮罩 _UI_遮罩 {
        get {
            if (_mUI_遮罩 == null) {
                _mUI_遮罩 = _Mono.transform.GetComponentInChildren<UI_遮罩>();
                if (_mUI_遮罩 == null) {
                    _mUI_遮罩 = GameObject.Instantiate(Resources.Load<UI_遮罩>($"UI/UI_遮罩"), _Mono.transform);
                }
            }
            return _mUI_遮罩;
        }
    }
    private UI_地图提示 _mUI_地图提示 = null;
    /// <summary>
    /// UI_InGame子对象。都指向这一个，不需要设置也行，实例化更方便【因为实例化需要父对象，父对象可以动态设置，那么就可以动态设置成同一个了】
    /// </summary>
    public UI_地图提示 _UI_地图提示 {
        get {
            if (_mUI_地图提示 == null) {
                _mUI_地图提示 = _Mono.transform.GetComponentInChildren<UI_地图提示>();
                if (_mUI_地图提示 == null) {
                    _mUI_地图提示 = GameObject.Instantiate(Resources.Load<UI_地图提示>($"UI/UI_地图提示"), _Mono.transform);
                }
            }
            return _mUI_地图提示;
        }
    }
}
