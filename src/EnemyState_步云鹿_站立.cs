/*
 * A standing state that decides once per entry, with probability 0.7, whether a back-kick is
 * allowed. While allowed and the player is inside _视野范围_后蹬, each update forces 攻击_后蹬 and switches
 * to attack. Otherwise it runs the base standing logic.
 */
using UnityEngine;

public class EnemyState_步云鹿_站立 : EnemyState_Boss_站立
{
    EnemyAI_步云鹿 _EnemyAI_步云鹿;
    bool _判断是否会后蹬;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _EnemyAI_步云鹿 = data._Mono as EnemyAI_步云鹿;
        return base.Init(data);
    }
    public override void OnEnter()
    {
        _判断是否会后蹬 = Random.value<0.7f;
        base.OnEnter();
    }
    public override void OnUpdate()
    {
        if (_判断是否会后蹬 && _EnemyAI_步云鹿._视野范围_后蹬._范围内有玩家)
        {
            _Mono组件._Enemy出招控制器.F_设置下一招固定招式("攻击_后蹬");
            ChangeState(EnemyStateName_Type.攻击);
        }
        else
        {
            base.OnUpdate();
        }
    }
}
