/// <summary>
/// A chase state for 魔丸 that runs the base chase logic only while _Ani_在空中 is true. Otherwise entry
/// does nothing and the first update sends the boss back to 站立.
/// </summary>
public class EnemyState_魔丸_追击 : EnemyState_Boss_追击
{
    public EnemyState_魔丸_追击(float moveSpeed) : base(moveSpeed)
    {
    }
    EnemyAI_魔丸 _Mono_魔丸;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_魔丸 = (EnemyAI_魔丸)data._Mono;
        return base.Init(data);
    }
    public override void OnEnter()
    {
        if (_Mono_魔丸._Ani_在空中)
        {
            base.OnEnter();
        }
    }
    public override void OnUpdate()
    {
        if (_Mono_魔丸._Ani_在空中)
        {
            base.OnUpdate();
        }
        else
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }
    }
}
