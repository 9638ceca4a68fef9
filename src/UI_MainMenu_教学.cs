/*
 * Tutorial help panel that a button toggles with a scale-and-fade pop. A pulsing question mark
 * hints at the button until the first click, and that click is remembered in PlayerPrefs. The
 * panel also listens to MyInputManager's any-keyboard and any-gamepad events to show the matching
 * help image, subscribing in Start and unsubscribing in OnDestroy.
 */
using BELTELIO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class UI_MainMenu_教学 : UIBase
{
    public Button _Btn_教学;
    public CanvasGroup _CG_教学内容;
    bool _IsLook;
    /// <summary>
    /// Static and shared by every instance; 1 means the button has never been clicked.
    /// </summary>
    public static int _没有点击过教学 = 1;
    public Image _Img_键盘;
    public Image _Img_手柄;
    public Transform _Tsf_问号;
    void OnEnable()
    {
        // Each enable resets the content to hidden and zero scale, so the next click always opens
        // it.
        _CG_教学内容.alpha = 0;
        _CG_教学内容.blocksRaycasts = false;
        _CG_教学内容.transform.localScale = Vector3.zero;
        _IsLook = false;
    }
    void Awake()
    {
        _没有点击过教学 = PlayerPrefs.GetInt("没有点击过教学", 1);
        if (_没有点击过教学 == 1)
        {
            // SetLoops(-1, Yoyo) pulses the mark to 1.5 and back indefinitely, until the first
            // click kills it and resets the scale.
            _Tsf_问号.DOScale(1.5f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);//伸缩过度
        }
    }
    void Start()
    {
        _Img_键盘.gameObject.SetActive(true);
        _Img_手柄.gameObject.SetActive(false);
        _Btn_教学.onClick.AddListener(() =>
        {
            if (_没有点击过教学 == 1)
            {
                _没有点击过教学 = 0;
                _Tsf_问号.DOKill();
                _Tsf_问号.localScale = Vector3.one;
                PlayerPrefs.SetInt("没有点击过教学", 0);
                PlayerPrefs.Save();
            }
            // _IsLook flips after each click, so clicks alternate between opening and closing over
            // 0.25 s.
            if (_IsLook)
            {
                _CG_教学内容.DOFade(0, 0.25f).SetUpdate(true);
                _CG_教学内容.transform.DOScale(0, 0.25f).SetUpdate(true);
            }
            else
            {
                _CG_教学内容.DOFade(1, 0.25f).SetUpdate(true);
                _CG_教学内容.transform.DOScale(1, 0.25f).SetUpdate(true);
            }
            _IsLook = !_IsLook;
        });
        MyInputManager.Instance._Key_Down_Any键盘 += F_键盘教学;
        MyInputManager.Instance._Key_Down_Any手柄 += F_手柄教学;
    }

    void OnDestroy()
    {
        MyInputManager.Instance._Key_Down_Any键盘 -= F_键盘教学;
        MyInputManager.Instance._Key_Down_Any手柄 -= F_手柄教学;
    }

    void F_键盘教学()
    {
        _Img_键盘.gameObject.SetActive(true);
        _Img_手柄.gameObject.SetActive(false);
        // Alpha is set to its start value before fading, so every switch replays the 0.2 s fade-in
        // of the shown image.
        _Img_键盘.SetAlpha(0);
        _Img_手柄.SetAlpha(1);
        _Img_键盘.DOFade(1, 0.2f).SetUpdate(true);
        _Img_手柄.DOFade(0, 0.2f).SetUpdate(true);
    }

    void F_手柄教学()
    {
        _Img_键盘.gameObject.SetActive(false);
        _Img_手柄.gameObject.SetActive(true);
        _Img_键盘.SetAlpha(1);
        _Img_手柄.SetAlpha(0);
        _Img_键盘.DOFade(0, 0.2f).SetUpdate(true);
        _Img_手柄.DOFade(1, 0.2f).SetUpdate(true);
    }
}
