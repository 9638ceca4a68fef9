/*
 * A meditation point that shows a "打坐" prompt while a layer-3 collider is inside its trigger, and
 * binds F_打坐 to the interact key until the collider leaves or the object is disabled. Pressing the
 * key hides the prompt and passes the point's ID and position to GameManager.F_打坐.
 */
using BELTELIO;
using UnityEngine;

public class C_打坐点 : MonoBehaviour
{
    public int _打坐点ID = -1;
    public Transform _Tsf_UI;
    private ItemUI_交互 _ItemUI_打坐点;

    // Start is called before the first frame update
    private void Start()
    {
        _ItemUI_打坐点 = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_交互();
        _ItemUI_打坐点._可见性 = false;
        _ItemUI_打坐点.F_SetText("打坐");
        _ItemUI_打坐点.F_SetPos(_Tsf_UI.position);
    }

    private void OnDestroy()
    {
        if (_ItemUI_打坐点 != null)
            Destroy(_ItemUI_打坐点.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_打坐点.F_SetPos(_Tsf_UI.position);
            _ItemUI_打坐点._可见性 = true;
            BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 += F_打坐;
        }
    }

    /// <summary>
    /// The handler stays subscribed after use, so each further press while still inside calls
    /// GameManager.F_打坐 again.
    /// </summary>
    private void F_打坐()
    {
        _ItemUI_打坐点._可见性 = false;
        BELTELIO_MonoSingleton<GameManager>.Instance.F_打坐(_打坐点ID, transform.position);
    }

    protected virtual void LateUpdate()
    {
        if (_ItemUI_打坐点._可见性)
            _ItemUI_打坐点.F_SetPos(_Tsf_UI.position);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_打坐点._可见性 = false;
            BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_打坐;
        }
    }

    private void OnDisable()
    {
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_交互 -= F_打坐;
    }
}
