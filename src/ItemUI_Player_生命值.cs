/*
 * Player health bar with solid and ghost layers. On damage the solid fill drops at once and the
 * ghost trails it; on healing the ghost jumps ahead and the solid fill follows. A background image
 * eases toward the max-health ratio.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemUI_Player_生命值 : ItemUI_生命值
{
    public Image _Img_BG;



    float _目标_BG = 1;

    public Color _虚_扣血;
    public Color _虚_回血;

    bool _is扣血;

    /// <summary>
    /// Overrides the base easing so the layer that moves follows the direction of the last change.
    /// </summary>
    protected override void Update()
    {
        if (_is扣血)
        {
            _Img_虚.fillAmount = Mathf.Lerp(_Img_虚.fillAmount, _Img_实.fillAmount, Time.deltaTime * 3);
        }
        else
        {
            _Img_实.fillAmount = Mathf.Lerp(_Img_实.fillAmount, _Img_虚.fillAmount, Time.deltaTime * 3);
        }

        _Img_BG.fillAmount = Mathf.Lerp(_Img_BG.fillAmount, _目标_BG, Time.deltaTime * 8);
    }
    public override void F_SetVal(float currVal, float maxVal)
    {
        float f = currVal / maxVal;
        float k = _Img_实.fillAmount;  //目标大于当前刻度
        // With the solid fill at 0.8 and a new ratio of 0.5, the damage branch runs: solid becomes
        // 0.5 and the ghost eases down from 0.8. An equal value takes the heal branch.
        if (f >= k)
        {
            _is扣血 = false;
            _Img_虚.color = _虚_回血;
            _Img_虚.fillAmount = f;
        }
        else
        {
            _is扣血 = true;
            _Img_虚.color = _虚_扣血;
            _Img_实.fillAmount = f;

        }
    }

    public void F_SetVal_上限(float currVal, float maxVal)
    {
        _目标_BG = currVal / maxVal;
    }
}
