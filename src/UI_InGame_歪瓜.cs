/*
 * Builds an in-game debug panel that appears only when Launcher._开启面板 is set. Its toggles write
 * GameManager's static flags, and its buttons edit the save data in MyDataManager or call
 * GameManager directly. Start wires every control once, and F_传送按钮部分 then builds per-chapter
 * teleport button lists from the map table plus a level picker. F_点击章节按钮 expands one chapter list
 * at a time. The 面板 input action toggles visibility, and a slider sets the panel's alpha.
 */
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_歪瓜 : MonoBehaviour {
    private CanvasGroup _CG;
    /// <summary>
    /// Visibility flag flipped by the 面板 input action; true means the panel is shown and blocks
    /// raycasts.
    /// </summary>
    bool _;
    public Toggle _Toggle_10倍攻击;
    public Toggle _Toggle_3豆状态;
    public Toggle _Toggle_免疫伤害;
    public Toggle _Toggle_10倍移速;
    public Button _Button_喝假酒;
    public Button _Button_经验加66;
    public Button _Button_初始状态;//清空渡船UI和已完成BossList
    public Button _Btn_神秘按钮;
    public Button _Btn_原地上香;
    public GameObject _龙卷风_Prefab;
    public Button _Btn_转送;
    public Transform _Tsf_传送子按钮;
    public Button _Button_重置技能;
    public Button _Button_解锁四技;
    public Button _Button_解锁精魄;
    public List<Button> _List_Btn_章节;
    public List<Transform> _List_Tsf_章节;
    public UI_InGame_歪瓜_传送按钮 _Item_传送按钮;
    public Button _Btn_减号;
    public Button _Btn_加号;
    public InputField _Text_等级;
    public Button _Btn_确定等级;
    public Slider _Slider_透明度;
    public Button _Button_恢复所有对话;
    public Button _Button_删除所有对话;
    public Button _Button_恢复所有宝箱;
    public Button _Button_解锁同伴;
    public Button _Button_解锁套装;
    public Button _Button_加时间;
    public Button _Button_减时间;
    void Start() {
        _CG = GetComponent<CanvasGroup>();
        // With the panel disabled it stays hidden and no listener is registered, so none of the
        // controls below ever act.
        if (!Launcher._开启面板) {
            //隐藏
            _CG.alpha = 0f;
            _CG.interactable = false;
            _CG.blocksRaycasts = false;
            return;
        }
        _ = true;
        _CG.alpha = _ ? 1f : 0f;
        _CG.blocksRaycasts = _;
        // Each press switches alpha between 1 and 0 and toggles only blocksRaycasts; interactable
        // is not touched here.
        MyInputManager.Instance._HMLInput.HMLPaly.面板.started +=
                        (_inputs) => {
                            _ = !_;
                            _CG.alpha = _ ? 1f : 0f;
                            _CG.blocksRaycasts = _;

                        };
        _Btn_神秘按钮.onClick.AddListener(() =>
        {
            Object.Instantiate(_龙卷风_Prefab, GameManager.Instance._PC.transform.position, Quaternion.identity);
        });
        //10倍攻击
        _Toggle_10倍攻击.isOn = GameManager._10倍攻击;
        Text text_10倍攻击 = _Toggle_10倍攻击.transform.Find("Label").GetComponent<Text>();
        text_10倍攻击.color = _Toggle_10倍攻击.isOn ? Color.green : Color.red;
        _Toggle_10倍攻击.onValueChanged.AddListener((b) =>
        {
            GameManager._10倍攻击 = b;
            text_10倍攻击.color = b ? Color.green : Color.red;
        });
        //3豆状态
        _Toggle_3豆状态.isOn = GameManager._3豆状态;
        Text text_3豆状态 = _Toggle_3豆状态.transform.Find("Label").GetComponent<Text>();
        text_3豆状态.color = _Toggle_3豆状态.isOn ? Color.green : Color.red;
        _Toggle_3豆状态.onValueChanged.AddListener((b) =>
        {
            GameManager._3豆状态 = b;
            text_3豆状态.color = b ? Color.green : Color.red;
        });
        //免疫所有攻击
        _Toggle_免疫伤害.isOn = GameManager._免疫伤害;
        Text text_免疫攻击 = _Toggle_免疫伤害.transform.Find("Label").GetComponent<Text>();
        text_免疫攻击.color = _Toggle_免疫伤害.isOn ? Color.green : Color.red;
        _Toggle_免疫伤害.onValueChanged.AddListener((b) =>
        {
            GameManager._免疫伤害 = b;
            text_免疫攻击.color = b ? Color.green : Color.red;
        });
        //10倍移速
        _Toggle_10倍移速.isOn = GameManager._10倍移速;
        Text text_固定摇杆 = _Toggle_10倍移速.transform.Find("Label").GetComponent<Text>();
        text_固定摇杆.color = _Toggle_10倍移速.isOn ? Color.green : Color.red;
        _Toggle_10倍移速.onValueChanged.AddListener((b) =>
        {
            GameManager._10倍移速 = b;
            text_固定摇杆.color = b ? Color.green : Color.red;
        });

        _Button_喝假酒.onClick.AddListener(() =>
        {
            GameManager.Instance.F_喝假酒();
        });
        _Button_经验加66.onClick.AddListener(() =>
        {
            // Each click adds 328 experience.
            GameManager.Instance.F_获得经验(328f);
        });
        //重置技能
        _Button_重置技能.onClick.AddListener(() =>
        {
            // Clears the five unlock flags and both spirit-unlock collections directly in the
            // save, without going through GameManager.
            MyDataManager.Instance._Data_SL._解锁_定身术 = false;
            MyDataManager.Instance._Data_SL._解锁_聚形散气 = false;
            MyDataManager.Instance._Data_SL._解锁_化形_广智 = false;
            MyDataManager.Instance._Data_SL._解锁_身外身法 = false;
            MyDataManager.Instance._Data_SL._解锁_精魄_幽魂 = false;
            MyDataManager.Instance._Data_SL._Dict_精魄解锁状态.Clear();
            MyDataManager.Instance._Data_SL._List_已解锁_精魄.Clear();
        });
        //解锁四技
        _Button_解锁四技.onClick.AddListener(() =>
        {
            GameManager.Instance.F_解锁_定身术();
            GameManager.Instance.F_解锁_聚形散气();
            // Unlocks the three 化形 forms 2001, 2002 and 2003 alongside the three named skills.
            GameManager.Instance.F_解锁技能_化形(2001);
            GameManager.Instance.F_解锁技能_化形(2002);
            GameManager.Instance.F_解锁技能_化形(2003);
            GameManager.Instance.F_解锁_身外身法();
        });
        //解锁精魄
        _Button_解锁精魄.onClick.AddListener(() =>
        {
            // Unlocks spirit IDs 1005 through 1013 inclusive, nine calls in all.
            for (int i = 1005; i <= 1013; i++) {
                int id = i;
                GameManager.Instance.F_解锁技能_精魄(id);
            }
        });
        //清空渡船UI和已完成BossList
        _Button_初始状态.onClick.AddListener(() =>
        {
            MyDataManager.Instance._Data_SL._成功划船 = false;
            // Replaces the defeated-boss list with a new empty list instead of clearing the
            // existing one.
            MyDataManager.Instance._Data_SL._List_Boss已击败 = new List<int>();
        });
        //原地上香
        _Btn_原地上香.onClick.AddListener(() =>
        {
            GameManager.Instance.F_上香();
        });

        // The teleport submenu starts collapsed at scale zero. canLook tracks its state, and each
        // click tweens the scale between 0 and 1 over 0.2 s on unscaled time.
        _Tsf_传送子按钮.transform.localScale = Vector3.zero;
        bool canLook = false;
        _Btn_转送.onClick.AddListener(() =>
        {
            canLook = !canLook;
            _Tsf_传送子按钮.transform.DOScale(canLook ? 1f : 0f, 0.2f).SetUpdate(true);
        });
        //恢复所有对话
        _Button_恢复所有对话.onClick.AddListener(() =>
        {
            // Besides clearing the completed dialogue IDs, this also resets the 成功划船 flag.
            MyDataManager.Instance._Data_SL._成功划船 = false;
            MyDataManager.Instance._Data_SL._List_对话类型_ID_已完成.Clear();
        });
        //删除所有对话
        _Button_删除所有对话.onClick.AddListener(() =>
        {
            // Marks every Enum_对话 value as completed, using its integer value.
            foreach (Enum_对话 对话 in System.Enum.GetValues(typeof(Enum_对话))) {
                MyDataManager.Instance.F_完成对话((int)对话);
            }
        });
        //恢复所有宝箱
        _Button_恢复所有宝箱.onClick.AddListener(() =>
        {
            MyDataManager.Instance._Data_SL._List_已开启箱子ID_新.Clear();
        });
        // F_传送按钮部分 ends by setting the panel's alpha to 0.7, so the panel opens semi-transparent
        // rather than at the 1 set above.
        F_传送按钮部分();
        //游玩时间
        _Button_加时间.onClick.AddListener(() =>
        {
            // Each click moves the save's play time by 720 seconds, which is 12 minutes.
            // Subtraction has no lower bound, so the time can go negative.
            MyDataManager.Instance._Data_SL._该存档游玩时间 += 720f;
        });
        _Button_减时间.onClick.AddListener(() =>
        {
            MyDataManager.Instance._Data_SL._该存档游玩时间 -= 720f;
        });
        //解锁同伴
        _Button_解锁同伴.onClick.AddListener(() =>
        {
            GameManager.Instance.F_解锁并生成同伴(3001, null, false, false, false, false);
            GameManager.Instance.F_解锁并生成同伴(3002, null, false, false, false, false);
            GameManager.Instance.F_解锁并生成同伴(3003, null, false, false, false, false);
        });
        //解锁套装
        _Button_解锁套装.onClick.AddListener(() =>
        {
            PlayerItemDataInfo data_SL = MyDataManager.Instance._Data_SL;
            // Replaces the unlocked-outfit list with exactly 4001 and 4002, dropping any others.
            data_SL._List_已解锁_套装 = new List<int> { 4001, 4002 };
        });
    }
    private void OnEnable() {
    }
    /// <summary>
    /// Writes _CG.alpha, so it needs _CG to be assigned already; Start calls it after GetComponent.
    /// </summary>
    public void F_传送按钮部分() {
        //章节按钮
        for (int i = 0; i < _List_Btn_章节.Count; i++) {
            // currindex gives each listener its own copy of the index; a lambda capturing the
            // for-loop variable i would see its final value.
            int currindex = i;
            _List_Btn_章节[currindex].onClick.AddListener(() => { F_点击章节按钮(currindex); });
        }
        //传送按钮 按MapID归入章节
        foreach (DataInfo_Map data_Map in MyDataManager.Instance._SOData_Map._List_Map_Infp) {
            // A map's chapter is its ID divided by 100, so map 203 goes under chapter list 2. Maps
            // whose chapter has no matching transform get no button.
            int 章节 = data_Map._MapID / 100;
            if (章节 >= 0 && 章节 < _List_Tsf_章节.Count) {
                UI_InGame_歪瓜_传送按钮 item_Txt = Instantiate(_Item_传送按钮, _List_Tsf_章节[章节]);
                item_Txt.F_Init(data_Map._MapID, data_Map._MapName);
            }
        }

        // 666 matches no chapter index, so every list collapses and currID becomes 666. This also
        // moves currID off its initial 0, so a first click on chapter 0 opens that list instead of
        // collapsing.
        F_点击章节按钮(666);
        //角色等级
        //所有等级的List
        var list_角色Level = MyDataManager.Instance._SOData_Player._List_Player等级;
        // The picker starts at 100, but only edits are clamped to 0..Count-1. For example, with 50
        // levels the first minus click gives 99, which is clamped to 49.
        int currLevel = 100; //初始等级
        int minLevel = 0;//0级即一级
        int maxLevel = list_角色Level.Count - 1;
        _Text_等级.text = currLevel.ToString();
        _Text_等级.onSubmit.AddListener((str) =>
        {
            // Both the submit and value-change listeners write currLevel. Text that fails to parse
            // sets it to 0, because TryParse assigns its out argument either way.
            if (int.TryParse(str, out currLevel)) {
                currLevel = Mathf.Clamp(currLevel,
                                        minLevel,
                                        maxLevel);
            }
        });
        _Text_等级.onValueChanged.AddListener((str) =>
        {
            if (int.TryParse(str, out currLevel)) {
                currLevel = Mathf.Clamp(currLevel,
                                        minLevel,
                                        maxLevel);
            }
        });
        _Btn_减号.onClick.AddListener(() =>
        {
            currLevel--;
            currLevel = Mathf.Clamp(currLevel, minLevel, maxLevel);
            _Text_等级.text = currLevel.ToString();
        });
        _Btn_加号.onClick.AddListener(() =>
        {
            currLevel++;
            currLevel = Mathf.Clamp(currLevel, minLevel, maxLevel);
            _Text_等级.text = currLevel.ToString();
        });
        _Btn_确定等级.onClick.AddListener(() =>
        {
            // Applies the chosen level with experience reset to 0, then reinitialises the player's
            // attributes and fires their events so the new level takes effect.
            MyDataManager.Instance._Data_SL._Player等级 = currLevel;
            MyDataManager.Instance._Data_SL._Player经验 = 0f;
            // 触发数据事件，增加暂时属性
            GameManager.Instance._PC._Data.F_初始化属性(true);
            GameManager.Instance._PC._Data.F_触发所有事件();
        });
        _Slider_透明度.value = 0.7f;
        _CG.alpha = 0.7f;
        // Slider moves set alpha directly, independent of the 面板 toggle, which switches between 1
        // and 0.
        _Slider_透明度.onValueChanged.AddListener((val) =>
        {
            _CG.alpha = val;
        });


    }
    /// <summary>
    /// Index of the expanded chapter list, or 666 when all lists are collapsed.
    /// </summary>
    int currID;
    /// <summary>
    /// Clicking the open chapter again collapses every list. Any other index expands that list and
    /// shrinks the rest, all tweened over 0.2 s while ignoring timeScale.
    /// </summary>
    public void F_点击章节按钮(int index) {
        if (index == currID) {
            currID = 666;
            for (int i = 0; i < _List_Tsf_章节.Count; i++) {
                _List_Tsf_章节[i].transform.DOScale(0f, 0.2f).SetUpdate(true);
            }
            return;
        }
        currID = index;
        for (int i = 0; i < _List_Tsf_章节.Count; i++) {
            bool temp = (index == i);
            _List_Tsf_章节[i].transform.DOScale(temp ? 1f : 0f, 0.2f).SetUpdate(true);
        }
    }
}
