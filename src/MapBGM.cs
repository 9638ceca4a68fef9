/*
 * Switches background music when this object is enabled or disabled, calling the AudioManager play
 * method that matches each configured enum value. Enabling plays _Enum_BGM_开始. Disabling plays
 * _Enum_BGM_退出 rather than stopping the music, so leaving a map starts a chosen track. NULL, or
 * any value without a case, plays nothing and leaves the current music as it is.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 通过 OnEnable OnDisable  对应的播放和暂停来控制
/// </summary>
public class MapBGM : MonoBehaviour {
    public Enum_BGM _Enum_BGM_开始;
    /// <summary>
    /// Defaults to 黑神话_悟空, so disabling this object switches to that track unless another is set.
    /// </summary>
    public Enum_BGM _Enum_BGM_退出 = Enum_BGM.黑神话_悟空;

    private void OnEnable() {
        switch (_Enum_BGM_开始) {
            case Enum_BGM.NULL:
                break;
            case Enum_BGM.大圣残躯:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_大圣残躯(); break;
            case Enum_BGM.黑神话_悟空:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_黑神话_悟空(); break;
            case Enum_BGM.云宫迅音:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_云宫迅音(); break;
            case Enum_BGM.主题曲:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_主题曲(); break;
            case Enum_BGM.陕北说书:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_陕北说书(); break;
            case Enum_BGM.好运来:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_好运来(); break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unity also calls this when the object is destroyed, so the exit track starts on scene unload
    /// as well as on deactivation.
    /// </summary>
    private void OnDisable() {
        switch (_Enum_BGM_退出) {
            case Enum_BGM.NULL:
                break;
            case Enum_BGM.大圣残躯:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_大圣残躯(); break;
            case Enum_BGM.黑神话_悟空:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_黑神话_悟空(); break;
            case Enum_BGM.云宫迅音:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_云宫迅音(); break;
            case Enum_BGM.主题曲:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_主题曲(); break;
            case Enum_BGM.陕北说书:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_陕北说书(); break;
            case Enum_BGM.好运来:
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_好运来(); break;
            default:
                break;
        }
    }
}
