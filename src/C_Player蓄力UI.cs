/*
 * Drives a charge bar, a row of bean icons and an outfit display. The bar's fill is the ratio
 * currVal / maxVal, and the beans fade in or out around a count. Two lock objects stay shown while
 * the given level is below thresholds read from player data. Start switches to outfit 4001, which
 * falls into the default branch.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_Player蓄力UI : MonoBehaviour
{
    [SerializeField] Image _Img_实;

    [SerializeField] List<Image> _List_豆子图片;

    public GameObject _豆子锁1;
    public GameObject _豆子锁2;

    public GameObject _默认套;
    public GameObject _戴胜套;
    void Start()
    {
        F_切换套装(4001);
    }
    public void F_SetVal(float currVal, float maxVal)
    {
        _Img_实.fillAmount = currVal / maxVal;
    }

    public void F_Set豆子(int val)
    {
        int i = 0;
        // The shared counter i carries over into the second loop. For example, val 2 with three
        // images fades images 0 and 1 to opaque and image 2 to transparent, each over 0.3 seconds.
        for (; i < val; i++)
        {
            _List_豆子图片[i].DOFade(1, 0.3f);
        }
        for (; i < _List_豆子图片.Count; i++)
        {
            _List_豆子图片[i].DOFade(0, 0.3f);
        }
    }

    public void F_Set豆子锁(int level)
    {
        // Each lock stays active while level is below its bean's unlock level and hides once level
        // reaches it.
        _豆子锁1.SetActive(level < MyDataManager.Instance._SOData_Player.第二个豆等级);
        _豆子锁2.SetActive(level < MyDataManager.Instance._SOData_Player.第三个豆等级);
    }

    public void F_解锁全部豆子()
    {
        _豆子锁1.SetActive(false);
        _豆子锁2.SetActive(false);
    }
    public void F_切换套装(int val)
    {
        // Both outfits are hidden first, so exactly one ends up active. Only 4002 picks the second
        // set, and any other value shows the default.
        _默认套.gameObject.SetActive(false);
        _戴胜套.gameObject.SetActive(false);
        switch (val)
        {
            case 4002:
                _戴胜套.gameObject.SetActive(true);
                break;

            default:
                _默认套.gameObject.SetActive(true);
                break;
        }
    }
}
