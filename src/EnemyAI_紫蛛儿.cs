/*
 * Sets up a boss AI that registers its state-machine states and keeps a detached eye object
 * following a body transform every frame. It switches a special-scene event on during setup and
 * off on boss death or when the object is disabled. The death callback also starts a timer that
 * opens the victory dialogue. Animation events drive the eye through the three F_Ani methods.
 */
using BELTELIO;
using UnityEngine;

public class EnemyAI_紫蛛儿 : EnemyAI_蜘蛛二姐
{
    public Transform _Tsf_眼睛;
    public EnemyAI_紫蛛儿_眼睛 _EnemyAI_紫蛛儿_眼睛;
    public override void F_添加状态()
    {
        //待机
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        //受击
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        //死亡
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        //追击随便重写下 直接用蜘蛛二姐的
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_蜘蛛二姐_追击().Init(_Data));
        //攻击
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_紫蛛儿_攻击().Init(_Data));

        _GO_蜘蛛旋转特效.SetActive(false);
        // Once unparented, the eye no longer moves or dies with this object, so Update moves it
        // each frame and OnDestroy destroys it explicitly.
        _EnemyAI_紫蛛儿_眼睛.transform.parent = null;
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.紫蛛儿, true);

        _Boss死亡 += () =>
        {
            EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.紫蛛儿, false);
            BELTELIO_TimerManager.Instance.AddTimer(this, 0.7114514f,
            () => {              
                UIManager.Instance.F_触发对话(Enum_对话.紫蛛儿BOSS战战胜对话);
            });
        };
    }

    private void OnDisable()
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.紫蛛儿, false);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(_EnemyAI_紫蛛儿_眼睛 != null)
        {
            Destroy(_EnemyAI_紫蛛儿_眼睛.gameObject);
        }
    }
    protected override void Update()
    {
        base.Update();
        _EnemyAI_紫蛛儿_眼睛.F_同步位置(_Tsf_眼睛.position);
    }

    public void F_Ani_启动_眼睛()
    {
        _EnemyAI_紫蛛儿_眼睛.F_启动();
    }
    public void F_Ani_关闭_眼睛()
    {
        _EnemyAI_紫蛛儿_眼睛.F_关闭();
    }
    public void F_Ani_强制关闭_眼睛()
    {
        _EnemyAI_紫蛛儿_眼睛.F_强制关闭();
    }
}
