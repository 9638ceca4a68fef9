/*
 * Any hit reveals a disguised 阴兵焦尸. Entering 受击 clears its _是伪装 flag before the shared hit
 * reaction runs.
 */
using UnityEngine;

public class EnemyState_阴兵焦尸_受击 : EnemyState_狼剑客_受击
{
    private EnemyAI_阴兵焦尸 _Mono_阴兵焦尸;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_阴兵焦尸 = (EnemyAI_阴兵焦尸)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Mono_阴兵焦尸._是伪装 = false;
        base.OnEnter();
    }
}
