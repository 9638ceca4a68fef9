/// <summary>
/// Enemy state names; an enum, so usable as BELTELIO_FSM's TStateName.
/// </summary>
public enum EnemyStateName_Type
{
    站立,
    散步,
    追击,
    攻击,
    受击,
    倒地,
    死亡,
    飞升,
}
