using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Yin-yang gauge that fades out below a value of 1 and fades in at 1 or above. While shown, the
/// fill eases toward currVal / maxVal. When polarity changes, the fill takes the current side's
/// color and the background the other side's, at reduced alpha.
/// </summary>
public class ItemUI_阴阳条 : MonoBehaviour
{
    public Image _Img_BG;
    public Image _Img_实;
    public Color _Color_阳;
    public Color _Color_阴;

    public float _Color_BG透明度 = 0.8f;

    public CanvasGroup _CG;

    bool _是阳 = true;
    float _颜色补间时间 = 0.4f;

    float _实_目标值;

    bool _可见;

    void OnEnable()
    {
        _CG.alpha = 0;
    }
    void Update()
    {
        // The fill is only animated while the group is not effectively transparent.
        if (_CG.alpha > 0.01f)
        {
            _Img_实.fillAmount = Mathf.Lerp(_Img_实.fillAmount, _实_目标值, Time.deltaTime * 8);

        }
    }

    public virtual void F_SetVal(bool 是阳, float currVal, float maxVal)
    {
        if (currVal < 1)
        {
            _可见 = false;
            // A fade starts only from nearly fully visible, so repeated calls during a fade don't
            // start another.
            if (_CG.alpha > 0.9f)
            {
                _CG.DOFade(0, 0.5f);
            }
        }
        else
        {
            if (!_可见)
            {
                // On reappearing, the fill restarts at 0 so it grows in from empty.
                _Img_实.fillAmount = 0;
            }
            _可见 = true;
            if (_CG.alpha < 0.1f)
            {
                _CG.DOFade(1, 0.5f);
            }
        }



        if (是阳 != _是阳)
        {
            if (是阳)
            {
                _Img_实.DOColor(_Color_阳, _颜色补间时间);
                // The background takes the opposite side's color at alpha _Color_BG透明度, for
                // example 0.8.
                Color color1 = _Color_阴;
                color1.a = _Color_BG透明度;
                _Img_BG.DOColor(color1, _颜色补间时间);
            }
            else
            {
                _Img_实.DOColor(_Color_阴, _颜色补间时间);
                Color color1 = _Color_阳;
                color1.a = _Color_BG透明度;
                _Img_BG.DOColor(color1, _颜色补间时间);
            }
        }



        _实_目标值 = currVal / maxVal;


        _是阳 = 是阳;
    }
}
