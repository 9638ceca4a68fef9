/*
 * Variant with cutscenes around the fight. If the boss is beaten, Init hides every figure and
 * inits the spawner. Otherwise, if the pre-battle dialog was seen, it shows the boss pose so
 * entering the trigger spawns directly; if not, it shows the two human figures. On entry with no
 * dialog seen, chained timers run: after 0.6 s the dialog plays, then the figures cast, and
 * 0.7114514 s later they vanish in smoke and the spawner inits. F_Boss_死亡 forces the player into
 * normal movement, clears GameManager._CanPlay and runs the post-fight coroutine.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_区域触发式Boss生成器_百眼魔君 : Enemy_区域触发式Boss生成器
{
    [Header("主要用于进入场景中调用Init初始化,并不使用其他逻辑(不直接生成Boss)")]
    public int _666 = 666;

    public Enum_对话 _Enum_对话类型_战前;
    public Enum_对话 _Enum_对话类型_战后;

    private bool _已触发对话;

    public GameObject _GO_人形_百眼魔君;
    public Animator _Ani_人形_百眼魔君;

    public GameObject _GO_人形_紫蛛儿;
    public Animator _Ani_人形_紫蛛儿;

    public GameObject _GO_烟雾爆炸特效;
    public C_传送区域_筋斗云_Boss _传送区域_筋斗云_Boss;

    public override void Init()
    {
        Debug.LogWarning("Init>>Enemy_区域触发式Boss生成器_百眼魔君");
        if (BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)_BossName) == true)
        {
            Debug.LogWarning($"<<{_BossName}>>已击败或不存在");
            _需要触发生成 = false;
            _已触发对话 = false;

            _Boss姿势.SetActive(false);
            _GO_人形_百眼魔君.SetActive(false);
            _GO_人形_紫蛛儿.SetActive(false);
            _Boss生成器.Init();
            return;
        }

        _需要触发生成 = true;
        Debug.LogWarning($"<<{_BossName}>>未击败");

        _传送区域_筋斗云_Boss?.F_隐藏();

        // The pre-battle dialog's seen state is read from the data manager and decides which
        // figures appear.
        _已触发对话 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断对话((int)(_Enum_对话类型_战前));
        if (_已触发对话)
        {
            _GO_人形_百眼魔君.SetActive(false);
            _GO_人形_紫蛛儿.SetActive(false);
            _Boss姿势.SetActive(true);
        }
        else
        {
            _Ani_人形_百眼魔君.Play("站立", 0, 0);
            _Ani_人形_紫蛛儿.Play("站立", 0, 0);
            _GO_人形_百眼魔君.SetActive(true);
            _GO_人形_紫蛛儿.SetActive(true);
            _Boss姿势.SetActive(false);
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (_需要触发生成 && collision.gameObject.layer == 3)
        {
            // Cleared first, so the nested timers and dialog start only once per Init.
            _需要触发生成 = false;
            if (_已触发对话 == true)
            {
                F_生成Boss();
            }
            else
            {
                _已触发对话 = true;

                // Each delay is registered through the timer manager with this object as owner;
                // the dialog's completion callback starts the casting step.
                BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, 0.6f, () =>
                {
                    BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(_Enum_对话类型_战前, () =>
                    {
                        _Ani_人形_百眼魔君.Play("施法", 0, 0);
                        _Ani_人形_紫蛛儿.Play("施法", 0, 0);
                        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, 0.7114514f, () =>
                        {
                            _GO_人形_百眼魔君.SetActive(false);
                            _GO_人形_紫蛛儿.SetActive(false);

                            //>>播烟雾爆炸特效
                            Instantiate(_GO_烟雾爆炸特效, _GO_人形_百眼魔君.transform.position + new Vector3(0, 1), Quaternion.identity);
                            Instantiate(_GO_烟雾爆炸特效, _GO_人形_紫蛛儿.transform.position + new Vector3(0, 1), Quaternion.identity);
                            _Boss生成器.Init();
                        });
                    });
                });
            }
        }
    }

    public void F_Boss_死亡(Vector2 pos_死亡)
    {
        BELTELIO_MonoSingleton<GameManager>.Instance._PC.ChangeToState(Player_StateName_Type.正常移动);
        GameManager._CanPlay = false;
        StartCoroutine(Cor_Boss死亡(pos_死亡));
    }

    private IEnumerator Cor_Boss死亡(Vector2 pos_死亡)
    {
        _GO_人形_百眼魔君.transform.position = pos_死亡;
        // The figure is placed at the death point and faces this spawner: scale x is 1 when the
        // death point is left of it, and -1 otherwise.
        if (pos_死亡.x < transform.position.x)
        {
            _GO_人形_百眼魔君.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            _GO_人形_百眼魔君.transform.localScale = new Vector3(-1, 1, 1);
        }

        // After this wait, the boss is cleared, the figures reappear with smoke and the player is
        // set to idle.
        yield return new WaitForSeconds(1.75f);

        _Boss生成器.F_清空Boss();

        _GO_人形_百眼魔君.SetActive(true);
        _GO_人形_紫蛛儿.SetActive(true);

        _Boss姿势.SetActive(false); //如果没有开始对话的话

        //>>播烟雾爆炸特效
        Instantiate(_GO_烟雾爆炸特效, _GO_人形_百眼魔君.transform.position + new Vector3(0, 1), Quaternion.identity);
        Instantiate(_GO_烟雾爆炸特效, _GO_人形_紫蛛儿.transform.position + new Vector3(0, 1), Quaternion.identity);

        BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data._Mono组件._Ani.Play("站立");

        yield return new WaitForSeconds(0.75f);

        // The coroutine does not wait for the dialog to finish. The figures vanish 0.75 s after
        // this call returns, while the cloud teleporter appears only in the dialog's completion
        // callback.
        BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(_Enum_对话类型_战后, () =>
        {
            _传送区域_筋斗云_Boss?.F_显示();
        });
        yield return new WaitForSeconds(0.75f);

        //>>播烟雾爆炸特效,人走了
        _GO_人形_百眼魔君.SetActive(false);
        _GO_人形_紫蛛儿.SetActive(false);
        Instantiate(_GO_烟雾爆炸特效, _GO_人形_百眼魔君.transform.position + new Vector3(0, 1), Quaternion.identity);
        Instantiate(_GO_烟雾爆炸特效, _GO_人形_紫蛛儿.transform.position + new Vector3(0, 1), Quaternion.identity);
        yield return new WaitForSeconds(1f);
    }
}
