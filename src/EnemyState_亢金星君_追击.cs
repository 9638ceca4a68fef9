/*
 * Boss chase state that only sets its move speed to 5 before base initialisation.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_亢金星君_追击 : EnemyState_Boss_追击
{
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _MoveSpeed = 5;
        return base.Init(data);
    }
}
