/*
 * Charge bar with bean icons and two locks: the fill is currVal / maxVal, and beans fade around a
 * count.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_UI_蓄力 : MonoBehaviour
{
    [SerializeField] Image _Img_实;

    [SerializeField] List<Image> _List_豆子图片;

    public GameObject _豆子锁1;
    public GameObject _豆子锁2;
    public void F_SetVal(float currVal, float maxVal)
    {
        _Img_实.fillAmount = currVal / maxVal;
    }

    public void F_Set豆子(int val)
    {
        int i = 0;
        // The first val images fade to opaque, and the loop below continues from val, fading the
        // rest out over 0.3 seconds.
        for (; i < val; i++)
        {
            _List_豆子图片[i].DOFade(1,0.3f);
        }
        for (; i < _List_豆子图片.Count; i++)
        {
            _List_豆子图片[i].DOFade(0, 0.3f);
        }
    }

    public void F_Set豆子锁(int level)
    {
        _豆子锁1.SetActive(level < MyDataManager.Instance._SOData_Player.第二个豆等级);
        _豆子锁2.SetActive(level < MyDataManager.Instance._SOData_Player.第三个豆等级);
    }
}
