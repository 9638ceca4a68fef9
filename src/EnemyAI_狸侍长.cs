/*
 * Extends the base enemy with a patrol route and a chase flag that its notification group shares.
 * Once any member sees the player, _死追玩家 makes _目标位置 return the player's position and _视野范围有敌人
 * report true. The flag stays set until F_重置 or F_隐藏 clears it. Init registers the chase, attack
 * and patrol states that read these properties, and it chooses the route-following patrol only
 * when a LineRenderer is assigned.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyAI_狸侍长 : EnemyAI_狼剑客
{
    public LineRenderer _巡逻路径;
    public Vector2 _巡逻目标位置;
    private EnemyAI_狸侍长_相互通知 _相互通知;

    [HideInInspector]
    public bool _死追玩家;

    public void F_注册相互通知(EnemyAI_狸侍长_相互通知 相互通知)
    {
        _相互通知 = 相互通知;
    }

    public override float _连续移动撞墙次数
    {
        get { return _m连续移动撞墙次数; }
        set
        {
            _m连续移动撞墙次数 = value;
            // After 15 wall hits in a row the counter resets and the enemy becomes 虚幻 while fading
            // out over 0.45 s. When the fade ends it fades back in and jumps to the chase target
            // if it sees an enemy, otherwise to the current patrol point.
            if (_m连续移动撞墙次数 >= 15)
            {
                _m连续移动撞墙次数 = 0;

                _Data._Is虚幻 = true;

                _Data._Mono组件._SR_Model.DOFade(0, 0.45f).OnComplete(() =>
                {
                    _Data._Is虚幻 = false;
                    _Data._Mono组件._SR_Model.DOFade(1f, 0.35f);

                    if (_视野范围有敌人)
                    {
                        transform.position = _目标位置;
                    }
                    else
                    {
                        transform.position = _巡逻目标位置;
                    }

                });
            }
        }
    }

    /// <summary>
    /// 目标位置
    /// </summary>
    public Vector2 _目标位置
    {
        get
        {
            // Reading this property has side effects. A sighting sets the chase flag here and,
            // through the group, on every member, so later reads keep returning the player's
            // position after the player leaves view.
            if (_Data._Mono组件._视野范围._范围内有玩家)
            {
                _死追玩家 = true;
                _相互通知?.F_相互通知发现玩家();
            }
            if (_死追玩家)
            {
                return BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform.position;
            }
            return _Data._Pos_追击目标位置;
        }
    }

    /// <summary>
    /// 视野范围是否有敌人: 携带全局是否知道玩家的标记
    /// </summary>
    public bool _视野范围有敌人
    {
        get
        {
            if (_死追玩家) return true;
            return _Data._视野范围有敌人;
        }
    }

    public override void F_重置()
    {
        base.F_重置();
        _死追玩家 = false;
    }

    public override void F_隐藏()
    {
        base.F_隐藏();
        _死追玩家 = false;
    }

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log($"{this.name}>>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        var data = _Data; // 确保初始化数据
        //"站立", "受击", "死亡", "追击", "散步"
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狸侍长_追击().Init(_Data));

        if (_巡逻路径 == null)
        {
            _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        }
        else
        {
            _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狸侍长_散步().Init(_Data));
        }
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_狸侍长_攻击().Init(_Data));
    }
}
