/*
 * Holds prefabs for floating in-game widgets and references to every in-game sub-panel. F_隐藏所有子面板
 * clears each panel's visibility flag, while F_隐藏 hides this whole UI through its CanvasGroup.
 * Each F_Get_ method creates a prefab under an anchor rect owned by _InGame_Main, runs its F_Init
 * and returns the result. _InGame_Main must therefore be assigned before any widget is requested.
 */
using UnityEngine;

public class UI_InGame : UIBase
{
    #region 字段
    [Header("预制体")]
    [SerializeField] private ItemUI_EnemyHP _ItemUI_EnemyHP_Prefab;
    [SerializeField] private ItemUI_EnemyHP_带盾 _ItemUI_EnemyHP_带盾_Prefab;
    [SerializeField] private ItemUI_BossHP _ItemUI_BossHP_Prefab;
    [SerializeField] private ItemUI_交互 _ItemUI_交互;
    [SerializeField] private ItemUI_文本 _ItemUI_文本;
    [SerializeField] private ItemUI_出租云 _ItemUI_出租云;
    [Header("面板")]
    public UI_InGame_Main _InGame_Main;
    public UI_InGame_Pause _InGame_Pause;
    public UI_遮罩 _InGame_遮罩;
    public UI_InGame_得胜 _UI_InGame_得胜;
    public UI_InGame_对话 _UI_InGame_对话;
    public UI_InGame_Tips _UI_InGame_Tips;
    public UI_InGame_章节提示 _UI_InGame_章节提示;
    public UI_InGame_获得道具提示 _UI_InGame_获得丹药提示;
    #endregion

    #region 方法
    public void F_隐藏所有子面板()
    {
        _InGame_遮罩._可见性 = false;
        _InGame_Main._可见性 = false;
        _InGame_Pause._可见性 = false;
        _UI_InGame_得胜._可见性 = false;
        _UI_InGame_对话._可见性 = false;
        _UI_InGame_Tips._可见性 = false;
        _UI_InGame_章节提示._可见性 = false;
        _UI_InGame_获得丹药提示._可见性 = false;
    }
    /// <summary>
    /// Alpha 0 with raycasts off hides the UI and stops it taking clicks, while leaving its objects
    /// active.
    /// </summary>
    public void F_隐藏()
    {
        _CG.alpha = 0;
        _CG.blocksRaycasts = false;
    }
    public void F_设置技能的显示()
    {
        _InGame_Main.F_设置技能的显示();
    }
    public ItemUI_EnemyHP F_Get_ItemUI_EnemyHP()
    {
        var UI = Instantiate(_ItemUI_EnemyHP_Prefab, _InGame_Main._RectBasePos_ItemUI_EnemyHP).F_Init();
        return UI;
    }
    public ItemUI_EnemyHP_带盾 F_Get_ItemUI_EnemyHP_带盾()
    {
        // The cast converts what F_Init returns to the shielded bar type and throws if it is some
        // other type.
        var UI = (ItemUI_EnemyHP_带盾)Instantiate(_ItemUI_EnemyHP_带盾_Prefab, _InGame_Main._RectBasePos_ItemUI_EnemyHP).F_Init();
        return UI;
    }
    /// <summary>
    /// Boss bars go under their own anchor, apart from regular enemy bars.
    /// </summary>
    public ItemUI_BossHP F_Get_ItemUI_BossHP()
    {
        var UI = Instantiate(_ItemUI_BossHP_Prefab, _InGame_Main._RectBasePos_ItemUI_EnemyHP_Boss).F_Init();
        return UI;
    }
    /// <summary>
    /// The interaction, text and 出租云 widgets all share the tips anchor.
    /// </summary>
    public ItemUI_交互 F_Get_ItemUI_交互()
    {
        var UI = Instantiate(_ItemUI_交互, _InGame_Main._RectBasePos_Tips).F_Init();
        return UI;
    }
    public ItemUI_文本 F_Get_ItemUI_文本()
    {
        var UI = Instantiate(_ItemUI_文本, _InGame_Main._RectBasePos_Tips).F_Init();
        return UI;
    }
    public ItemUI_出租云 F_Get_ItemUI_出租云()
    {
        var UI = Instantiate(_ItemUI_出租云, _InGame_Main._RectBasePos_Tips).F_Init();
        return UI;
    }
    #endregion
}
