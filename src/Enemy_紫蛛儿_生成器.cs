/*
 * Boss intro for 紫蛛儿. Init restores state from saved data, and the trigger plays a one-time
 * scripted entrance before handing off to C_Boss生成器. If the boss is beaten or its dialogue was
 * already seen, Init starts the spawner at once. Otherwise nothing spawns until a layer-3 collider
 * enters, which runs the descent, a 0.9 wait, the dialogue, a cast, a 0.7114514 wait, smoke, and
 * then spawner Init.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class Enemy_紫蛛儿_生成器 : MonoBehaviour, IBoss生成器
{
    public C_Boss生成器 _Boss生成器;
    public Enum_Enemy _BossName;
    public Enum_对话 _Enum_对话类型;
    bool _已触发对话;

    public GameObject _人形;
    public Animator _Ani_人形;

    public GameObject _蜘蛛;

    [Header("主要用于进入场景中调用Init初始化,并不使用其他逻辑(不直接生成Boss)")]
    public int _666 = 666;

    public GameObject _GO_烟雾爆炸特效;
    public C_传送区域_筋斗云_Boss _传送区域_筋斗云_Boss;
    public void Init()
    {
        Debug.LogWarning("Init>>Enemy_蜘蛛二姐_生成器");
        if (MyDataManager.Instance.F_判断Boss是否已经击败((int)_BossName))
        {
            Debug.LogWarning($"<<{_BossName}>>已击败或不存在");

            // Setting the flag makes OnTriggerEnter2D ignore entries, so a beaten boss never
            // replays the intro.
            this._已触发对话 = true;
            this._人形.SetActive(false);
            this._蜘蛛.SetActive(false);
            this._Boss生成器.Init();
            return;
        }

        Debug.LogWarning($"<<{_BossName}>>未击败");

        this._传送区域_筋斗云_Boss?.F_隐藏();

        this._已触发对话 = MyDataManager.Instance.F_判断对话((int)_Enum_对话类型);

        if (this._已触发对话)
        {
            this._人形.SetActive(false);
            this._蜘蛛.SetActive(false);
            // When the intro is skipped, the spawner is flipped to -1 on x; the not-yet-seen path
            // sets +1.
            this._Boss生成器.transform.localScale = new Vector3(-1, 1, 1);
            this._Boss生成器.Init();
        }
        else
        {
            this._Ani_人形.Play("站立", 0, 0);
            this._人形.SetActive(false);
            this._蜘蛛.SetActive(false);
            this._Boss生成器.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3 && !_已触发对话)
        {
            // The flag is set before the timed chain starts, so entering the trigger again during
            // the chain cannot start a second one.
            this._已触发对话 = true;

            this._人形.SetActive(true);
            this._Ani_人形.Play("从天而降", 0, 0);
            BELTELIO_TimerManager.Instance.AddTimer(this, 0.9f, () =>
            {
                UIManager.Instance.F_触发对话(this._Enum_对话类型, () =>
                {
                    this._Ani_人形.Play("施法", 0, 0);
                    BELTELIO_TimerManager.Instance.AddTimer(this, 0.7114514f, () =>
                    {
                        this._人形.SetActive(false);
                        this._蜘蛛.SetActive(false);
                        GameObject.Instantiate(_GO_烟雾爆炸特效, this.transform.position + new Vector3(0, 1),
                            Quaternion.identity);

                        this._Boss生成器.Init();
                    }, 0, BELTELIO_UpdateTimeMode.默认, 1);
                });
            }, 0, BELTELIO_UpdateTimeMode.默认, 1);
        }
    }
}
