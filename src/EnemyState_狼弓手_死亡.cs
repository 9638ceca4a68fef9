/// <summary>
/// Death state: marks the data dead, calls F_设置UI血量(1, 1, false), then F_死亡 with the last hit
/// position.
/// </summary>
public class EnemyState_狼弓手_死亡 : EnemyState_狼弓手
{
    public override void OnEnter()
    {
        this._Data._Is死亡 = true;
        this._Data.F_设置UI血量(1, 1, false);
        this._Mono组件.F_死亡(this._Mono._BeAttack_Pos);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }
}
