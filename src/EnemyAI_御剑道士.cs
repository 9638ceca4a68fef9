/*
 * Wolf-swordsman AI variant that builds its state machine once and reuses the wolf states for
 * everything except its own attack and sword-dance (飞升) states. The sync controller uses F_是否回归原点
 * to test whether the enemy is idle at its spawn pose. It then calls F_舞剑 to switch to the dance
 * state. The two sound hooks play slash sounds only while _开启音效 is true.
 */
using BELTELIO;
using UnityEngine;

public class EnemyAI_御剑道士 : EnemyAI_狼剑客
{
    public bool _开启音效 = true;

    public override void Init()
    {
        // The flag makes Init run only once, so states are not added twice to _FSM.
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        else
        {
            _已经进入初始化 = true;
        }
        Enemy_StateData_Base data = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(data));
        _FSM.AddState(EnemyStateName_Type.飞升, new EnemyState_御剑道士_舞剑().Init(data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_御剑道士_攻击().Init(data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(data));
    }

    public void F_Ani_御剑道士_Play_挥砍()
    {
        // The sync controller turns this off on every dancer but one, so simultaneous dances do
        // not stack the same sound.
        if (!_开启音效) return;

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_挥砍();
    }
    public void F_Ani_御剑道士_Play_大风车()
    {
        if (!_开启音效) return;

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_大风车();
    }

    /// <summary>
    /// Set by F_舞剑 before the state change; the dance state shown here does not read it.
    /// </summary>
    public int _舞剑ID = 1;
    public bool F_是否回归原点()
    {
        if (_Data._Is死亡)
        {
            return false;
        }

        if (_FSM.currStateName == EnemyStateName_Type.飞升)
        {
            return false;
        }

        // Facing is taken from the sign of the x scale. Start scale x 1 with current x -1 means
        // the enemy has turned away, so the method returns false even at the spawn point.
        bool startIsRight = _Data._StartScale.x > 0;
        bool currIsRight = transform.localScale.x > 0;

        // Being within 0.8 units of the spawn point counts as back home.
        if(startIsRight == currIsRight && Vector2.Distance(_Data._StartPos,transform.position) < 0.8f)
        {
            return true;
        }

        return false;
    }
    public void F_舞剑(int 舞剑ID)
    {
        _舞剑ID = 舞剑ID;
        ChangeState(EnemyStateName_Type.飞升);

    }

}
