/*
 * Shows a short status tip that follows the player on screen, and flickers a low-health overlay.
 * F_显示玩家状态提示 stores the tracked transform and text, then plays a grow, hold and shrink sequence.
 * Each LateUpdate places the tip at the screen point of that transform. While _mIs过低 is set,
 * LateUpdate also drives _CG.alpha. The setter of _Is过低 starts or stops that flicker.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Main_状态提示 : MonoBehaviour
{
    private Camera _MainCamera;
    public CanvasGroup _CG;
    public RectTransform _Rect_Tips;
    public Text _Text_Tips;
    Transform _Tsf_PlayerUI;

    public bool _Is过低
    {
        set
        {
            // The first assignment always takes effect, even when it equals the current value, so
            // an initial false still fades the overlay out. After that, only real changes take
            // effect.
            if (_第一次 || _mIs过低 != value)
            {
                _第一次 = false;
                _mIs过低 = value;
                if (_mIs过低)
                {
                    // A negative timer makes the next LateUpdate pick a new target straight away.
                    timer = -1;
                }
                else
                {
                    // LateUpdate stops driving the alpha once _mIs过低 is false, so this fade runs
                    // without interference.
                    _CG.DOFade(0, 0.7f);
                }
            }
        }
    }
    public bool _mIs过低 = false;

    float timer=0;
    float time_1=0.5f;
    float val_1=0;
    void Awake()
    {
        _MainCamera = Camera.main;
    }
    void Start()
    {
        _Rect_Tips.localScale = Vector3.zero;
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player状态提示._EventID, F_显示玩家状态提示);
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player状态提示_生命过低._EventID,F_显示玩家状态提示_生命过低);
    }

    private void LateUpdate()
    {
        if (_Tsf_PlayerUI)
        {
            _Rect_Tips.position = _MainCamera.WorldToScreenPoint(_Tsf_PlayerUI.position);
        }

        if (_mIs过低)
        {
            timer-=Time.deltaTime;
            // Every 0.5 s a new target is picked. If alpha is below 0.5 it picks from 0.7 to 1,
            // otherwise from 0 to 0.3, which makes the overlay alternate between bright and dim.
            if (timer <= 0)
            {
                timer = time_1;
                val_1 = (_CG.alpha < 0.5f)
                    ? UnityEngine.Random.Range(0.7f, 1f)
                    : UnityEngine.Random.Range(0f, 0.3f);
            }

            // Each frame eases the alpha toward the target by a factor of 5 × deltaTime.
            _CG.alpha = Mathf.Lerp(_CG.alpha, val_1, 5 * Time.deltaTime);
        }
    }

    Sequence sequence = null;
    public void F_显示玩家状态提示(BELTELIO_EventArgs args)
    {
        EventArgs_Player状态提示 e = (EventArgs_Player状态提示) args;
        string tips = e._Tips;
        _Tsf_PlayerUI = e._Tsf_PlayerUI;
        // Killing the old sequence and tweens makes a new tip restart from a scale of 0.3. The
        // sequence grows the tip for 0.2 s, holds for 0.75 s, then shrinks it for 0.2 s.
        sequence?.Kill();
        _Rect_Tips.DOKill();
       _Rect_Tips.localScale = Vector3.one*0.3f;
        _Text_Tips.text = tips;
         sequence = DOTween.Sequence();

        sequence.Append(_Rect_Tips.DOScale(1, 0.2f));
        sequence.AppendInterval(0.75f);
        sequence.Append(_Rect_Tips.DOScale(0, 0.2f));
    }

    private bool _第一次 = true;
    public void F_显示玩家状态提示_生命过低(BELTELIO_EventArgs args)
    {
        EventArgs_Player状态提示_生命过低 e = (EventArgs_Player状态提示_生命过低) args;
        _Is过低 = e._Is过低;
    }


}
