/*
 * Boss health item that forwards values to a health bar and shows a name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemUI_BossHP : ItemUIBase<ItemUI_BossHP>
{
    [SerializeField] Text _Text_Name;
    [SerializeField] ItemUI_生命值 _ItemUI_生命值;

    public void F_SetVal(float currVal, float maxVal)
    {
        _ItemUI_生命值.F_SetVal(currVal, maxVal);
    }

    public void F_设置名字(string str)
    {
        // Only the text before the first underscore is kept, so "A_B" shows "A".
        _Text_Name.text = str.Split('_')[0];
    }
}
