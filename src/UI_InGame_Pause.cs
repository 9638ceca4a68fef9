/*
 * Runs the pause menu. It shows play time and the 周目 count, and has buttons to resume, open or
 * close the settings panel, and return to the main page. The settings panel holds the music and
 * effects sliders and a fixed-joystick toggle. F_刷新UI loads their values from PlayerPrefs and
 * collapses the panel. Slider changes reach the AudioManager sources at once, but they are only
 * persisted when F_保存调息休整相关数据 runs. Both methods must use the same PlayerPrefs keys.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Pause:UIBase
{
    public Button _Btn_继续游戏;
    public Button _Btn_调戏休整;
    public Button _Btn_改日再战;

    public Text _Text_游戏时长;
    public Text _Text_游戏周目;
    public InGame_Pause_物品栏 _InGame_Pause_物品栏;
    [Header("音量")] 
    private bool _展开调息休整;
    [SerializeField] CanvasGroup _CG_调息休整;
    [SerializeField] Slider _Slider_音乐;
    [SerializeField] Slider _Slider_音效;

    [SerializeField] Toggle _Toggle_固定摇杆;
    /// <summary>
    /// 时间(秒)
    /// 实时更新
    /// </summary>
    /// <param name="time"></param>
    public void F_显示当前存档时间(float time)
    {
        // Example: 125.5 s gives 分钟 = 2 and 秒 = 5.5, which prints as "2分05.50秒".
        int 分钟 = (int)(time / 60);
        float 秒 = time - (分钟 * 60);
        _Text_游戏时长.text = $"当前存档游玩时间\n{分钟}分{秒.ToString("00.00")}秒";
        // A 周目 count of 1 or less leaves the label empty.
        if (MyDataManager.Instance._Data_SL._周目 <= 1)
        {
            _Text_游戏周目.text = "";
        }
        else
        {
            _Text_游戏周目.text = $"{MyDataManager.Instance._Data_SL._周目}周目";
        }
    }

    #region 调息和休整
    
    public void F_刷新UI()
    {
        _CG_调息休整.alpha = 0;
        _CG_调息休整.interactable = false;
        _CG_调息休整.transform.localScale = Vector3.zero;
        _展开调息休整 = false;
        // When nothing is stored, the defaults are full volume and the toggle off. Once Start has
        // registered the slider listeners, assigning a changed value here invokes them, so the
        // saved volumes reach the audio sources.
        _Slider_音乐.value = PlayerPrefs.GetFloat("_Slider_音乐", 1);
        _Slider_音效.value = PlayerPrefs.GetFloat("_Slider_音效", 1);
        _Toggle_固定摇杆.isOn = PlayerPrefs.GetInt("_Toggle_固定摇杆", 0) == 1;
    }
    /// <summary>
    /// 和按钮绑定的函数 -> 保存 暂停界面调息休整相关数据
    /// </summary>
    public void F_保存调息休整相关数据()
    {
        //当前保存本地化数据
        UIManager.Instance.F_设置摇杆类型(_Toggle_固定摇杆.isOn);
        PlayerPrefs.SetFloat("_Slider_音乐", _Slider_音乐.value);
        PlayerPrefs.SetFloat("_Slider_音效", _Slider_音效.value);
        
        PlayerPrefs.SetInt("_Toggle_固定摇杆", _Toggle_固定摇杆.isOn?1:0);
        
        // Flushes the PlayerPrefs values written above to storage.
        PlayerPrefs.Save();
    }
    #endregion
    void Start()
    {
        _Btn_继续游戏.onClick.AddListener(() =>
        {
            UIManager.Instance.F_InGame_继续游戏();
            AudioManager.Instance.F_Play_UISFX_点击();
        });
        _Btn_调戏休整.onClick.AddListener(() =>
        {
            AudioManager.Instance.F_Play_UISFX_点击();
            // The panel only becomes interactable once the fade-in completes, and becomes
            // non-interactable once the fade-out completes. SetUpdate(true) lets both animate
            // while the game is paused.
            _展开调息休整 = !_展开调息休整;
            
            if (_展开调息休整)
            {
                _CG_调息休整.DOFade(1, 0.2f).SetUpdate(true).OnComplete(() =>
                {
                    _CG_调息休整.interactable = true;
                });
                _CG_调息休整.transform.DOScale(1, 0.2f).SetUpdate(true);
            }
            else
            {
                _CG_调息休整.DOFade(0, 0.2f).SetUpdate(true).OnComplete(() =>
                {
                    _CG_调息休整.interactable = false;
                });
                _CG_调息休整.transform.DOScale(0, 0.2f).SetUpdate(true);
            }
            
        });
        _Btn_改日再战.onClick.AddListener(() =>
        {
            UIManager.Instance.F_InGame_返回主页();
            AudioManager.Instance.F_Play_UISFX_点击();
        });
        _Slider_音乐.onValueChanged.AddListener(val =>
        {
            AudioManager.Instance._AudioS_BGM.volume = val;
        });
        
        // One slider sets the volume of both the UI effects source and the gameplay effects
        // source.
        _Slider_音效.onValueChanged.AddListener(val =>
        {
            AudioManager.Instance._AudioS_UISFX.volume = val;
            AudioManager.Instance._AudioS_SFX.volume = val;
        });
    }
}
