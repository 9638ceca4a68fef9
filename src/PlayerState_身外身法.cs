/*
 * Clone skill. Entry spends mana, starts the cooldown and plays a 0.65 s cast. The clones spawn in
 * OnExit, and only if that timer ran out; otherwise OnExit plays the exhausted sound. Clones are
 * spread over a half circle on the facing side, pulled in to the first hit along their ray, given
 * the player's animator, flipped when facing left and bound to the player for the skill duration.
 * The list of clones is then sent out in an event.
 */
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
public class PlayerState_身外身法 : Player_StateBase
{
    bool _成功释放;
    public PlayerState_身外身法() : base()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(104);
    }


    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_定身术);
        _Data.F_设置技能CD(_Data._身外身法TimerID, _Data_Player_技能._冷却时间);
        _Data._Curr法力 -= _Data_Player_技能._法力消耗;
        _Timer = 0.65f;
        _成功释放 = false;
    }

    public override void OnExit()
    {
        if (_成功释放 == false)
        {
            AudioManager.Instance.F_Play_SFX_玩家_力竭();
        }
        else
        {
            AudioManager.Instance.F_Play_SFX_分身();

            bool isRight = _Data._朝向右边;
            int 猴子数量 = MyDataManager.Instance._SOData_Player.身外身法数量;
            猴子数量 = 猴子数量 + Mathf.RoundToInt(
                    MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1502)
                        );
            // Integer division splits 180 by the count. For 2 clones facing right: spacing 90,
            // start -90, the even count adds 45, giving -45 and 45. For 4: spacing 45, start -90,
            // plus 22, giving -68, -23, 22 and 67. Facing left adds 180.
            int 每只猴子间隔 = 180 / 猴子数量;
            float 偏移角度 = -每只猴子间隔 * 猴子数量 / 2 + (isRight ? 0 : 180);
            if ((猴子数量 & 1) != 1)
            {
                偏移角度 += 每只猴子间隔 / 2;
            }

            int 阶段猴子等级 = Mathf.RoundToInt(
                    MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1503)
                        );
            List<DataInfo_猴子猴孙等级> g = MyDataManager.Instance._SOData_PlayerOther._List_猴子猴孙等级;
            // Level buff 1503 picks the entry; a value past the end of the list uses the last
            // entry, and a negative value uses the first.
            DataInfo_猴子猴孙等级 猴子猴孙初始数值 = g[Mathf.Clamp(阶段猴子等级, 0, g.Count - 1)];

            List<EnemyAI_猴子猴孙> Lst_猴子猴孙 = new List<EnemyAI_猴子猴孙>();
            for (int i = 0; i < 猴子数量; i++)
            {
                //基础方向
                Vector2 dir = new Vector2(3, 0).Rotate(偏移角度 + 每只猴子间隔 * i);

                Vector2 pos = _Mono组件.transform.position;
                Vector2 trg = pos + dir;
                // The ray is as long as dir, so a collider on mask 2048 within that distance moves
                // the clone to the hit point instead of pos plus dir.
                RaycastHit2D hit = Physics2D.Raycast(pos, dir, 3, 2048);
                if (hit)
                {
                    trg = hit.point;
                }

                //生成特效
                GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, trg + new Vector2(0, 1.15f), Quaternion.identity);

                //生成猴子
                EnemyAI_猴子猴孙 ai_猴猴 = MonoBehaviour.Instantiate(
                    _Mono组件._PlayerAI_猴子猴孙, trg, Quaternion.identity
                    );

                ai_猴猴.F_设置_套装动画器(_Mono组件._Ani.runtimeAnimatorController);

                Lst_猴子猴孙.Add(ai_猴猴);
                if (isRight == false)
                {
                    float x = Mathf.Abs(_Mono.transform.localScale.x);
                    ai_猴猴.transform.localScale = new Vector3(-x, x, x);
                    ai_猴猴._朝向右边 = false;
                }
                ai_猴猴.F_绑定玩家(_Mono, 
                    _Data_Player_技能._持续时间 + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1501),
                    猴子猴孙初始数值);
            }
            EventArgs_玩家释放身外身法.Trigger(Lst_猴子猴孙);

        }
    }



    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // Set only here, right before leaving. Leaving this state any other way spawns no
            // clones, even though mana and cooldown were already spent.
            _成功释放 = true;
            ChangeState(Player_StateName_Type.正常移动);
        }

    }
}
