/*
 * Boss intro for 蜘蛛二姐, driven by saved defeat and dialogue flags. Init first sets up the arena
 * walls. For a beaten boss it then initializes C_Boss生成器 directly; otherwise it hides the chapter
 * portal and shows either the spider form (dialogue seen) or the idle human form (not seen). The
 * first layer-3 collider to enter then spawns the boss: at once if the dialogue was seen,
 * otherwise after the dialogue, a cast and a 0.7114514 timer, optionally panning the camera while
 * the dialogue runs.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class Enemy_蜘蛛二姐_生成器 : MonoBehaviour, IBoss生成器
{
    public C_Boss生成器 _Boss生成器;
    public Enum_Enemy _BossName;
    public Enum_对话 _Enum_对话类型;
    bool _需要触发生成;
    bool _已触发对话;

    public GameObject _人形二姐;
    public Animator _Ani_人形二姐;

    public GameObject _蜘蛛二姐;

    [Header("主要用于进入场景中调用Init初始化,并不使用其他逻辑(不直接生成Boss)")]
    public int _666 = 666;

    public GameObject _GO_烟雾爆炸特效;

    public bool _启动对话运镜;
    public Transform _Tsf_对话时摄像机位置;
    public void Init()
    {
        Debug.LogWarning("Init>>Enemy_蜘蛛二姐_生成器");
        this._Boss生成器.F_初始化二进墙();//F_Init里面会触发，但是部分特殊BOss生成器隐藏了F_Init(比如非战斗范围持续血量恢复的关底Boss)，所以在这里再调一次

        if (MyDataManager.Instance.F_判断Boss是否已经击败((int)_BossName))
        {

            Debug.LogWarning($"<<{_BossName}>>已击败或不存在");

            // A beaten boss leaves _需要触发生成 false, so the trigger does nothing.
            this._需要触发生成 = false;
            this._已触发对话 = false;
            this._人形二姐.SetActive(false);
            this._蜘蛛二姐.SetActive(false);
            this._Boss生成器.Init();
            return;
        }

        Debug.LogWarning($"<<{_BossName}>>未击败");

        this._需要触发生成 = true;

        this._Boss生成器.F_隐藏章节传送门();


        this._已触发对话 = MyDataManager.Instance.F_判断对话((int)_Enum_对话类型);

        if (this._已触发对话)
        {
            this._人形二姐.SetActive(false);
            this._蜘蛛二姐.SetActive(true);
        }
        else
        {
            this._Ani_人形二姐.Play("站立", 0, 0);
            this._人形二姐.SetActive(true);
            this._蜘蛛二姐.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!this._需要触发生成) return;

        if (collision.gameObject.layer == 3)
        {
            // This is cleared before anything else, so the sequence runs only once even if
            // colliders keep entering.
            this._需要触发生成 = false;

            if (this._已触发对话)
            {
                F_生成Boss();
                return;
            }


            if (this._启动对话运镜 && this._Tsf_对话时摄像机位置 != null)
            {
                var camera = CameraController.Instance._Camera;
                CameraController.Instance._由外部控制中 = true;
                // The pan speed is fixed at 3.5 units per second, so a camera 7 units away moves
                // for 2 seconds. SetUpdate(true) lets that move run independent of Time.timeScale.
                var 运动时间 = Vector2.Distance(camera.transform.position, this._Tsf_对话时摄像机位置.position) / 3.5f;
                camera.transform.DOMove(this._Tsf_对话时摄像机位置.position, 运动时间).SetUpdate(true);

                UIManager.Instance.F_触发对话(this._Enum_对话类型, () =>
                {
                    this._Ani_人形二姐.Play("施法", 0, 0);
                    BELTELIO_TimerManager.Instance.AddTimer(this, 0.7114514f, () => F_生成Boss(), 0, BELTELIO_UpdateTimeMode.默认, 1);

                    // When the dialogue finishes, camera control is handed back and the camera
                    // eases to local (0, Launcher._镜头偏移.y) over the same duration.
                    CameraController.Instance._由外部控制中 = false;
                    camera.transform.DOLocalMove(new Vector2(0, Launcher._镜头偏移.y), 运动时间);
                });
            }
            else
            {
                UIManager.Instance.F_触发对话(this._Enum_对话类型, () =>
                {
                    this._Ani_人形二姐.Play("施法", 0, 0);
                    BELTELIO_TimerManager.Instance.AddTimer(this, 0.7114514f, () => F_生成Boss(), 0, BELTELIO_UpdateTimeMode.默认, 1);
                });
            }

        }
    }

    void F_生成Boss()
    {
        this._人形二姐.SetActive(false);
        this._蜘蛛二姐.SetActive(false);

        // Smoke appears only when the dialogue had not been seen before, that is, on the cast
        // path. The direct spawn for an already-seen dialogue skips it.
        if (!this._已触发对话)
        {
            GameObject.Instantiate(_GO_烟雾爆炸特效, this.transform.position + new Vector3(0, 1),
                Quaternion.identity);
        }
        this._Boss生成器.Init();
    }
}
