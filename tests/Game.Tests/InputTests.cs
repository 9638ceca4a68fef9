/*
 * Checks MyInputManager on raw device input. A held key raises its down event once and its up
 * event once, and a tap inside one frame still counts. The help panel swaps its keyboard and
 * gamepad pictures for the device used last. Horizontal and Vertical read the keys until the
 * on-screen joystick is dragged. Each step advances the player loop by one 1/60 frame or runs
 * longer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class InputTests : EngineTest
    {
        static void Frame() => PlayerLoop.Frame(1f / 60f);

        [Fact]
        public void A_held_key_raises_down_once_and_up_on_release_and_the_help_shows_the_last_device()
        {
            var go = new GameObject("教学");
            // The object stays inactive while the component's fields are filled, because Unity
            // runs Awake only when the object becomes active, which happens after Init.
            go.SetActive(false);
            var 教学 = go.AddComponent<UI_MainMenu_教学>();
            教学._Btn_教学 = new GameObject("btn").AddComponent<Button>();
            教学._CG_教学内容 = new GameObject("cg").AddComponent<CanvasGroup>();
            教学._Img_键盘 = new GameObject("键盘").AddComponent<Image>();
            教学._Img_手柄 = new GameObject("手柄").AddComponent<Image>();
            教学._Tsf_问号 = new GameObject("问号").transform;
            var im = MyInputManager.Instance;
            im.Init();
            go.SetActive(true);
            int down = 0, up = 0;
            im._Key_Down_跳跃 += () => down++;
            im._Key_Up_跳跃 += () => up++;
            Frame();

            var south = (ButtonControl)InputSystem.FindControl("<Gamepad>/buttonSouth");
            south.Set(true);
            Frame();
            Assert.True(im._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame());
            Assert.True(教学._Img_手柄.gameObject.activeSelf && !教学._Img_键盘.gameObject.activeSelf);
            // AnyKeyDown is true only on the frame of the press. Holding for 0.5 keeps down at 1
            // and up at 0.
            Run(0.5f);
            Assert.False(im._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame());
            Assert.Equal((1, 0), (down, up));
            south.Set(false);
            Frame();
            Assert.Equal((1, 1), (down, up));

            // A tap between two frames still counts as one press and one release.
            Keyboard.current.Press(Key.Space);
            Keyboard.current.Release(Key.Space);
            Run(0.2f);
            Assert.Equal((2, 2), (down, up));
            Assert.True(教学._Img_键盘.gameObject.activeSelf && !教学._Img_手柄.gameObject.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void Horizontal_follows_the_keys_unless_the_on_screen_joystick_is_dragged()
        {
            var im = MyInputManager.Instance;
            im.Init();
            Keyboard.current.Press(Key.D);
            Keyboard.current.Press(Key.W);
            Frame();
            // D and W together give (1, 1) normalized, about 0.707 on each axis.
            Assert.Equal(new Vector2(1, 1).normalized, new Vector2(MyInputManager.Horizontal, MyInputManager.Vertical));

            im._摇杆 = new GameObject("摇杆").AddComponent<Joystick>();
            // A drag 50 units left of the press point is expected to read -0.5 while the keys
            // still hold D.
            im._摇杆.OnPointerDown(new PointerEventData(null) { position = Vector2.zero });
            im._摇杆.OnDrag(new PointerEventData(null) { position = new Vector2(-50, 0) });
            Assert.Equal((-0.5f, 0f), (MyInputManager.Horizontal, MyInputManager.Vertical));
            // After the pointer is up, W is released and a frame runs, the still-held D gives
            // Horizontal 1 again.
            im._摇杆.OnPointerUp(null);
            Keyboard.current.Release(Key.W);
            Frame();
            Assert.Equal(1f, MyInputManager.Horizontal);
        }
    }
}
