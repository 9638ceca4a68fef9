/*
 * Switches two HUD animators between keyboard and gamepad layout states. They start on keyboard
 * and then follow MyInputManager's any-keyboard and any-gamepad key-down events.
 */
using BELTELIO;
using UnityEngine;

public class UI_Test_测试手柄PC布局切换 : MonoBehaviour {
    public Animator _Ani_精魄;
    public Animator _Ani_法术;
    private void Start() {
        _Ani_精魄.Play("键盘布局_精魄", 0, 0f);
        _Ani_法术.Play("键盘布局_法术", 0, 0f);
        MyInputManager.Instance._Key_Down_Any键盘 += F_键盘布局;
        MyInputManager.Instance._Key_Down_Any手柄 += F_手柄布局;

    }

    /// <summary>
    /// Unsubscribing keeps MyInputManager from calling into a destroyed object.
    /// </summary>
    private void OnDestroy() {
        MyInputManager.Instance._Key_Down_Any键盘 -= F_键盘布局;
        MyInputManager.Instance._Key_Down_Any手柄 -= F_手柄布局;
    }

    private void F_键盘布局() {
        _Ani_精魄.Play("键盘布局_精魄", 0, 0f);
        _Ani_法术.Play("键盘布局_法术", 0, 0f);
    }

    private void F_手柄布局() {
        _Ani_精魄.Play("手柄布局_精魄", 0, 0f);
        // On gamepad, the spell animator returns to its "默认" state.
        _Ani_法术.Play("默认", 0, 0f);
    }

}
