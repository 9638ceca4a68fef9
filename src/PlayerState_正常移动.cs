/*
 * The idle and run state, which also routes most input. OnEnter resets things other states change:
 * the trigger layer, the animator speed and AK value, drag, gravity, the player layer, sprite
 * alpha, the collider shape, and two transformation objects. OnUpdate moves the player at speed
 * 10, or 40 when GameManager._10倍移速 is set, and picks the run or stand animation. The handlers
 * gate skills on _IsOk_ flags, heavy attacks on beans and the follow-up flag, and light attacks on
 * the stored combo step.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_正常移动 : Player_StateBase
{
    public override void OnEnter()
    {
        _Mono组件._GO_CO_攻击判断触发器.layer = 7;

        _Ani.SetFloat(AniID._Player_AK, 0);
        _Timer = 0.3f;
        _Mono._m开启反弹弹道 = false;
        _Ani.speed = 1;
        _Rb2D.drag = 5;
        _Rb2D.gravityScale = 0;
        _Mono.gameObject.layer = 3;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._SR_影子.SetAlpha(1);

        // 碰撞体 重置
        _Data._Mono组件._Co_自身碰撞器.enabled = true;
        _Mono组件._Co_自身碰撞器.direction = CapsuleDirection2D.Horizontal;//类型 = 横
        _Mono组件._Co_自身碰撞器.offset = _Mono组件._碰撞器_默认偏移;//偏移为默认
        _Mono组件._Co_自身碰撞器.size = _Mono组件._碰撞器_默认大小;//大小为默认

        _Mono组件._GO_凤翅将军.gameObject.SetActive(false);
        _Mono组件._GO_老猴子换船.gameObject.SetActive(false);
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        if (F_PlayerMove(GameManager._10倍移速 ? 40 : 10))
        {
            _Ani.Play(AniID._Player_跑步);
        }
        else
        {
            _Ani.Play(AniID._Player_站立);
        }
    }
    public override void F_喝酒()
    {
        if (_Data._Curr酒 > 0)
        {
            ChangeState(Player_StateName_Type.喝酒);
        }
    }
    public override void F_棍花Down()
    {
        ChangeState(Player_StateName_Type.棍花);
    }

    public override void F_棍花Up()
    {

    }
    public override void F_跳跃Down()
    {
        ChangeState(Player_StateName_Type.跳跃);
    }
    public override void F_轻攻击Down()
    {
        // The stored step wraps from 轻棍4 back to 轻棍1. Any other stored step is entered as is, such
        // as 轻棍3 set by the dodge or 轻棍1 set by 破棍式.
        if (_Data._State_攻击连段_判定 == Player_StateName_Type.轻棍4)
        {
            _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍1;
        }
        ChangeToState(_Data._State_攻击连段_判定);
    }
    public override void F_拿起爆竹()
    {
        ChangeToState(Player_StateName_Type.爆竹);
    }
    public override void F_重攻击Down()
    {
        // With at least one bean and the follow-up flag set, a heavy press becomes 破棍式 and spends
        // a bean; every other case starts 蓄力. Both 破棍式 and 斩棍式 clear the flag on entry.
        if (_Data._Curr豆子 >= 1)
        {
            if (_Data._重攻击衔接切手技)
            {
                ChangeToState(Player_StateName_Type.破棍式);
                _Data._Curr豆子--;
                return;
            }
            else
            {
                ChangeState(Player_StateName_Type.蓄力);
                return;
            }
        }

        ChangeState(Player_StateName_Type.蓄力);
    }
    public override void F_重攻击Up()
    {

    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
    public override void F_定身术()
    {
        if (_Data._IsOk_定身术)
        {
            // Searches an unrotated 30 by 12 box centred on the player, on four layers.
            Collider2D[] cols = Physics2D.OverlapBoxAll(
                    _Mono.transform.position,
                    new Vector2(30, 12),
                    0,
                    LayerMask.GetMask("Enemy", "可被定身", "飞行层", "冲刺层")
            );
            if (cols.Length == 0)
            {
                // No target means no state change, so no mana or cooldown is spent; those are paid
                // in 定身术's OnEnter.
                Debug.LogWarning($"范围内无目标");
                return;
            }
            else
            {
                // Each hit collider that carries I定身术 on its own object joins the list used when
                // buff 104 is active; the others are skipped.
                _Data._List_定身目标 = new();
                foreach (var item in cols)
                {
                    if (item.TryGetComponent(out I定身术 target))
                    {
                        _Data._List_定身目标.Add(target);
                        Debug.Log($"F_定身术>>{item.name}>>|>{target}<|");
                    }
                }
                // 找出最近的目标
                Vector2 pos = _Mono.transform.position;
                // The nearest is chosen among all hits, including those without I定身术. Its parent
                // chain is then searched; if none is found, _定身目标 is null and without buff 104 the
                // cast freezes nothing.
                Collider2D nearest = cols[0];
                float minDistance = Vector2.Distance(pos, nearest.transform.position);

                for (int i = 1; i < cols.Length; i++)
                {
                    float distance = Vector2.Distance(pos, cols[i].transform.position);
                    // A strict comparison means that on equal distances the earlier collider stays
                    // nearest.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearest = cols[i];
                    }
                }
                _Data._定身目标 = nearest.GetComponentInParent<I定身术>();
                Debug.Log($"F_定身术>>{nearest.name}>>|>{_Data._定身目标}<|");
                ChangeState(Player_StateName_Type.定身术);
            }
        }
        else
        {
            Debug.LogWarning($"定身术在冷却 或 未解锁");
        }
    }
    public override void F_出租云()
    {
        Debug.Log($"尝试释放>>>>>出租云");
        if (_Data._IsOk_出租云)
        {
            ChangeToState(Player_StateName_Type.出租云);
        }
        else
        {
            Debug.LogWarning($"出租云 在冷却 或 未解锁");
        }
    }
    public override void F_隐身()
    {
        Debug.Log($"尝试释放>>>>>隐身");
        if (_Data._IsOk_聚形散气)
        {
            ChangeState(Player_StateName_Type.聚形散气);
        }
        else
        {
            Debug.LogWarning($"聚形散气 在冷却 或 未解锁");
        }
    }
    public override void F_猴子猴孙()
    {
        Debug.Log($"尝试释放>>>>>猴子猴孙");
        if (_Data._IsOk_身外身法)
        {
            ChangeState(Player_StateName_Type.猴子猴孙);
        }
        else
        {
            Debug.LogWarning($"身外身法 在冷却 或 未解锁");
        }
    }
    public override void F_化形()
    {
        Debug.Log($"尝试释放>>>>>广智救我");
        if (_Data._IsOk_化形_判断法力)
        {
            ChangeState(Player_StateName_Type.化形);
        }
        else
        {
            Debug.LogWarning($"化形 在冷却 或 未解锁");
        }
    }
    public override void F_精魄()
    {
        Debug.Log($"尝试释放>>>>>精魄");
        if (_Data._IsOk_精魄)
        {
            ChangeState(Player_StateName_Type.精魄);
            // The sound plays after the switch to 精魄 has been requested.
            AudioManager.Instance.F_Play_SFX_玩家_精魄();
        }
        else
        {
            Debug.LogWarning($"精魄 在冷却 或 未解锁");
        }
    }
    public override void F_装备AK()
    {
        Debug.Log($"尝试释放>>>>>出租云");
        if (_Data._IsOk_AK)
        {
            ChangeToState(Player_StateName_Type.AK);
        }
        else
        {
            Debug.LogWarning($"AK 在冷却 或 未解锁");
        }
    }
}
