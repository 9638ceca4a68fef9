/*
 * Destructible pillar whose health comes from enemy entry 10203. Each hit plays a sound and a
 * shake, then subtracts atk_生命. At zero or below it raises _On_碎裂, plays the break clip and marks
 * itself dead, after which hits only play the sound. F_显示 picks the broken or intact clip from
 * that flag, and F_重置 restores health without touching the animation.
 */
using DG.Tweening;
using BELTELIO;
using System;
using UnityEngine;

public class Enemy_不济谷柱子 : MonoBehaviour, IBeAttack, IEnemy
{
    [SerializeField]
    private Animator _Ani;
    [SerializeField]
    private Transform _柱子顶;

    [SerializeField]
    private Transform _Tsf_Model;
    private Vector3 _StartPos_Model;

    private float _Max生命 = 200;
    public bool _Is死亡;
    public event Action<Enemy_不济谷柱子> _On_碎裂 = (a) => { };

    private Tween _Tween_震动;

    private float _Curr生命;

    /// <summary>
    /// Faction is fixed at 3; assigning it only logs an error.
    /// </summary>
    public int _阵营 { get { return 3; } set { Debug.LogError("？？？？？"); } }

    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }

    private void Awake()
    {
        _Max生命 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_基础数值(10203)._生命值;
        _Curr生命 = _Max生命;
        _Is死亡 = false;

        _StartPos_Model = _Tsf_Model.position;
    }

    public Vector2 F_得到站立的位置()
    {
        return _柱子顶.position;
    }

    public void BeAttack(AttackInfo attackInfo)
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_打碎罐子();
        Debug.LogError($">>>>>>>>{_Is死亡}>>{_Curr生命}");
        if (_Is死亡)
        {
            return;
        }

        F_震动();

        _Curr生命 -= attackInfo.atk_生命;
        if (_Curr生命 <= 0)
        {
            // The event is raised before the break clip plays and before the dead flag is set.
            _On_碎裂(this);
            _Ani.Play("柱子_1");
            _Is死亡 = true;
        }
    }

    private void F_震动()
    {
        // Killing the old tween and resetting the model's position keeps repeated shakes from
        // drifting off the start point.
        if (_Tween_震动 != null)
        {
            _Tween_震动.Kill();
        }
        Debug.LogError("震动");
        _Tsf_Model.position = _StartPos_Model;
        // Shakes for 0.5 s with strength 0.2, vibrato 10 and randomness 90, without snapping and
        // fading out.
        _Tween_震动 = _Tsf_Model.DOShakePosition(0.5f, 0.2f, 10, 90, false, true);
    }

    public void F_隐藏()
    {
    }
    public void F_显示()
    {
        if (_Is死亡)
        {
            _Ani.Play("柱子_2");
        }
        else
        {
            _Ani.Play("柱子_0");
        }
    }
    public void F_重置()
    {
        _Is死亡 = false;
        _Curr生命 = _Max生命;
    }
}
