/*
 * Drives one stat-point button on the point-allocation panel. OnAwake caches the button's
 * components and the parent panel, and OnShow clears the selection flag and refreshes the
 * "current/max" label. The click handler spends a point through MyDataManager only when the button
 * was already selected by an earlier click, so the first click arms the button and the next one
 * buys. After a purchase it asks the parent panel to show a hint or popup and plays a level-up or
 * max-level sound.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class My加点ItemInfo : MonoBehaviour,ISelectHandler, IDeselectHandler
{
    /// <summary>
    /// Key passed to every MyDataManager and panel call; it picks which stat this button raises.
    /// </summary>
    public int _BtnID;
    CanvasGroup _CG;
    Text _Text_点数提示;
    Button _Btn_点数;
    Image _Img;
    UI_InGame_Main_修行_加点 _UI_加点;
    /// <summary>
    /// Set true by a click and cleared by OnShow and OnDeselect. A purchase needs two clicks in a
    /// row without losing selection.
    /// </summary>
    bool _已选中;
    [HideInInspector]
    public bool _CanOnClick=true;

    /// <summary>
    /// Must run before Start and OnShow, because both use the cached components and the parent
    /// panel.
    /// </summary>
    public void OnAwake()
    {
        _CG = GetComponent<CanvasGroup>();
        _Img = GetComponentInChildren<Image>();
        _Btn_点数 = GetComponent<Button>();
        _Text_点数提示 = GetComponentInChildren<Text>();
        _UI_加点 = GetComponentInParent<UI_InGame_Main_修行_加点>();
    }
    public void OnShow()
    {
        _已选中 = false;
        F_判断是否满级();
    }
    private void Start()
    {
        _Btn_点数.onClick.AddListener(() =>
        {
            if (_CanOnClick && _已选中)
            {
              // The out flag is only read when adding fails; it chooses whether the failure shows
              // a hint.
              if(MyDataManager.Instance.F_添加BtnID点数(_BtnID,out bool canOn))
                {
                    var buffInfo = MyDataManager.Instance.F_Get_PlayerLevel_Buff(_BtnID);
                    // Only buttons 1001 to 1004 make the panel refresh its numeric display.
                    if (_BtnID == 1001 || _BtnID == 1002|| _BtnID == 1003 || _BtnID == 1004)
                    {
                        _UI_加点.F_测试更新数值显示();
                    }
                    // The buff's hint type picks the path: 0 gives a plain text hint, any other
                    // value opens a popup with the upgrade description.
                    if(buffInfo._升级提示类型 == 0)
                    {
                        _UI_加点.F_文本提示(_BtnID);
                    }
                    else
                    {
                        _UI_加点.F_弹窗提示(buffInfo._升级描述,_BtnID);
                    }

                    // The level check runs after the purchase, so buying the last point (e.g. 4/5
                    // to 5/5) plays the max-level sound.
                    if (F_判断是否满级())
                    {
                        AudioManager.Instance.F_Play_UISFX_修行_满级();
                    }
                    else
                    {
                        AudioManager.Instance.F_Play_UISFX_修行_升级();
                    }
                }
                else if(!canOn)
                {
                    _UI_加点.F_文字提示("", true, null);
                }

            }
            _已选中 = true;
        });
    }
    /// <summary>
    /// Reads current and max points and rewrites the label. Below max, e.g. 3/5, the CanvasGroup
    /// stays interactable and the method returns false. At or above max it turns off interaction
    /// and raycasts and returns true.
    /// </summary>
    bool F_判断是否满级()
    {
        int curr点数 = MyDataManager.Instance.F_Get_BtnID_加点点数(_BtnID);
        int max点数 = MyDataManager.Instance.F_Get_BtnID_最大点数(_BtnID);
        F_Set_点数提示(curr点数, max点数);
        if(curr点数 < max点数)
        {
            _CG.interactable=true;
            _CG.blocksRaycasts=true;
            return false;
        }
        _CG.interactable=false;
        _CG.blocksRaycasts=false;
        return true;
    }
    public void F_Set_点数提示(int curr点数, int max点数)
    {
        // When clicking is disabled, the fixed text 未解锁 replaces the counts.
        if (_CanOnClick)
          _Text_点数提示.text = $"{curr点数}/{max点数}";
        else
            _Text_点数提示.text = "未解锁";
    }

    public void OnSelect(BaseEventData eventData)
    {
        // SetUpdate(true) lets the highlight tween run while timeScale is 0 on the paused panel.
        _Img.DOColor(Color.green, 0.2f).SetUpdate(true);
        if (_CanOnClick)
        {
            _UI_加点.F_文本提示(_BtnID);
        }
        else
        {
            _UI_加点.F_文字提示("", false, null);
        }
    }

  

    public void OnDeselect(BaseEventData eventData)
    {
        _已选中 = false;
        _Img.DOColor(Color.white, 0.2f).SetUpdate(true);
    }

   


}
