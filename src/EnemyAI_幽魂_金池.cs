/*
 * Extends the ghost boss with an extra 飞升 state entered once at half health. On state setup it
 * starts an entrance sound and subscribes to the player-death event. Either that event or
 * OnDestroy fades the sound out over 3 s and then destroys it, guarded so the fade runs at most
 * once. While _Is飞升 is set, hits and F_定身 are ignored. Contact with zombies heals a fixed share of
 * max HP, and OnDestroy also removes the zombie spawner.
 */
using UnityEngine;
using DG.Tweening;
using BELTELIO;
using System;
public class EnemyAI_幽魂_金池 : EnemyAI_幽魂
{
    public Enemy_生成_金池_僵尸 _僵尸生成器;
    public GameObject _GO_飞升光环;
    public SpriteRenderer _SR_功德金光;
    public SpriteRenderer _SR_光圈;
    AudioSource _AudioS_金池长老入场;
    bool _已经飞升;
    bool _音效已经销毁;
    public override Enum_对话 _对话类型_见面 => Enum_对话.NULL;

    public override Enum_对话 _对话类型_死亡 => Enum_对话.击败金池长老后;
    public override void F_添加状态()
    {
        // The base call registers the six ghost states first; 飞升 is then added straight into the
        // state dictionary.
        base.F_添加状态();
        _FSM.states.Add(EnemyStateName_Type.飞升, new EnemyState_金池_飞升().Init(_Data));
        _已经飞升 = false;
        _AudioS_金池长老入场 = BELTELIO_MonoSingleton<AudioManager>.Instance.F_GO_Play_SFX_金池长老入场();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player_死亡._EventID, F_销毁音效);
    }
    void F_销毁音效(BELTELIO_EventArgs args)
    {
        // The flag makes the fade one-shot, because this runs from the player-death event and
        // again from OnDestroy, which passes null for the unused args.
        if (_音效已经销毁) return;
        if (_AudioS_金池长老入场==null) return;
        _音效已经销毁=true;
        // DOFade takes the AudioSource volume to 0 over 3 seconds linearly, and the completion
        // callback destroys the sound's GameObject.
        _AudioS_金池长老入场.DOFade(0, 3).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(_AudioS_金池长老入场.gameObject);
        });
    }

    protected override void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_Player_死亡._EventID, F_销毁音效);
        F_销毁音效(null);
        if (_僵尸生成器 != null) Destroy(_僵尸生成器.gameObject);

        base.OnDestroy();
    }

    public override void F_定身(float 时间)
    {
        if (_Data_Boss._Is飞升) return;
        base.F_定身(时间);
    }
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_Data_Boss._Is飞升) return;
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        Debug.LogWarning($"<<{this.name}>>被攻击<<{attackInfo.atk_生命}>>");
        //开启受击闪白
        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;
        if (_Cor_受击变色 != null) StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());
        //扣血的时候只有三种情况，死亡-飞升-普通
        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        if (_Data._Curr生命 <= 0f)
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
            ChangeState(EnemyStateName_Type.死亡);
            return;
        }
        if (!_已经飞升 && _Data._Curr生命 <= _Data._MaxHP / 2f)
        {
            _已经飞升 = true;
            ChangeState(EnemyStateName_Type.飞升);
            return;
        }
        _Data._Curr僵直数值 += attackInfo.atk_僵直;
        if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
        {
            _Data._Curr僵直数值 = 0f;
            // Each stun raises the threshold by _僵直数值增长, so every later stun needs more
            // accumulated stagger.
            _Data._Max僵直数值 += _Data._僵直数值增长;
            ChangeState(EnemyStateName_Type.受击);
            return;
        }
        //根据敌人位置差来计算出一个力量的方向，然后给敌人加上一个冲力
        _Data._Mono组件._Rb2D.velocity = 1.1f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
    }

    public void F_接触僵尸_回复生命()
    {
        // Adds 7.5% of MaxHP per call (75 for MaxHP 1000) and refreshes the health bar.
        _Data._Curr生命 += _Data._MaxHP * 0.075f;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
    }
}
