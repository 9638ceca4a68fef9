/*
 * Interact button that routes clicks into the input manager's interact-key handler and shows
 * caller-set text.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class ItemUI_交互 : ItemUIBase<ItemUI_交互>
{
    public Button _Btn_交互;
    public Text _Text;

    void Start()
    {
        _Btn_交互.onClick.AddListener(F_交互);
    }

    void F_交互()
    {
        // A click acts like pressing the interact key.
        MyInputManager.Instance.F_Key_Down_交互();
    }


    public void F_SetText(string text)
    {
        _Text.text = text;
    }
}
