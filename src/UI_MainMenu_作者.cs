/*
 * Credits panel that swaps a row of name buttons for a row of link buttons by squashing one row's
 * X scale to 0 and then growing the other to 1. Clicking a name shows the link row with only that
 * name's link active. A left click where no UI is under the pointer swaps back. _IsTween blocks a
 * new swap while one is animating, _IsCanSee records which row is showing, and blocksRaycasts
 * keeps the hidden row from taking clicks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class UI_MainMenu_作者 : UIBase
{
    public Button _Btn_zaltatix;
    public Button _Btn_torvenex;
    public Button _Btn_Link_zaltatix;
    public Button _Btn_Link_torvenex;
    public CanvasGroup _CG_文字Btn;
    public CanvasGroup _CG_跳转Btn;
    public Transform _Tsf_文字Btn;
    public Transform _Tsf_跳转Btn;
    bool _IsTween;//是否正在插值
    bool _IsCanSee;//是否可以看见Buttons
    float _Speed = 0.2f;
    void Start()
    {
        _CG_文字Btn.transform.localScale = new Vector3(1, 1, 1);
        _CG_文字Btn.alpha = 1;
        _CG_文字Btn.blocksRaycasts = true;
        // The link row starts collapsed to zero width with raycasts off; alpha stays 1, so
        // visibility depends only on scale.
        _CG_跳转Btn.transform.localScale = new Vector3(0, 1, 1);
        _CG_跳转Btn.alpha = 1;
        _CG_跳转Btn.blocksRaycasts = false;
        _Btn_zaltatix.onClick.AddListener(() =>
        {
            F_显示_Link();
            Debug.LogError("zaltatix");
            _Btn_Link_zaltatix.gameObject.SetActive(true);
            _Btn_Link_torvenex.gameObject.SetActive(false);
        });
        _Btn_torvenex.onClick.AddListener(() =>
        {
            F_显示_Link();
            Debug.LogError("torvenex");
            _Btn_Link_zaltatix.gameObject.SetActive(false);
            _Btn_Link_torvenex.gameObject.SetActive(true);
        });
        _Btn_Link_zaltatix.onClick.AddListener(() =>
        {
            Application.OpenURL("https://creator-one.example/profile");
            Debug.LogError("_Btn_Link_zaltatix");
        });
        _Btn_Link_torvenex.onClick.AddListener(() =>
        {
            Application.OpenURL("https://creator-two.example/profile");
            Debug.LogError("_Btn_Link_torvenex");
        });
    }
    void Update()
    {
        // Presses over UI are ignored here, so clicking a link button doesn't immediately hide the
        // link row.
        if (Mouse.current.leftButton.wasPressedThisFrame)
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                F_隐藏_Link();
            }
    }
    void F_显示_Link()
    {
        if (_IsTween) return;
        if (_IsCanSee) return;
        _IsTween = true;
        // Raycasts are switched off before shrinking, so the outgoing row can't be clicked
        // mid-swap; the incoming row takes clicks only after both tweens finish.
        _CG_文字Btn.blocksRaycasts = false;
        _Tsf_文字Btn.DOScaleX(0, _Speed).SetUpdate(true).OnComplete(() =>
        {
            _Tsf_跳转Btn.DOScaleX(1, _Speed).SetUpdate(true).OnComplete(() =>
            {
                _CG_跳转Btn.blocksRaycasts = true;
                _IsCanSee = true;
                _IsTween = false;
            });
        });
    }
    void F_隐藏_Link()
    {
        if (_IsTween) return;
        if (!_IsCanSee) return;
        _IsTween = true;
        // Mirrors F_显示_Link in reverse order, and it does nothing unless the link row is fully
        // shown and idle.
        _CG_跳转Btn.blocksRaycasts = false;
        _Tsf_跳转Btn.DOScaleX(0, _Speed).SetUpdate(true).OnComplete(() =>
        {
            _Tsf_文字Btn.DOScaleX(1, _Speed).SetUpdate(true).OnComplete(() =>
            {
                _CG_文字Btn.blocksRaycasts = true;
                _IsCanSee = false;
                _IsTween = false;
            });
        });
    }
    void OnDestroy()
    {
        _CG_文字Btn.DOKill();
        _CG_跳转Btn.DOKill();
    }
}
