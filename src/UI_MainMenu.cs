/*
 * Main menu panel: wires its buttons to UIManager and AudioManager, binds the volume sliders
 * directly to audio sources, and stores slider and joystick settings in PlayerPrefs. F_刷新UI loads
 * those stored values back. It also enables the 再入轮回 button only once the configured boss is
 * beaten. A one-time 三连 action fills three icons, fades them out and shows a success text, and it
 * records completion by setting MyDataManager's _已三连 to 1.2.
 */
using BELTELIO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_MainMenu : UIBase
{
    [SerializeField] CanvasGroup _CG_三连成功文本提示;
    [Header("Animator")]
    public Animator _Ani;
    public Animator _Ani_Btn;
    [Header("按钮")]
    [SerializeField] Button _Btn_开始游戏;
    [SerializeField] Button _Btn_载入游戏;
    [SerializeField] Button _Btn_新的轮回;
    [SerializeField] Button _Btn_再入轮回;
    [SerializeField] Text _Btn_再入轮回_白字;
    [SerializeField] Text _Btn_再入轮回_黑字;
    [SerializeField] Button _Btn_调息休整;
    [SerializeField] Button _Btn_退出游戏;
    [SerializeField] Button _Btn_点赞;
    [SerializeField] Button _Btn_投币;
    [SerializeField] Button _Btn_收藏;
    [Header("音量")]
    [SerializeField] Slider _Slider_音乐;
    [SerializeField] Slider _Slider_音效;
    [SerializeField] Toggle _Toggle_固定摇杆;
    public GameObject _GO_biligame;
    bool _启动再入轮回;
    public void F_刷新UI()//UI打开时刷新数据和摆放UI
    {
        // Selects the start button after 0.33 s through F_TTT, so keyboard or gamepad navigation
        // begins there.
        Invoke(nameof(F_TTT), 0.33f);
        _Ani_Btn.Play("默认", 0, 0);
        _启动再入轮回 = MyDataManager.Instance.F_判断Boss是否已经击败((int)Launcher._Enemy_再入轮回Boss);
        _Btn_再入轮回.interactable = _启动再入轮回;
        // A locked 再入轮回 label is dimmed to alpha 0.3 rather than hidden.
        _Btn_再入轮回_白字.SetAlpha(_启动再入轮回 ? 1 : 0.3f);
        // Shows the next cycle number; a saved _周目 of 2 shows "3周目".
        _Btn_再入轮回_白字.text = (MyDataManager.Instance._Data_SL._周目 + 1).ToString() + "周目";
        _Btn_再入轮回_黑字.text = (MyDataManager.Instance._Data_SL._周目 + 1).ToString() + "周目";
        // Defaults are full volume and a non-fixed joystick when nothing is stored. Assigning
        // value raises onValueChanged when it changes, so once the listeners below are registered,
        // this pushes the stored volumes to the audio sources.
        _Slider_音乐.value = PlayerPrefs.GetFloat("_Slider_音乐", 1);
        _Slider_音效.value = PlayerPrefs.GetFloat("_Slider_音效", 1);
        _Toggle_固定摇杆.isOn = PlayerPrefs.GetInt("_Toggle_固定摇杆", 0) == 1 ? true : false;
    }
    void F_TTT() => UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(_Btn_开始游戏.gameObject);
    void Awake()
    {
        // Volume changes apply live, but they are written to PlayerPrefs only by F_保存调息休整相关数据.
        _Slider_音乐.onValueChanged.AddListener(val => AudioManager.Instance._AudioS_BGM.volume = val);
        _Slider_音效.onValueChanged.AddListener(val =>
        {
            AudioManager.Instance._AudioS_UISFX.volume = val;
            AudioManager.Instance._AudioS_SFX.volume = val;
        });
        _Btn_开始游戏.onClick.AddListener(() => { UIManager.Instance.开始游戏(); AudioManager.Instance.F_Play_UISFX_点击(); });
        _Btn_再入轮回.onClick.AddListener(() =>
        {
            // The click is checked against _启动再入轮回 as well as interactable, so a locked state
            // never starts the cycle.
            if (_启动再入轮回)
            {
                UIManager.Instance.F_再入轮回();
                AudioManager.Instance.F_Play_UISFX_点击();
            }
        });
        _Btn_新的轮回.onClick.AddListener(() => { UIManager.Instance.F_新的轮回(); AudioManager.Instance.F_Play_UISFX_点击(); });
        _Btn_载入游戏.onClick.AddListener(() => { AudioManager.Instance.F_Play_UISFX_点击(); _Ani_Btn.SetTrigger("切换载入游戏"); });
        _Btn_调息休整.onClick.AddListener(() =>
        {
            AudioManager.Instance.F_Play_UISFX_点击(); _Ani_Btn.SetTrigger("切换调息休整");
            // Settings are saved each time the 调息休整 button is clicked.
            F_保存调息休整相关数据();
        });
        _Btn_点赞.onClick.AddListener(() => { F_三连(); });
        _Btn_投币.onClick.AddListener(() => { F_三连(); });
        _Btn_收藏.onClick.AddListener(() =>
        {
            Application.OpenURL("https://video.example/watch");
        });
        _Btn_退出游戏.onClick.AddListener(() =>
        {
            // When Launcher._biligame is set, quitting shows _GO_biligame instead of closing the
            // application.
            if (Launcher._biligame)
                _GO_biligame.SetActive(true);
            else Application.Quit();
        });
        Debug.Log("GameManager._已三连<<" + MyDataManager.Instance._已三连.ToString());
        // _已三连 is a float flag compared with Approximately against 1.2; any other value counts as
        // not done, so the success text starts hidden.
        if (!Mathf.Approximately(MyDataManager.Instance._已三连, 1.2f))
        {
            _CG_三连成功文本提示.alpha = 0;
        }
    }
    public void F_保存调息休整相关数据()
    {
        UIManager.Instance.F_设置摇杆类型(_Toggle_固定摇杆.isOn);
        PlayerPrefs.SetFloat("_Slider_音乐", _Slider_音乐.value);
        PlayerPrefs.SetFloat("_Slider_音效", _Slider_音效.value);
        PlayerPrefs.SetInt("_Toggle_固定摇杆", _Toggle_固定摇杆.isOn ? 1 : 0);
        PlayerPrefs.Save();
    }
    void F_三连()
    {
        Debug.LogError("GameManager._已三连<<" + MyDataManager.Instance._已三连.ToString());
        // Runs only once: setting 1.2 turns later clicks on any of the three buttons into no-ops.
        if (!Mathf.Approximately(MyDataManager.Instance._已三连, 1.2f))//没有三连过
        {
            AudioManager.Instance.F_Play_UISFX_三连();
            MyDataManager.Instance._已三连 = 1.2f;
            // Each button's first child must carry the Image that gets filled.
            Image 点赞 = _Btn_点赞.transform.GetChild(0).GetComponent<Image>();
            Image 投币 = _Btn_投币.transform.GetChild(0).GetComponent<Image>();
            Image 收藏 = _Btn_收藏.transform.GetChild(0).GetComponent<Image>();
            点赞.DOFillAmount(1, 1).SetEase(Ease.Linear);
            投币.DOFillAmount(1, 1).SetEase(Ease.Linear);
            // All three fills last 1 s, so only the 收藏 tween's completion starts the fade-out and
            // the success text.
            收藏.DOFillAmount(1, 1).SetEase(Ease.Linear).OnComplete(() =>
            {
                点赞.DOFade(0, 0.5f);
                投币.DOFade(0, 0.5f);
                收藏.DOFade(0, 0.5f);
                _CG_三连成功文本提示.DOFade(1, 0.5f);
            });
        }
    }
}
