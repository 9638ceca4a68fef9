/*
 * Runtime data shared by an enemy's state machine. The constructor reads stats from the enemy
 * table, scaling HP and attack by the cycle bonus, and caches animation clip lengths. It also
 * grabs an HP bar, configures the hitbox and records the start position and scale. F_显示 and F_隐藏
 * reset the enemy to that start, and the sight and range properties read the sensor components.
 */
using BELTELIO;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Enemy_StateData_Base : IStateData
{
    public EnemyAI_Base _Mono;
    protected EnemyMono组件 _mMono组件;

    public float _StartDrag;
    public float _MaxHP;
    public float _Curr生命;
    public float _Atk;
    public float _僵直数值上限;
    public float _僵直数值增长;
    public float _Max僵直数值;
    public float _Curr僵直数值;
    public float _攻击欲望 = 80f;
    public float _击杀经验值;
    public float _站立时间_x;
    public float _站立时间_y;
    public float _追击时间_x;
    public float _追击时间_y;

    public Vector2 _StartPos;
    public Vector2 _StartScale;

    public bool _Is死亡;
    public bool _Is虚幻;

    public ItemUI_EnemyHP _UI_HP;

    public Dictionary<string, float> _Dict_Anis_name_time;

    public Enemy_StateData_Base(EnemyAI_Base mono)
    {
        _Mono = mono;
        // Reading _Mono组件 here resolves it before F_初始化 runs, and throws if the enemy lacks the
        // component.
        _StartDrag = _Mono组件._Rb2D.drag;
        F_初始化();
    }

    public EnemyMono组件 _Mono组件
    {
        get
        {
            // Lazy cache: the first access calls GetComponent, and a missing component throws, so
            // every enemy using this data must carry EnemyMono组件.
            if (_mMono组件 == null)
            {
                _mMono组件 = _Mono.GetComponent<EnemyMono组件>();
                if (_mMono组件 == null)
                {
                    throw new System.Exception($"没有<<EnemyMono组件>>");
                }
            }

            return _mMono组件;
        }
    }

    /// <summary>
    /// An enemy already in attack range counts as seen even when the vision range reports nothing.
    /// </summary>
    public virtual bool _视野范围有敌人 { get => _Mono组件._视野范围._范围内发现敌人 || _Mono组件._攻击范围._范围内发现敌人; }
    public virtual bool _攻击范围有敌人 { get => _Mono组件._攻击范围._范围内发现敌人; }
    public virtual Vector3 _Pos_追击目标位置
    {
        get => _Mono组件._视野范围._目标位置;
    }
    public virtual Transform _Tsf_追击目标
    {
        get => _Mono组件._视野范围._目标Tsf;
    }

    public void F_强制清空追击()
    {
        _Mono组件._视野范围?.Clear();
        _Mono组件._攻击范围?.Clear();
    }
    protected void F_初始化()
    {
        DataInfo_Enemy基础数值 基础数值 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_基础数值((int)(_Mono组件._EnemyID));
        // Example: table HP 100 with a cycle bonus of 1.5 gives a max HP of 150.
        _MaxHP = 基础数值._生命值 * BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._周目加成;
        _Atk = 基础数值._攻击力 * BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._周目加成;
        _僵直数值上限 = 基础数值._僵直上限;
        _僵直数值增长 = 基础数值._僵直增幅;
        _Max僵直数值 = 基础数值._僵直数值;
        _击杀经验值 = 基础数值._击杀经验值;
        _站立时间_x = 基础数值._站立时间_x;
        _站立时间_y = 基础数值._站立时间_y;
        _追击时间_x = 基础数值._追击时间_x;
        _追击时间_y = 基础数值._追击时间_y;

        _Dict_Anis_name_time = new Dictionary<string, float>();
        foreach (var ani in _Mono组件._Ani.runtimeAnimatorController.animationClips)
        {
            // TryAdd keeps the first length when two clips share a name; later duplicates are
            // ignored.
            _Dict_Anis_name_time.TryAdd(ani.name, ani.length);
        }

        F_获取血条UI();
        _Mono组件._C_攻击判断._伤害 = _Atk;
        _Mono组件._C_攻击判断._击退力度 = 10; //>>中伤保护
        // The start position is captured once here; F_显示 and F_隐藏 both move the enemy back to it.
        _StartPos = _Mono.transform.position;
        _StartScale = _Mono.transform.localScale;

        _Mono组件._C_攻击判断._阵营 = _Mono._阵营;

        //设置移动目标
        if (_Mono组件.transform.parent == null)
        {
            // The move target becomes a root object or a sibling of the enemy, so moving the enemy
            // does not carry it along.
            _Mono组件._Tsf_移动目标.parent = null;
        }
        else
        {
            _Mono组件._Tsf_移动目标.parent = _Mono组件.transform.parent;
        }

        //>>转发给enemyAi用于显示状态名字
        _Mono._FSM.OnStateChange += (a, b) =>
        {
            _Mono.当前状态_仅显示 = b;
        };
    }

    public virtual void F_获取血条UI()
    {
        _UI_HP = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_EnemyHP();
        _UI_HP.F_SetVal(1, 1);
    }
    public virtual void F_设置UI血量(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_HP == null)
        {
            return;
        }

        _UI_HP._可见性 = _可见性;
        _UI_HP.F_SetVal(currHP, maxHP);
    }
    public virtual void F_设置UI位置(Vector2 pos)
    {
        if (_UI_HP == null)
        {
            return;
        }

        _UI_HP.F_SetPos(pos);
    }
    public virtual void F_重置死亡状态()
    {
        _Is死亡 = false;
    }
    public virtual void F_显示()
    {
        _Mono._Is被定 = false;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Is虚幻 = false;
        _Curr僵直数值 = 0;
        // Showing restores full HP, clears stagger and targets, and updates the bar with
        // visibility off.
        _Curr生命 = _MaxHP;
        _Mono.transform.position = _StartPos;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._SR_影子.SetAlpha(1);
        F_强制清空追击();
        F_设置UI血量(_Curr生命, _MaxHP, false);
        _Mono组件._Tsf_移动目标.gameObject.SetActive(true);
    }
    public virtual void F_隐藏()
    {
        _Mono.transform.position = _StartPos;
        F_强制清空追击();
        _Mono组件._Tsf_移动目标.gameObject.SetActive(false);
        _UI_HP._可见性 = false;
    }
    public virtual void F_销毁()
    {
        if (_UI_HP != null)
        {
            GameObject.Destroy(_UI_HP.gameObject);
        }
    }
}
