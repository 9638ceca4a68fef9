/*
 * Builds two Input System action maps in code rather than from an asset: a gameplay map with
 * keyboard and gamepad bindings for each action, and a one-action map for the gamepad right
 * trigger. Each nested class owns its map, fills it in its constructor through the shared helper
 * F_添加, and exposes the actions as readonly fields, with Get returning the map. Enable and Disable
 * switch both maps together, and MyInputManager calls Enable only after it has hooked its
 * callbacks.
 */
using UnityEngine.InputSystem;

/// <summary>
/// 输入动作/ 代替Unity按.inputactions生成的类: HMLPaly是游戏按键, QUASARELPaly是法术轮盘(右扳机)/
/// 键盘和手柄的按键列在README的Keys一节/
/// </summary>
public class HMLInput
{
    public readonly HMLPalyActions HMLPaly = new HMLPalyActions();
    public readonly QUASARELPalyActions QUASARELPaly = new QUASARELPalyActions();

    /// <summary>
    /// Both maps are switched together; the bindings cannot change after this, because Input System
    /// refuses to add actions or bindings to an enabled map.
    /// </summary>
    public void Enable()
    {
        HMLPaly.Get().Enable();
        QUASARELPaly.Get().Enable();
    }

    public void Disable()
    {
        HMLPaly.Get().Disable();
        QUASARELPaly.Get().Disable();
    }

    /// <summary>
    /// Adds a named action to map and gives it one plain binding per path. With no paths the action
    /// exists but has no binding, so composite bindings can still be added afterwards, as 移动 does.
    /// It is called only from the constructors below, before any map is enabled.
    /// </summary>
    static InputAction F_添加(InputActionMap map, string name, params string[] paths)
    {
        InputAction action = map.AddAction(name);
        foreach (string path in paths) action.AddBinding(path);
        return action;
    }

    public class HMLPalyActions
    {
        readonly InputActionMap _Map = new InputActionMap("HMLPaly");
        public readonly InputAction 移动, 交互, ESC, 翻滚, 修行, 饮酒, 定身术, 隐身, 猴子猴孙, 化形, 精魄,
            跳跃, 轻攻击, 棍花, 重攻击, AK, 出租云, Any键盘, Any手柄, AnyKeyDown, 面板;

        public HMLPalyActions()
        {
            // The left stick, the WASD composite and the arrow-key composite all feed the one
            // Vector2 value that MyInputManager reads for movement.
            移动 = F_添加(_Map, "移动", "<Gamepad>/leftStick");
            移动.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s").With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
            移动.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/upArrow").With("Down", "<Keyboard>/downArrow").With("Left", "<Keyboard>/leftArrow").With("Right", "<Keyboard>/rightArrow");
            跳跃 = F_添加(_Map, "跳跃", "<Keyboard>/space", "<Gamepad>/buttonSouth");
            轻攻击 = F_添加(_Map, "轻攻击", "<Keyboard>/j", "<Gamepad>/buttonWest");
            重攻击 = F_添加(_Map, "重攻击", "<Keyboard>/k", "<Gamepad>/buttonNorth");
            棍花 = F_添加(_Map, "棍花", "<Keyboard>/u", "<Gamepad>/leftTrigger");
            翻滚 = F_添加(_Map, "翻滚", "<Keyboard>/l", "<Keyboard>/leftShift", "<Gamepad>/buttonEast");
            交互 = F_添加(_Map, "交互", "<Keyboard>/e", "<Gamepad>/rightShoulder");
            饮酒 = F_添加(_Map, "饮酒", "<Keyboard>/r", "<Gamepad>/leftShoulder");
            精魄 = F_添加(_Map, "精魄", "<Keyboard>/q", "<Gamepad>/rightStickPress");
            定身术 = F_添加(_Map, "定身术", "<Keyboard>/digit1", "<Gamepad>/dpad/left");
            隐身 = F_添加(_Map, "隐身", "<Keyboard>/digit2", "<Gamepad>/dpad/up");
            猴子猴孙 = F_添加(_Map, "猴子猴孙", "<Keyboard>/digit3", "<Gamepad>/dpad/down");
            化形 = F_添加(_Map, "化形", "<Keyboard>/digit4", "<Gamepad>/dpad/right");
            AK = F_添加(_Map, "AK", "<Keyboard>/f", "<Gamepad>/leftStickPress");
            // Keyboard only; there is no gamepad binding for this action or for 面板.
            出租云 = F_添加(_Map, "出租云", "<Keyboard>/c");
            修行 = F_添加(_Map, "修行", "<Keyboard>/tab", "<Gamepad>/select");
            ESC = F_添加(_Map, "ESC", "<Keyboard>/escape", "<Gamepad>/start");
            面板 = F_添加(_Map, "面板", "<Keyboard>/f1");
            Any键盘 = F_添加(_Map, "Any键盘", "<Keyboard>/anyKey");
            // The wildcard matches every control on a gamepad, sticks and triggers included, so
            // any gamepad input actuates this action.
            Any手柄 = F_添加(_Map, "Any手柄", "<Gamepad>/*");
            // Combines any keyboard key, any gamepad control and the left mouse button into one
            // action.
            AnyKeyDown = F_添加(_Map, "AnyKeyDown", "<Keyboard>/anyKey", "<Gamepad>/*", "<Mouse>/leftButton");
        }

        public InputActionMap Get() => _Map;
    }

    public class QUASARELPalyActions
    {
        readonly InputActionMap _Map = new InputActionMap("QUASARELPaly");
        public readonly InputAction 右扳机;

        public QUASARELPalyActions()
        {
            // Gamepad only; there is no keyboard binding.
            右扳机 = F_添加(_Map, "右扳机", "<Gamepad>/rightTrigger");
        }

        public InputActionMap Get() => _Map;
    }
}
