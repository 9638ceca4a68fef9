/*
 * Drives one equip slot: it shows the equipped skill's icon and name, and below it a fold-out list
 * of option items for the unlocked skills. F_初始化数据 hides every option, then fills one option per
 * unlocked ID. The main button switches between F_展开 and F_收起. Option items call back into
 * F_确认_选项Item to confirm a choice, and into F_文本提示 to show hint text. Awake caches the
 * CanvasGroup, the Text and the parent panel, so it must run before any other method here.
 */
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_InGame_Main_修行_装配Item : MonoBehaviour
{
    public Sprite _Sprite_空白;
    public Image _Img_图标;
    public Transform _Tsf_选项;
    /// <summary>
    /// Its blocksRaycasts and interactable flags decide whether the option list can be clicked, and
    /// its alpha decides whether it can be seen.
    /// </summary>
    CanvasGroup _CG_选项;
    public Transform _Tsf_当前选中;
    private Text _Text_当前选中;

    private UI_InGame_Main_修行_装配 _UI_装配;
    public Button _Btn_主要装配;
    public List<UI_InGame_Main_修行_装配Item_选项Item> _List_选项;
    
    /// <summary>
    /// F_点击主要装配按钮 reads this flag to choose between collapsing and expanding.
    /// </summary>
    public bool _当前是展开状态;
    public int _当前选中ID = -1;
    private void Awake()
    {
        _CG_选项 = _Tsf_选项.GetComponent<CanvasGroup>();
        _Text_当前选中 = _Tsf_当前选中.GetComponent<Text>();
        // Found on a parent object. F_展开, F_确认_选项Item and F_文本提示 all reach the wider panel through
        // this reference.
        _UI_装配 = transform.GetComponentInParent<UI_InGame_Main_修行_装配>();
    }
    private void Start()
    {
        // Options stay hidden until F_初始化数据 activates the ones that received an ID.
        foreach (Transform tsf in _Tsf_选项)
        {
            tsf.gameObject.SetActive(false);
        }
        _Btn_主要装配.onClick.AddListener(F_点击主要装配按钮);
    }
    
    public void F_初始化数据(int 当前使用ID, List<int> 所有已解锁的ID)
    {
        foreach (Transform tsf in _Tsf_选项)
        {
            tsf.gameObject.SetActive(false);
        }

        // With no unlocked IDs, no option is shown and the main button is disabled. _当前选中ID keeps
        // whatever value it had before.
        if (所有已解锁的ID.Count <= 0)
        {
            _Img_图标.SetAlpha(0);
            _Text_当前选中.text = "无";
            _Btn_主要装配.interactable = false;
            return;
        }

        _Btn_主要装配.interactable = true;
        F_设置当前选中信息(当前使用ID);
        // Options that the loop below does not reach keep the -1 ID set here.
        foreach (var item in _List_选项)
        {
            item._当前ID = -1;
        }
        // The list stays non-interactive until F_展开 turns these flags back on.
        _CG_选项.blocksRaycasts = false;
        _CG_选项.interactable = false;//禁掉所有其他的选项
        for (int i = 0; i < 所有已解锁的ID.Count; i++)
        {
            // Extra IDs are dropped. For example, 5 IDs with 3 options fills options 0 to 2, and
            // the method returns at i = 3.
            if(i>=_List_选项.Count)
                return;
            int finalI = i;
            _List_选项[finalI].gameObject.SetActive(true);
            _List_选项[finalI].F_初始化数据(所有已解锁的ID[finalI]);
        }
    }

    void F_设置当前选中信息(int id)
    {
        _当前选中ID = id;
        // If the lookup fails, the icon is hidden and "无" is shown, but the ID is still stored.
        if (MyDataManager.Instance._SOData_Player.F_TryGet_Player_技能(id, out DataInfo_Player技能 技能))
        {
            _Img_图标.sprite = 技能._装配图标;
            _Img_图标.SetAlpha(1);
            _Text_当前选中.text = 技能._技能Name;
            return;
        }
        _Img_图标.SetAlpha(0);
        _Text_当前选中.text = "无";
    }
     private void F_点击主要装配按钮()
     {
         if(_当前是展开状态)
         {
             F_收起();
             return;
         }
         F_展开();
     }

     public void F_收起()
     {
         _当前是展开状态 = false;
         _CG_选项.blocksRaycasts = false;
         _CG_选项.interactable = false;
         _Tsf_选项.DOScale(Vector3.one,0.15f).SetUpdate(true);
         _CG_选项.DOFade(0,0.15f).SetUpdate(true);
         _Text_当前选中.DOFade(1,0.15f).SetUpdate(true);
     }
     public void F_展开()
     {
         _当前是展开状态 = true;
         // The slot passes itself to the parent before it opens.
         _UI_装配.F_收起装配Item(this);
         _CG_选项.blocksRaycasts = true;
         _CG_选项.interactable = true;
         // SetUpdate(true) runs these tweens on unscaled time, so they still play while the game
         // is paused.
         _Text_当前选中.DOFade(0,0.15f).SetUpdate(true);
         _Tsf_选项.DOScale(Vector3.one,0.15f).SetUpdate(true);
         _CG_选项.DOFade(1,0.15f).SetUpdate(true);

         // Clears each option's _已选中 flag, so the first click after opening only marks an option
         // as selected.
         foreach (var item in _List_选项)
         {
             item.F_被展开时();
         }
     }
     public void F_强制收起()
     {
         // Takes effect at once, with no tween. Only the alpha values change.
         _当前是展开状态 = false;
         _CG_选项.alpha = 0;
         _Text_当前选中.SetAlpha(1);
     }

     /// <summary>
     /// 选中 选项Item 为主要选项
     /// </summary>
     /// <param name="id"></param>
     public void F_确认_选项Item(int id)
     {
         F_设置当前选中信息(id);
         //关闭当前Items
         F_收起();
         // Moves focus back to the main button once the list is closed.
         EventSystem.current.SetSelectedGameObject(_Btn_主要装配.gameObject);//选择主要装配
         _UI_装配.F_清空Tip();
     }

     /// <summary>
     /// 用于显示文本提示
     /// </summary>
     /// <param name="id"></param>
     public void F_文本提示(int id)
     {
         // Unlike F_设置当前选中信息, this call uses the direct getter rather than the TryGet form.
         string tips = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(id)._技能Name;
         F_文本提示(tips);
     }
     public void F_文本提示(string tips)
     {
         _UI_装配.F_文本提示(tips, false);
     }
}
