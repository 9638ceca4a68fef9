/// <summary>
/// 狼弓手的状态数据/
/// </summary>
public class Enemy_StateData_狼弓手 : Enemy_StateData_Base
{
    /// <summary>
    /// Passes the owning AI to the base state data and adds nothing.
    /// </summary>
    public Enemy_StateData_狼弓手(EnemyAI_Base mono) : base(mono)
    {
    }
}
