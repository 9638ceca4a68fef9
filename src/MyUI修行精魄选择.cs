/*
 * Makes an arrow button that tints its image green when selected and white when deselected, and
 * forwards clicks to the parent My修行_精魄选择 as a left or right step. The first click after the
 * button gains focus only sets _已选中. Later clicks step, and deselecting clears the flag again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyUI修行精魄选择 : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public Image _Img;
    public bool _IsLeftBtn;
    Color _选中颜色 = Color.green;
    bool _已选中;//保证跳转到按钮上时候要先选中一下才可以按下
    Button _Btn;
    My修行_精魄选择 _My修行_精魄选择;
    void Awake()
    {
        _Btn = GetComponent<Button>();
        _My修行_精魄选择 = GetComponentInParent<My修行_精魄选择>();
    }
    void Start()
    {
        _Btn.onClick.AddListener(() =>
        {
            if (_已选中)
            {
                _My修行_精魄选择.F_Btn_点击按钮_is左箭头(_IsLeftBtn);
            }
            else
            {
                _已选中 = true;
            }
        });
    }
    public virtual void OnSelect(BaseEventData eventData)
    {
        // SetUpdate(true) runs the tint on unscaled time, so it ignores Time.timeScale.
        _Img.DOColor(_选中颜色, 0.2f).SetUpdate(true);
        _My修行_精魄选择.F_选中按钮();
    }
    public virtual void OnDeselect(BaseEventData eventData)
    {
        _Img.DOColor(Color.white, 0.2f).SetUpdate(true);
        _已选中 = false;
    }
}
