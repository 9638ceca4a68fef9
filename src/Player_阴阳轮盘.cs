using DG.Tweening;
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Yin-yang wheel that follows the player. On each value-change event it tweens alpha on all child
/// sprite materials to show or hide, sets a target rotation for the whole wheel from the polarity,
/// and maps the value ratio to a fish angle. Update eases rotation and angle toward their targets,
/// follows the grandparent with an offset and mirrors to match its facing.
/// </summary>
public class Player_阴阳轮盘 : MonoBehaviour
{
    /// <summary>
    /// These are per-renderer material instances collected in Awake, so alpha changes affect only
    /// this wheel.
    /// </summary>
    private List<Material> _List_Mats;
    private readonly int _透明度ID = Shader.PropertyToID("_a");

    public Transform _Tsf_整体;
    public Transform _Tsf_白色;
    public SpriteRenderer _SR_白色;
    public Transform _Tsf_黑色;
    public SpriteRenderer _SR_黑色;

    public float _mCurr透明度;
    private float _Curr透明度
    {
        get { return _mCurr透明度; }
        set
        {
            // The clamp keeps tweens within 0 to 1, and each assignment pushes the value to every
            // material, so tweening this property drives the shader.
            _mCurr透明度 = Mathf.Clamp01(value);//限制数值范围在0-1之间
            F_设置透明度(_Curr透明度);
        }
    }
    private bool _是阳;    //当前是否为阳
    private bool _可见;
    private Transform _Tsf_跟随目标;    //玩家位置，用于动态跟随
    private Vector3 _Offset;                 //玩家偏移

    private Tween _透明补间动画;

    private float _阴阳鱼角度;
    private float _m阴阳鱼角度;

    private float _Curr_RotZ;
    private float _Target_RotZ;

    public Transform _Tsf_Rot_阳;
    public Transform _Tsf_Rot_阴;

    private void Awake()
    {
        _List_Mats = new List<Material>();
        var render = GetComponentsInChildren<SpriteRenderer>();
        foreach (var item in render)
        {
            _List_Mats.Add(item.material);
        }


    }
    void F_设置透明度(float a)
    {
        foreach (var item in _List_Mats)
        {
            item.SetFloat(_透明度ID, a);
        }
    }
    void Start()
    {
        _Curr透明度 = 0;
        _可见 = false;
        _是阳 = true;
        // The wheel tracks the grandparent plus the parent's local offset, then zeroes its own
        // local position.
        _Tsf_跟随目标 = transform.parent.parent;
        _Offset = transform.parent.localPosition;

        _SR_白色.SetAlpha(0);
        _SR_黑色.SetAlpha(0);

        _Tsf_整体.localRotation = Quaternion.identity;
        _Tsf_白色.localRotation = Quaternion.identity;
        _Tsf_黑色.localRotation = Quaternion.identity;

        this.transform.localPosition = Vector3.zero;
        _Tsf_整体.localPosition = Vector3.zero;
        _Tsf_白色.localPosition = Vector3.zero;
        _Tsf_黑色.localPosition = Vector3.zero;




        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player_阴阳值_Change._EventID, F_EventArgs_Player_阴阳值_Change);

    }

    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_Player_阴阳值_Change._EventID, F_EventArgs_Player_阴阳值_Change);
    }

    private void F_EventArgs_Player_阴阳值_Change(BELTELIO_EventArgs args)
    {
        EventArgs_Player_阴阳值_Change arg = args as EventArgs_Player_阴阳值_Change;

        if (arg._当前Val < 1)  //阴阳气不足时
        {
            if (_可见)
            {
                _可见 = false;
                // Wraps the angle into the range -359 to 360; 540 becomes 180 and 360 stays 360.
                // The hide target is then a half or full turn.
                _Curr_RotZ = (_Curr_RotZ - 1) % 360 + 1;
                _Target_RotZ = _是阳 ? 360 + 180 : 360;

                // Kills any running fade so two tweens never drive alpha at once.
                _透明补间动画?.Kill();
                _透明补间动画 = DOTween.To(() => _Curr透明度, x => _Curr透明度 = x, 0, 0.5f);
            }
        }
        else //足够时 
        {
            if (!_可见)
            {
                _可见 = true;
                F_自动阴阳鱼透明度();

                //方向变更
                _Curr_RotZ = arg._是阳 ? 180 : 360;
                // Yang spins from 180 to 360 and yin from 360 to 540, a half turn each way.
                _Target_RotZ = arg._是阳 ? 360 : 360 + 180;

                _透明补间动画?.Kill();
                _透明补间动画 = DOTween.To(() => _Curr透明度, x => _Curr透明度 = x, 1, 1.5f);

            }
        }


        if (_可见)
        {
            if (_是阳 != arg._是阳)
            {
                _是阳 = arg._是阳;
                //方向变更
                _Curr_RotZ = (_Curr_RotZ - 1) % 360 + 1;
                // Wraps the angle first, then aims at the new polarity's end angle so the wheel
                // turns from its current place.
                _Target_RotZ = arg._是阳 ? 360 : 360 + 180;
                if (_是阳)
                {
                    F_自动阴阳鱼透明度();
                }
                else
                {
                    F_自动阴阳鱼透明度();
                }
            }
            // The angle runs from -180 at zero to 0 at full; a value of 5 out of 10 gives -90.
            _阴阳鱼角度 = Mathf.Lerp(-180, 0, arg._当前Val / arg._最大Val);


        }


    }

    void F_自动阴阳鱼透明度()  //较小值渐出，较大值渐入
    {
        if (_是阳)
        {
            _SR_白色.DOFade(1, 1);
            _SR_黑色.DOFade(0, 1);
        }
        else
        {
            _SR_黑色.DOFade(1, 1);
            _SR_白色.DOFade(0, 1);
        }
    }

    void Update()
    {
        // Mirrors on x to match the sign of the target's scale.
        this.transform.localScale = new Vector3(_Tsf_跟随目标.localScale.x > 0 ? 1 : -1, 1, 1);
        this.transform.position = _Tsf_跟随目标.position + _Offset;

        _Curr_RotZ = Mathf.Lerp(_Curr_RotZ, _Target_RotZ, Time.deltaTime * 5);
        // Angles above 180 are shown as negatives, so 270 becomes -90.
        _Tsf_整体.localEulerAngles = new Vector3(0, 0, _Curr_RotZ > 180 ? _Curr_RotZ - 360 : _Curr_RotZ);
        _m阴阳鱼角度 = Mathf.Lerp(_m阴阳鱼角度, _阴阳鱼角度, Time.deltaTime * 5);
        _Tsf_白色.localEulerAngles = new Vector3(0, 0, _m阴阳鱼角度);
        _Tsf_黑色.localEulerAngles = new Vector3(0, 0, _m阴阳鱼角度);
    }
}
