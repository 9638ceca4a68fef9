/*
 * Enemy health items forward values to a health bar. The shielded variant drives a second bar for
 * the shield.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemUI_EnemyHP : ItemUIBase<ItemUI_EnemyHP>
{
    [SerializeField] ItemUI_生命值 _ItemUI_生命值;

    public void F_SetVal(float currVal, float maxVal)
    {
        _ItemUI_生命值.F_SetVal(currVal, maxVal);
    }
}
public class ItemUI_EnemyHP_带盾 : ItemUI_EnemyHP
{
    [SerializeField] ItemUI_生命值 _ItemUI_盾值;

    public void F_SetVal_盾(float currVal, float maxVal)
    {
        _ItemUI_盾值.F_SetVal(currVal, maxVal);
    }
}


/// <summary>
/// Stamina bar whose fill and background capacity image both ease toward target ratios every frame
/// instead of jumping.
/// </summary>
public class ItemUI_Player_气力 : ItemUI_能量条
{
    public Image _Img_BG;

    /// <summary>
    /// Both targets start at 1, so the bars grow toward full until F_SetVal or F_SetVal_上限 sets a
    /// target.
    /// </summary>
    float _目标_BG = 1;
    float _目标_Val = 1;

    protected void Update()
    {
        // A factor of deltaTime * 8 closes about 13% of the remaining gap per frame at 60 fps.
        _Img_BG.fillAmount = Mathf.Lerp(_Img_BG.fillAmount, _目标_BG, Time.deltaTime * 8);
        _Img_实.fillAmount = Mathf.Lerp(_Img_实.fillAmount, _目标_Val, Time.deltaTime * 8);
    }
    public override void F_SetVal(float currVal, float maxVal)
    {
        _目标_Val = currVal / maxVal;
    }
    public void F_SetVal_上限(float currVal, float maxVal)
    {
        _目标_BG = currVal / maxVal;
    }
}
