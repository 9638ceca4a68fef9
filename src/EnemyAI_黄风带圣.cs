/*
 * Boss controller that registers the fight's states and routes each hit through HP thresholds at
 * 70% and 40% of max HP. F_添加状态 must run before BeAttack, because it sets both thresholds and the
 * _蝜蝂已死 flag. Crossing a threshold switches once to the 飞升 state; other hits add stagger or push
 * the boss back.
 */
using UnityEngine;
using BELTELIO;

/// <summary>
/// 黄风带圣
/// </summary>
public class EnemyAI_黄风带圣 : EnemyAI_Boss
{

    public C_地刺生成器 _地刺生成器;

    public override Enum_对话 _对话类型_见面 => Enum_对话.黄风大圣前置对话;

    public override Enum_对话 _对话类型_死亡 => Enum_对话.战胜黄风大圣;

    public C_黄风带圣_召唤蝜蝂 _C_黄风带圣_召唤蝜蝂;

    public EnemyAI_黄风带圣_龙卷风 _EnemyAI_黄风带圣_龙卷风;

    public bool _二阶段已触发;
    public bool _三阶段已触发;
    private float _二阶段_生命;
    private float _三阶段_生命;

    private bool _蝜蝂已死;

    public override void F_添加状态()
    {
        this._FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(this._Data));
        this._FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(this._Data));
        this._FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(this._Data));

        this._FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(this._Data));
        this._FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_黄风带圣_攻击().Init(this._Data));
        this._FSM.AddState(EnemyStateName_Type.飞升, new EnemyState_黄风带圣_转阶段().Init(this._Data));

        this._蝜蝂已死 = MyDataManager.Instance.F_判断Boss是否已经击败(20205); 
        // For example, a max HP of 1000 gives thresholds of 700 and 400.
        this._二阶段_生命 = this._Data._MaxHP * 0.7f;
        this._三阶段_生命 = this._Data._MaxHP * 0.4f;
    }


    public GameObject _GO_脚印Prefab;


    public bool _转阶段;


    public override void F_定身(float 时间)
    {
        // While the phase change runs, freezing is refused here, just as BeAttack drops every hit.
        if (this._转阶段) return;
        base.F_定身(时间);
    }




    public override void BeAttack(AttackInfo attackInfo)
    {
        if (this._Data._Is死亡) return;
        if (this._Data._Is虚幻) return;
        if (this._转阶段) return;

        this._Data._Mono组件._Rb2D.drag = this._Data._StartDrag;

        this._BeAttack_Pos = attackInfo.atk_Pos;
        this._BeAttack_击退力度 = attackInfo.atk_击退力度;

        if (this._Cor_受击变色 != null) base.StopCoroutine(this._Cor_受击变色);
        this._Cor_受击变色 = base.StartCoroutine(this.Cor_受击变色());

        this._Data._Curr生命 -= attackInfo.atk_生命;

        this._Data.F_设置UI血量(this._Data._Curr生命, this._Data._MaxHP, true);

        if (this._Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(this._Data._击杀经验值);
            this.ChangeState(EnemyStateName_Type.死亡);
            return;
        }
        else
        {
            // The test is strict, so HP of exactly 700 of 1000 does not trigger it. If one hit
            // crosses both thresholds, only this branch fires, and the third phase waits for a
            // later hit.
            if (this._二阶段已触发 == false && this._Data._Curr生命 < this._二阶段_生命)
            {
                this._二阶段已触发 = true;
                this.ChangeState(EnemyStateName_Type.飞升);
                return;
            }

            // The stagger and knockback below run only when this condition is false. So on the hit
            // that crosses 40% while _蝜蝂已死 is true, the flag is set but nothing else happens for
            // that hit.
            if (this._三阶段已触发 == false && this._Data._Curr生命 < this._三阶段_生命)
            {
                this._三阶段已触发 = true;
                if (this._蝜蝂已死 == false)
                {
                    this.ChangeState(EnemyStateName_Type.飞升);
                    return;
                }
            }
            else
            {
                // With a max of 100 and a growth of 50, reaching 100 resets the meter to 0 and
                // raises the next limit to 150.
                this._Data._Curr僵直数值 += attackInfo.atk_僵直;
                if (this._Data._Curr僵直数值 >= this._Data._Max僵直数值)
                {
                    this._Data._Curr僵直数值 = 0;
                    this._Data._Max僵直数值 += this._Data._僵直数值增长;
                    this.ChangeState(EnemyStateName_Type.受击);
                    return;
                }

                // The boss is pushed at 80% of the hit's knockback force, away from the attacker's
                // x position.
                this._Data._Mono组件._Rb2D.velocity = 0.8f * this._BeAttack_击退力度 * new Vector2((this.transform.position.x > this._BeAttack_Pos.x) ? 1 : -1, 0);
            }
        }

    }

}
