/*
 * Drives the main in-game HUD: player bars, level and experience readouts, touch buttons, and
 * skill slots with cooldown overlays. Awake caches each skill slot's "底" and "CD" children. Start
 * binds the on-screen buttons to MyInputManager and calls F_绑定事件, which subscribes the bars to
 * player events on BELTELIO_EventManager. Skill slot visibility follows unlock data in
 * MyDataManager's save data, which F_设置技能的显示 and each cooldown method recheck. The transform panel
 * temporarily replaces the player bars.
 */
using BELTELIO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Main : UIBase
{
    #region 接口
    [Header("位置")]
    public RectTransform _RectBasePos_ItemUI_EnemyHP_Boss;
    public RectTransform _RectBasePos_ItemUI_EnemyHP;
    public RectTransform _RectBasePos_Tips;



    [Header("进度条--表现相关")]
    public ItemUI_Player_生命值 _能量条_生命;
    public ItemUI_能量条 _能量条_法力;
    public ItemUI_Player_气力 _能量条_气力;
    public ItemUI_阴阳条 _能量条_阴阳;
    public C_Player蓄力UI _C_蓄力;
    public ItemUI_能量条 _能量条_酒;
    public CanvasGroup _CG_Player;
    public UI_InGame_Main_化形 _UI_化形;

    [Header("经验--表现相关")]
    public ItemUI_能量条 _能量条_经验;
    public CanvasGroup _CG_等级;
    public Text _Text_等级;
    public Text _Text_经验;
    public CanvasGroup _CG_经验;

    [Header("按钮")]
    public Joystick _自由摇杆;
    public Joystick _固定摇杆;
    public Button _Btn_暂停游戏;
    public MyButton _Btn_棍花;
    public MyButton _Btn_重攻击;
    public MyButton _MyBtn_喝酒;
    public MyButton _MyBtn_跳跃;
    public MyButton _MyBtn_轻攻击;
    public MyButton _MyBtn_闪避;
    public MyButton _MyBtn_精魄;
    public MyButton _MyBtn_电话;
    public MyButton _MyBtn_AK;

    [Header("修行按钮--不在修行页面中")]
    public Button _Btn_修行按钮;
    public Animator _Ani_修行按钮;
    public UI_InGame_Main_修行 _UI_InGame_Main_修行;

    [Header("技能--定身术")]
    public GameObject _GO_定身术;
    private GameObject _GO_定身术_法力不足;
    private Image _Img_定身术_CD;
    [Header("技能--聚形散气")]
    public GameObject _GO_聚形散气;
    private GameObject _GO_聚形散气_法力不足;
    private Image _Img_聚形散气_CD;
    [Header("技能--化形")]
    public GameObject _GO_化形;
    private GameObject _GO_化形_法力不足;
    private Image _Image_化形_法力不足;
    private Image _Img_化形_CD;
    [Header("技能--身外身法")]
    public GameObject _GO_身外身法;
    private GameObject _GO_身外身法_法力不足;
    private Image _Img_身外身法_CD;
    [Header("技能--精魄")]
    public GameObject _GO_精魄;
    public Image _Img_精魄;
    public Image _Img_精魄_头像;
    public Image _Img_化形_头像;
    public Image _Img_化形底图_头像;


    /// <summary>
    /// These hold the running cooldown fills, so a new cooldown can kill the old tween before two
    /// tweens drive the same image.
    /// </summary>
    public Tween _tw_定身术CD_CD;
    public Tween _tw_聚形散气CD_CD;
    public Tween _tw_化形CD_CD;
    public Tween _tw_身外身法CD_CD;
    public Tween _tw_精魄CD_白;



    #endregion
    /// <summary>
    /// "底" is each slot's not-enough-mana overlay and "CD" its fill image; if a child is renamed,
    /// Find returns null and the chained call throws here.
    /// </summary>
    private void Awake()
    {
        _GO_定身术_法力不足 = _GO_定身术.transform.Find("底").gameObject;
        _Img_定身术_CD = _GO_定身术.transform.Find("CD").GetComponent<Image>();
        _GO_聚形散气_法力不足 = _GO_聚形散气.transform.Find("底").gameObject;
        _Img_聚形散气_CD = _GO_聚形散气.transform.Find("CD").GetComponent<Image>();
        _GO_化形_法力不足 = _GO_化形.transform.Find("底").gameObject;
        _Image_化形_法力不足 = _GO_化形_法力不足.GetComponent<Image>();
        _Img_化形_CD = _GO_化形.transform.Find("CD").GetComponent<Image>();
        _GO_身外身法_法力不足 = _GO_身外身法.transform.Find("底").gameObject;
        _Img_身外身法_CD = _GO_身外身法.transform.Find("CD").GetComponent<Image>();
    }

    /// <summary>
    /// This only applies on touch layouts (Launcher._PCUI false): one joystick stays active and is
    /// handed to MyInputManager as the input source. On PC both are left as they are.
    /// </summary>
    public void F_设置摇杆类型()
    {
        if (!Launcher._PCUI)
        {
            if (UIManager.Instance._是固定摇杆)
            {
                _自由摇杆.gameObject.SetActive(false);
                _固定摇杆.gameObject.SetActive(true);
                MyInputManager.Instance._摇杆 = _固定摇杆;
            }
            else
            {
                _自由摇杆.gameObject.SetActive(true);
                _固定摇杆.gameObject.SetActive(false);
                MyInputManager.Instance._摇杆 = _自由摇杆;
            }
        }


    }
    void Start()
    {
        // _CG_经验 is replaced by the experience bar's own CanvasGroup, so that bar is what fades;
        // level and experience start hidden until an event shows them.
        _CG_经验=_能量条_经验.GetComponent<CanvasGroup>();
        _CG_经验.alpha = 0;
        _CG_等级.alpha = 0;
        F_设置摇杆类型();
        _Btn_暂停游戏.onClick.AddListener(UIManager.Instance.F_InGame_暂停游戏);
        // _MyBtn_跳跃, _MyBtn_轻攻击, _Btn_棍花 and _Btn_重攻击 forward both press and release to
        // MyInputManager; the other buttons forward only the press.
        _MyBtn_喝酒._Down += MyInputManager.Instance.F_Key_Down_饮酒;
        _MyBtn_跳跃._Down += MyInputManager.Instance.F_Key_Down_跳跃;
        _MyBtn_跳跃._Up += MyInputManager.Instance.F_Key_Up_跳跃;
        _MyBtn_轻攻击._Down += MyInputManager.Instance.F_Key_Down_轻攻击;
        _MyBtn_轻攻击._Up += MyInputManager.Instance.F_Key_Up_轻攻击;
        _MyBtn_闪避._Down += MyInputManager.Instance.F_Key_Down_翻滚;
        _MyBtn_精魄._Down += MyInputManager.Instance.F_Key_Down_精魄;
        _MyBtn_电话._Down += MyInputManager.Instance.F_Key_Down_出租云;
        _MyBtn_AK._Down += MyInputManager.Instance.F_Key_Down_AK;

        _Btn_棍花._Down += MyInputManager.Instance.F_Key_Down_棍花;
        _Btn_棍花._Up += MyInputManager.Instance.F_Key_Up_棍花;

        _Btn_重攻击._Down += MyInputManager.Instance.F_Key_Down_重攻击;
        _Btn_重攻击._Up += MyInputManager.Instance.F_Key_Up_重攻击;
        F_绑定事件();

        MyInputManager.Instance._Key_Down_修行 += _UI_InGame_Main_修行.F_打开修行面板;//事件绑定
        _Btn_修行按钮.onClick.AddListener(MyInputManager.Instance.F_Key_Down_修行);

        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_修行点_Change._EventID, F_修行点_Change);

        // With Launcher._关闭多余UI set, the 精魄 slot is made invisible through its CanvasGroup, if it
        // has one, but stays active.
        if (Launcher._关闭多余UI && _GO_精魄.TryGetComponent<CanvasGroup>(out var A))
            A.alpha = 0;
    }
    /// <summary>
    /// A positive point count plays the floating animation and zero or less plays the still one.
    /// The button itself is hidden at zero only when Launcher._在没有修行点的时候隐藏按钮 is set.
    /// </summary>
    public void F_修行点_Change(BELTELIO_EventArgs args)
    {
        var A = (EventArgs_Player_修行点_Change)args;
        if (Launcher._在没有修行点的时候隐藏按钮)
            _Btn_修行按钮.gameObject.SetActive(A._当前Val > 0);
        if (A._当前Val > 0)
            _Ani_修行按钮.Play("修行按钮_浮动");
        else
            _Ani_修行按钮.Play("修行按钮_静止");
    }
    /// <summary>
    /// Start calls this once; each call subscribes another full set of handlers.
    /// </summary>
    public void F_绑定事件()
    {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_生命_Change._EventID, (args) =>
        {
            var A = (EventArgs_Player_生命_Change)args;
            _能量条_生命.F_SetVal(A._当前Val, A._最大Val);
            _能量条_生命.F_SetVal_上限(A._当前最大Val, A._最大Val);
        });
        // Mana costs are read once, at subscription. The 化形 cost uses whichever form _当前使用变身 names
        // at that moment, so picking another form later leaves this threshold unchanged.
        float 法力消耗_定身术 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(101)._法力消耗;
        float 法力消耗_聚形散气 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(102)._法力消耗;
        float 法力消耗_身外身法 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(104)._法力消耗;
        int IDNow = MyDataManager.Instance._Data_SL._当前使用变身;
        float 法力消耗_化形 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(IDNow)._法力消耗;
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_法力_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_法力_Change)args;
             _能量条_法力.F_SetVal(A._当前Val, A._最大Val);
             // Each overlay shows while current mana is below that skill's cost. For example, 30
             // mana against a cost of 40 shows it, while mana equal to the cost hides it.
             _GO_定身术_法力不足.SetActive(A._当前Val < 法力消耗_定身术);
             _GO_聚形散气_法力不足.SetActive(A._当前Val < 法力消耗_聚形散气);
             _GO_身外身法_法力不足.SetActive(A._当前Val < 法力消耗_身外身法);
             _GO_化形_法力不足.SetActive(A._当前Val < 法力消耗_化形);
         });
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_气力_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_气力_Change)args;
             _能量条_气力.F_SetVal(A._当前Val, A._最大Val);
             _能量条_气力.F_SetVal_上限(A._当前最大Val, A._最大Val);
         });
        // The 阴阳 bar is hidden here and no handler below shows it again.
        _能量条_阴阳.gameObject.SetActive(false);
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_蓄力_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_蓄力_Change)args;
             _C_蓄力.F_SetVal(A._当前Val, A._最大Val);
         });
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_豆子_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_豆子_Change)args;
             _C_蓄力.F_Set豆子(A._当前Val);
         });
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_酒_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_酒_Change)args;
             _能量条_酒.F_SetVal(A._当前Val, A._最大Val);
         });

        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_等级_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_等级_Change)args;
             _Text_等级.text = A._当前Val.ToString();
             _C_蓄力.F_Set豆子锁(A._当前Val);
             // DOKill stops any fade still running, so a new level change restarts the 0.3 s
             // fade-in, 3 s hold and 0.3 s fade-out, about 3.6 s in all.
             _CG_等级.DOKill();
             var Sq = DOTween.Sequence();
             Sq.Append(_CG_等级.DOFade(1, 0.3f));
             Sq.AppendInterval(3);
             Sq.Append(_CG_等级.DOFade(0, 0.3f));
         });
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_套装_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_套装_Change)args;
             _C_蓄力.F_切换套装(A._当前Val);//切换套装
         });

        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_经验_Change._EventID, (args) =>
         {
             var A = (EventArgs_Player_经验_Change)args;
             // A change of -1 marks a silent update: the bar moves, but the label is cleared and
             // no fade plays. Any other value shows as "+value", e.g. 25 gives "+25".
             if (A._变动Val == -1)
             {
                 _Text_经验.text = "";
                _能量条_经验.F_SetVal(A._当前Val,A._最大Val);
             }
             else
             {
                 _Text_经验.text = "+" + A._变动Val;
                _能量条_经验.F_SetVal(A._当前Val,A._最大Val);
                _CG_经验.DOKill();
                var Sq = DOTween.Sequence();
                Sq.Append(_CG_经验.DOFade(1, 0.3f));
                Sq.AppendInterval(3);
                Sq.Append(_CG_经验.DOFade(0, 0.3f));
            }
         });
    }

    #region 打开面板切换
    /// <summary>
    /// Hides jump, the player bars and every skill slot except 化形. That slot is forced active
    /// without the unlock check F_设置技能的显示 applies, and then the transform panel is shown.
    /// </summary>
    public void F_开启化形UI(int 化形id)
    {
        _MyBtn_跳跃.gameObject.SetActive(false);
        _CG_Player.alpha = 0;
        _CG_Player.blocksRaycasts = false;
        _GO_定身术.gameObject.SetActive(false);
        _GO_聚形散气.gameObject.SetActive(false);
        _GO_化形.gameObject.SetActive(true);
        _GO_身外身法.gameObject.SetActive(false);
        _UI_化形._CG.alpha = 1;
        _UI_化形._CG.blocksRaycasts = true;
        _UI_化形.F_开启化形UI(化形id);
    }
    public void F_关闭化形UI()
    {
        _MyBtn_跳跃.gameObject.SetActive(true);
        _CG_Player.alpha = 1;
        _CG_Player.blocksRaycasts = true;
        _UI_化形._CG.alpha = 0;
        _UI_化形._CG.blocksRaycasts = false;
        F_设置技能的显示();
    }
    [System.Obsolete]
    public void F_化形_广智(bool 是开启)
    {
    }

    #endregion
    #region UI表现
    /// <summary>
    /// The 化形 and 精魄 slots show only if the currently selected ID is in the matching unlocked list,
    /// and only then get that ID's icons.
    /// </summary>
    public void F_设置技能的显示()
    {
        var A = MyDataManager.Instance._Data_SL;
        _GO_定身术.gameObject.SetActive(A._解锁_定身术);
        _GO_聚形散气.gameObject.SetActive(A._解锁_聚形散气);
        int IDNow = A._当前使用变身;
        bool Is= A._List_已解锁_变身.Contains(IDNow);
        _GO_化形.gameObject.SetActive(Is);
        if (Is)
            F_设置化形图片(IDNow);

        _GO_身外身法.gameObject.SetActive(A._解锁_身外身法);

        var B = A._当前使用精魄;
        var C = A._List_已解锁_精魄.Contains(B);
        _GO_精魄.gameObject.SetActive(C);
        if (C)
            F_设置精魄图片(B);

        _MyBtn_电话.gameObject.SetActive(A._解锁_出租云);
        _MyBtn_AK.gameObject.SetActive(A._解锁_AK);
    }

    /// <summary>
    /// Each cooldown method first re-syncs the slot with its unlock state; a locked skill is hidden
    /// and any running tween is left alone. Here the fill restarts at 1 and drains linearly to 0
    /// over time seconds, e.g. with time 4 it is half full after 2 s.
    /// </summary>
    public void F_UI_定身术CD(float time)
    {
        var A= MyDataManager.Instance._Data_SL._解锁_定身术;
        _GO_定身术.gameObject.SetActive(A);
        if (!A)
            return;
        _tw_定身术CD_CD?.Kill();
        _Img_定身术_CD.fillAmount = 1;
        _tw_定身术CD_CD = _Img_定身术_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }
    public void F_UI_聚形散气CD(float time)
    {
        var A = MyDataManager.Instance._Data_SL._解锁_聚形散气;
        _GO_聚形散气.gameObject.SetActive(A);
        if (!A)
            return;
        _tw_聚形散气CD_CD?.Kill();
        _Img_聚形散气_CD.fillAmount = 1;
        _tw_聚形散气CD_CD = _Img_聚形散气_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Unlock is decided by MyDataManager.F_判断当前化形是否已经解锁 rather than a save flag, and the icons are
    /// reloaded from the current form each time.
    /// </summary>
    public void F_UI_化形CD(float time)
    {
        var A = MyDataManager.Instance.F_判断当前化形是否已经解锁();
        _GO_化形.gameObject.SetActive(A);
        if (A)
            F_设置化形图片(MyDataManager.Instance._Data_SL._当前使用变身);
        else
            return;
        _tw_化形CD_CD?.Kill();
        _Img_化形_CD.fillAmount = 1;
        _tw_化形CD_CD = _Img_化形_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }
    public void F_UI_身外身法CD(float time)
    {
        var A = MyDataManager.Instance._Data_SL._解锁_身外身法;
        _GO_身外身法.gameObject.SetActive(A);
        if (!A)
            return;
        _tw_身外身法CD_CD?.Kill();
        _Img_身外身法_CD.fillAmount = 1;
        _tw_身外身法CD_CD = _Img_身外身法_CD.DOFillAmount(0, time).SetEase(Ease.Linear);
    }
    /// <summary>
    /// The 精魄 fill runs the other way, rising from 0 to 1 over time seconds.
    /// </summary>
    public void F_UI_精魄CD(float time)
    {
        var A = MyDataManager.Instance._Data_SL;
        int IDNow = A._当前使用精魄;
        bool Is = A._List_已解锁_精魄.Contains(IDNow);
        _GO_精魄.gameObject.SetActive(Is);
        if (Is)
            F_设置精魄图片(IDNow);
        else
            return;
        _tw_精魄CD_白?.Kill();
        _Img_精魄.fillAmount = 0;
        _tw_精魄CD_白 = _Img_精魄.DOFillAmount(1, time).SetEase(Ease.Linear);
    }
    private void F_设置精魄图片(int 当前精魄ID)
    {
        _Img_精魄_头像.sprite = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(当前精魄ID)._技能图标;
    }
    /// <summary>
    /// The no-mana overlay uses the icon of the skill whose ID is the form's ID plus 100; for
    /// example, form 201 shows skill 301's icon. The head and its base share the form's own icon.
    /// </summary>
    private void F_设置化形图片(int 当前化形ID)
    {
        _Img_化形_头像.sprite = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(当前化形ID)._技能图标;
        _Image_化形_法力不足.sprite = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(当前化形ID + 100)._技能图标;
        _Img_化形底图_头像.sprite = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(当前化形ID)._技能图标;
    }
    /// <summary>
    /// Holds the experience label colour between F_暂停游戏 and F_继续游戏. F_继续游戏 writes it back with
    /// alpha 1, so it must follow a pause call, or the label turns opaque black.
    /// </summary>
    Color co_Text_经验;
    /// <summary>
    /// While paused, the level and experience groups are shown fully, but the "+value" label is
    /// made transparent, leaving only the bar and the level.
    /// </summary>
    public void F_暂停游戏()
    {
        _CG_等级.alpha = 1;
        _CG_经验.alpha = 1;
        co_Text_经验 = _Text_经验.color;
        co_Text_经验.a = 0;
        _Text_经验.color = co_Text_经验;
    }
    /// <summary>
    /// Both groups go back to hidden, and the label becomes opaque again whatever alpha it had
    /// before the pause.
    /// </summary>
    public void F_继续游戏()
    {
        _CG_等级.alpha = 0;
        _CG_经验.alpha = 0;

        co_Text_经验.a = 1;
        _Text_经验.color = co_Text_经验;
    }


    #endregion

}
