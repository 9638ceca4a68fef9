/*
 * A collectible spirit. F_显示 activates it at a position and fades the model and its shadow in over
 * 0.85 s. A layer-3 collider in the trigger shows a "吸取" prompt and binds the interact key.
 * Pressing the key fades both sprites out over 0.5 s and unlocks the skill for _解锁精魄ID through
 * GameManager. Once taken, trigger callbacks are ignored, but the object stays active.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class C_精魄 : MonoBehaviour
{
    [Header("'_解锁精魄ID' 同 '_宝箱ID' 主要用于同步位置(玩家未拾取需要保留)")]
    [HideInInspector]
    public int _解锁精魄ID;
    public Transform _Tsf_UI;
    private ItemUI_交互 _ItemUI_交互键;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    private bool _已经开启;

    private void Awake()
    {
        _ItemUI_交互键 = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_交互();
        _ItemUI_交互键._可见性 = false;
        _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
        _ItemUI_交互键.F_SetText("吸取");
    }

    private void OnDestroy()
    {
        if (_ItemUI_交互键 != null)
            Destroy(_ItemUI_交互键.gameObject);
    }

    public void F_开箱()
    {
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_开箱;
        _已经开启 = true;
        _ItemUI_交互键._可见性 = false;
        // Killing any running tween first stops an earlier fade-in from fighting the fade-out over
        // alpha.
        _SR_Model.DOKill();
        _SR_影子.DOKill();
        _SR_Model.DOFade(0, 0.5f);
        _SR_影子.DOFade(0, 0.5f);
        BELTELIO_MonoSingleton<GameManager>.Instance.F_解锁技能_精魄(_解锁精魄ID);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (_已经开启)
        {
            return;
        }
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

    private void OnDisable()
    {
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_开箱;
    }

    public void F_隐藏()
    {
        gameObject.SetActive(false);
    }

    public void F_显示(Vector2 pos)
    {
        // _已经开启 is not cleared here, so an instance that was already taken keeps ignoring its
        // trigger after being shown again.
        gameObject.SetActive(true);
        transform.position = pos;
        _SR_Model.DOKill();
        _SR_影子.DOKill();
        // Alpha is forced to 0 before the fade, so the appear effect starts from invisible even if
        // an earlier fade was cut off.
        _SR_Model.SetAlpha(0);
        _SR_影子.SetAlpha(0);
        _SR_Model.DOFade(1, 0.85f);
        _SR_影子.DOFade(0.8f, 0.85f);
    }
}
