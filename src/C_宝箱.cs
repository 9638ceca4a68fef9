/*
 * A chest that shows an interaction prompt while a layer-3 collider is inside its trigger, and
 * binds F_开箱 to the interact key. Opening grants an item through GameManager and records the chest
 * ID in MyDataManager. F_显示 and F_空降显示 decide visibility from an optional boss gate and restore
 * the opened sprite from saved data. F_空降显示 also saves an airdrop position that F_显示 reapplies
 * later. The prompt is fetched in Awake and destroyed together with the chest.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Events;

public class C_宝箱 : MonoBehaviour, IEnemy
{
    [Header("101-经验\t102-攻击\t103-生命\t104-法力\t105气力")]
    [Header("哪个boss被击杀后出现,需要'C_Boss生成器'引用,在boss死亡后回判断刷新宝箱状态,小于0应该都没用")]
    public Enum_Enemy _BossName;
    public bool _需要同步位置;
    public int _物品ID = 101;
    public int _宝箱ID;
    public bool _多周目获取则随机给丹药;
    public Transform _Tsf_UI;
    private ItemUI_交互 _ItemUI_交互键;
    public string _交互文字 = "打开";
    public SpriteRenderer _SR;
    public Sprite _宝箱开;
    public Sprite _宝箱关;
    private bool _已经开启;
    public UnityEvent _Event_开箱触发;

    private void Awake()
    {
        _ItemUI_交互键 = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_交互();
        _ItemUI_交互键._可见性 = false;
        _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
        _ItemUI_交互键.F_SetText(_交互文字);
    }

    private void OnDestroy()
    {
        if (_ItemUI_交互键 != null)
            Destroy(_ItemUI_交互键.gameObject);
    }

    public void F_开箱()
    {
        // Unsubscribing first stops a further key press from opening the chest again, and setting
        // _已经开启 makes both trigger callbacks ignore colliders from now on.
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_开箱;
        _已经开启 = true;
        _ItemUI_交互键._可见性 = false;
        _SR.sprite = _已经开启 ? _宝箱开 : _宝箱关;

        if (_多周目获取则随机给丹药)
        {
            // If the old record is unset, the configured item is granted. Otherwise
            // Random.Range(101, 106) yields an int from 101 to 105, because the int overload
            // excludes the upper bound. The old record is then marked in both branches, and the
            // new one after them.
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断宝箱已开启_旧(_宝箱ID))
            {
                BELTELIO_MonoSingleton<GameManager>.Instance.F_开箱(_物品ID);
                BELTELIO_MonoSingleton<MyDataManager>.Instance.F_打开宝箱_旧(_宝箱ID);
            }
            else
            {
                int num = Random.Range(101, 106);
                BELTELIO_MonoSingleton<GameManager>.Instance.F_开箱(num);
                BELTELIO_MonoSingleton<MyDataManager>.Instance.F_打开宝箱_旧(_宝箱ID);
            }
            BELTELIO_MonoSingleton<MyDataManager>.Instance.F_打开宝箱_新(_宝箱ID);
        }
        else
        {
            // Without the repeat option, a chest already in the new record grants nothing, but the
            // sprite still switches to open and _Event_开箱触发 still fires.
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断宝箱已开启_新(_宝箱ID))
            {
                BELTELIO_MonoSingleton<GameManager>.Instance.F_开箱(_物品ID);
                BELTELIO_MonoSingleton<MyDataManager>.Instance.F_打开宝箱_新(_宝箱ID);
            }
        }
        _Event_开箱触发?.Invoke();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (_已经开启)
        {
            return;
        }
        // Only colliders on layer 3 show the prompt and arm the interact key.
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_交互键._可见性 = true;
            _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
            BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 += F_开箱;
        }
    }

    protected virtual void LateUpdate()
    {
        if (_ItemUI_交互键._可见性)
            _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (_已经开启)
        {
            return;
        }
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_交互键._可见性 = false;
            BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_开箱;
        }
    }

    /// <summary>
    /// Disabling drops the key handler, so a hidden chest cannot be opened through a subscription
    /// left over from the trigger.
    /// </summary>
    private void OnDisable()
    {
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_开箱;
    }

    public void F_隐藏()
    {
        gameObject.SetActive(false);
    }

    public void F_显示()
    {
        // The stored position is applied before the activation check, so it takes effect even if
        // the chest stays hidden.
        if (_需要同步位置 && BELTELIO_MonoSingleton<MyDataManager>.Instance.F_TryGet空降宝箱位置(_宝箱ID, out var position))
        { 
            transform.position = position;
        }
        // Enum_Enemy.NULL means no boss gate. Otherwise the chest appears only once MyDataManager
        // reports that boss beaten.
        if (_BossName == Enum_Enemy.NULL)
        {
            gameObject.SetActive(true);
        }
        else if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)_BossName))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        _已经开启 = BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断宝箱已开启_新(_宝箱ID);
        _SR.sprite = _已经开启 ? _宝箱开 : _宝箱关;
    }

    public void F_空降显示(Vector2 pos)
    {
        if (_需要同步位置)
        {
            transform.position = pos;
            BELTELIO_MonoSingleton<MyDataManager>.Instance.F_保存空降宝箱位置(_宝箱ID, pos);
        }
        if (_BossName == Enum_Enemy.NULL)
        {
            gameObject.SetActive(true);
        }
        else if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)_BossName))
        {
            gameObject.SetActive(true);
            // The airdrop animation plays only in the boss-beaten branch, not when there is no
            // boss gate.
            gameObject.GetComponent<Animator>().Play("空降");
        }
        else
        {
            gameObject.SetActive(false);
        }
        _已经开启 = BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断宝箱已开启_新(_宝箱ID);

        _SR.sprite = _已经开启 ? _宝箱开 : _宝箱关;
    }
    public void F_重置()
    {
    }
}
