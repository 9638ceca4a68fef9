/*
 * A rentable cloud with an on-screen interaction prompt. Start fetches the prompt and subscribes
 * to the map-switch-start event so the cloud destroys itself. It also caches clip lengths by name
 * and plays the landing animation, enabling the collider when that clip ends. While a layer-3
 * collider is inside, the prompt shows and the interaction key is wired to F_上云; on exit this is
 * undone. F_起飞后销毁 plays take-off and destroys the cloud after that clip's length.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class C_出租云 : MonoBehaviour
{
    public Transform _Tsf_UI;
    ItemUI_出租云 _ItemUI_出租云;
    public Collider2D _Co2d;
    public Animator _Ani;
    Dictionary<string, float> _Dict_AniName_time;
    private void Awake()
    {
        // The collider stays off until the landing clip finishes, so the prompt cannot show
        // mid-descent.
        _Co2d.enabled = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        //找到云的交互UI
        _ItemUI_出租云 = UIManager.Instance.F_Get_ItemUI_出租云();
        _ItemUI_出租云._可见性 = false;
        _ItemUI_出租云.F_SetPos(_Tsf_UI.position);

        //订阅！场景切换时销毁
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_销毁);

        //加载动画长度
        _Dict_AniName_time = new();
        // TryAdd keeps the first clip of each name. The lookups of "降落" and "起飞" below throw
        // KeyNotFoundException if the controller has no clip by that name.
        foreach (var item in _Ani.runtimeAnimatorController.animationClips)
        {
            _Dict_AniName_time.TryAdd(item.name, item.length);
        }


        //第一次出现
        id = this.GetHashCode();
        _Ani.Play("降落");
        BELTELIO_TimerManager.Instance.AddTimer(this.gameObject, id, _Dict_AniName_time["降落"], () =>
        {
            _Co2d.enabled = true;
        }, 0, BELTELIO_UpdateTimeMode.默认, 1);
        
    }
    int id;

    public void F_起飞后销毁()
    {
        _Co2d.enabled = false;//避免销毁后，阻碍玩家行动
        _Ani.SetTrigger("起飞");
        BELTELIO_TimerManager.Instance.AddTimer(this.gameObject, id, _Dict_AniName_time["起飞"], () =>
        {
            Destroy(this.gameObject);
        }, 0, BELTELIO_UpdateTimeMode.默认, 1);
    }
    private void F_上云()
    {
        if (GameManager._CanPlay == false)
        {
            // Ignored while GameManager._CanPlay is false.
            return;
        }
        _ItemUI_出租云.F_上云();  
    }

    //订阅 场景切换开始 事件存在的
    public void F_销毁(BELTELIO_EventArgs args)
    {
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        // Removing a handler that was never added does nothing, so this is safe to run even if the
        // player never entered.
        MyInputManager.Instance._Key_Down_交互 -= F_上云;
        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图_开始._EventID, F_销毁);
        if (_ItemUI_出租云 != null)
        {
            // The prompt is destroyed 0.1 s after the cloud.
            Destroy(_ItemUI_出租云.gameObject,0.1f);
        }


    }

    protected virtual void LateUpdate()
    {
        // The prompt follows the anchor each frame only while it is visible and play is running.
        if (GameManager._CanPlay && _ItemUI_出租云._可见性)
        {
            _ItemUI_出租云.F_SetPos(_Tsf_UI.position);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_出租云.F_SetPos(_Tsf_UI.position);
            _ItemUI_出租云._可见性 = true;
            // This is paired with the removal in OnTriggerExit2D and OnDestroy.
            MyInputManager.Instance._Key_Down_交互 += F_上云;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_出租云._可见性 = false;
            MyInputManager.Instance._Key_Down_交互 -= F_上云;
        }
    }

}
