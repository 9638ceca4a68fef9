/*
 * Keeps the blood-pool cellar in step with saved progress. On enable it reads three things:
 * whether boss 20201 is defeated, whether 石之厉 is held, and whether the entrance was opened. From
 * these it shows either the open cellar or the sealed one. F_虎先锋死亡 updates the sealed state live.
 * Touching the switch opens the entrance, fades the pool and saves the flag, so later enables take
 * the open branch.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 卧虎寺的血池地窖开关管理,以及入口的开关
/// </summary>
public class C_卧虎寺_血池地窖 : MonoBehaviour
{
    public Collider2D _Co2D_地窖开关;  //结合虎先锋获得的 石之厉1得到之后再生效
    public GameObject _GO_提示缺少道具;

    public GameObject _GO_台阶空气墙; //虎先锋死了,有空气墙阻挡
    public GameObject _GO_血池;

    public GameObject _传送区域_地窖;
    public GameObject _GO_地窖门;

    public bool _虎先锋死亡;//虎先锋死了吗
    public bool 获得石之厉;

    public bool _地窖入口已开启;
    void OnEnable()
    {
        _虎先锋死亡 = MyDataManager.Instance.F_判断Boss是否已经击败(20201);
        获得石之厉 = MyDataManager.Instance._Data_SL._获得石之厉;

        _地窖入口已开启 = MyDataManager.Instance._Data_SL._地窖入口已开启;
        if (_虎先锋死亡 && _地窖入口已开启)
        {
            _Co2D_地窖开关.enabled = false;
            _GO_提示缺少道具.SetActive(false);
            _GO_台阶空气墙.SetActive(false);
            _GO_血池.SetActive(false);
            _GO_地窖门.SetActive(true);
            _传送区域_地窖.SetActive(true);

        }
        else
        {
            // The switch works only when the boss is dead and the item is held. For example,
            // holding the item while the boss is alive leaves the switch off behind the air wall.
            _Co2D_地窖开关.enabled = _虎先锋死亡 && 获得石之厉;
            _GO_提示缺少道具.SetActive(!获得石之厉);
            _GO_台阶空气墙.SetActive(!_虎先锋死亡);
            _GO_血池.SetActive(true);
            _GO_地窖门.SetActive(false);
            _传送区域_地窖.SetActive(false);
            // Alpha is reset because an earlier DOFade may have left the pool sprite at 0.
            _GO_血池.GetComponent<SpriteRenderer>().SetAlpha(1);
        }

    }

    
    /// <summary>
    /// 来自虎先锋死亡
    /// </summary>
    public void F_虎先锋死亡()
    {
        _GO_台阶空气墙.SetActive(false);
        _GO_提示缺少道具.SetActive(!获得石之厉);
        // Uses 获得石之厉 as cached in OnEnable, so the item counts only if it was held when this
        // object was enabled.
        _Co2D_地窖开关.enabled = 获得石之厉;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _Co2D_地窖开关.enabled = false;
            _传送区域_地窖.SetActive(true);
            _GO_地窖门.SetActive(true);
            //血池实现消散
            _GO_血池.GetComponent<SpriteRenderer>().DOFade(0, 1).OnComplete(delegate ()
            {
                _GO_血池.SetActive(false);
            });
            MyDataManager.Instance._Data_SL._地窖入口已开启 = true;
            MyDataManager.Instance.F_保存数据();
        }
    }
}
