/*
 * Is one option button inside a 装配Item list, and needs two clicks to confirm. The first click only
 * sets _已选中. A second click, while the flag is still set and _CanOnClick is true, calls
 * F_确认_选项Item on the parent. OnSelect turns the icon green and shows a hint, and OnDeselect clears
 * the flag and turns the icon white again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_InGame_Main_修行_装配Item_选项Item : MonoBehaviour,ISelectHandler,IDeselectHandler
{
    public Image _Img_图标;
    private UI_InGame_Main_修行_装配Item _UI_装配Item;
    public int _当前ID = -1;//-1不可用

    public bool _CanOnClick = true;


    private bool _已选中;
    void Awake()
    {
        _UI_装配Item = GetComponentInParent<UI_InGame_Main_修行_装配Item>();
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Trace: when the first click comes in, _已选中 is false, so the click only sets it. On
            // the next click it is true, so the ID is confirmed.
            if (_CanOnClick && _已选中)
            {
                _UI_装配Item.F_确认_选项Item(_当前ID);
            }
            _已选中 = true;
        });
    }
    public void F_初始化数据(int 当前使用ID)
    {
        _已选中 = false;
        _当前ID = 当前使用ID;
        // An ID of -1 hides the option.
        if (_当前ID == -1)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            _Img_图标.sprite = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(当前使用ID)._装配图标;
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        _Img_图标.DOColor(Color.green, 0.2f).SetUpdate(true);
        if (_CanOnClick)
        {
            _UI_装配Item.F_文本提示(_当前ID);
        }
        else
        {
            // Options that cannot be clicked show a fixed hint instead of a skill name.
            _UI_装配Item.F_文本提示("暂未解锁");
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        _已选中 = false;
        _Img_图标.DOColor(Color.white, 0.2f).SetUpdate(true);
    }

    public void F_被展开时()
    {
        _已选中 = false;
    }
}
