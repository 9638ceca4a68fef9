/*
 * Drinks once: stops the player, plays 喝酒 for 0.6 seconds, spends one 酒, and restores _Max生命 times
 * _葫芦_恢复 life.
 */
using UnityEngine;

public class PlayerState_喝酒 : Player_StateBase
{
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_喝酒);
        _Timer = 0.6f;
        _NextState = Player_StateName_Type.正常移动;

        _Data._Curr酒--;
        // For example, max life 100 with _葫芦_恢复 0.3 restores 30.
        _Data._Curr生命 += (_Data._Max生命 * _Data._葫芦_恢复);
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_喝酒();
    }

    public override void OnExit()
    {
    }
}
