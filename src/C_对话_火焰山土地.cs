/*
 * Controls the dialog chain that ends in a boss portal. On enable, the saved state of the second
 * dialog decides the layout: if it is done, the portal is shown and both characters are hidden.
 * Otherwise the characters stay visible and the portal is hidden. A layer-3 entry runs the first
 * dialog. That dialog's callback removes 铁扇公主 with smoke and starts the second dialog, whose
 * callback fires the portal.
 */
using UnityEngine;
using BELTELIO;
using UnityEngine.Events;

public class C_对话_火焰山土地 : MonoBehaviour
{

    public Enum_对话 _Enum_对话类型_1;
    public Enum_对话 _Enum_对话类型_2;//领传送门
    public GameObject _GO_烟雾爆炸特效;
    public C_传送区域 _Boss战传送门;
    public GameObject _GO_铁扇公主;
    public GameObject _GO_土地;
    [HideInInspector]
    public bool _已触发对话;

    private void OnEnable()
    {
        //领取传送门对话结束
        _已触发对话 = MyDataManager.Instance.F_判断对话((int)_Enum_对话类型_2);
        // The portal is shown exactly when the characters are hidden.
        _Boss战传送门.gameObject.SetActive(_已触发对话);
        _GO_铁扇公主.SetActive(!_已触发对话);
        _GO_土地.SetActive(!_已触发对话);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (_已触发对话)
        {
            return;
        }
        if (collision.gameObject.layer == 3)
        {
            F_触发对话();
        }
    }
    public void F_触发对话()
    {
        if (_已触发对话)
        {
            return;
        }
        _已触发对话 = true;

        // The steps are nested in completion callbacks, so each one waits for the previous dialog
        // to close.
        UIManager.Instance.F_触发对话(_Enum_对话类型_1, () =>
        {
            //播放特效
            _GO_铁扇公主.SetActive(false);
            // The smoke spawns one unit above where 铁扇公主 stood.
            Instantiate(_GO_烟雾爆炸特效, _GO_铁扇公主.transform.position + new Vector3(0, 1), Quaternion.identity);

            // When this second dialog finishes, F_触发传送 is called on the portal.
            UIManager.Instance.F_触发对话(_Enum_对话类型_2, () =>
            {
                _Boss战传送门.F_触发传送();
            });
        });
    }
}
