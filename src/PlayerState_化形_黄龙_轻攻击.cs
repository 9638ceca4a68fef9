/*
 * 黄龙 three-hit combo. Each hit sets _重攻击衔接切手技, which 黄龙_正常移动 reads to choose 识破. F_重攻击Down is
 * overridden to queue 重攻击 with the 识破 option, which the base OnUpdate enters when the hit timer
 * expires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState_化形_黄龙_轻攻击 : PlayerState_化形_轻攻击Base
{
    public PlayerState_化形_黄龙_轻攻击()
    {
        攻击_1 = MyDataManager.F_Get_Player_招式系数(200301);
        攻击_2 = MyDataManager.F_Get_Player_招式系数(200302);
        攻击_3 = MyDataManager.F_Get_Player_招式系数(200303);
    }

    protected override IEnumerator Cor_攻击_1()
    {
        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        yield return null;

        _Data._重攻击衔接切手技 = true;

        F_攻击前配置(攻击_1, "Player_攻击_1", 0.5f, .2f, 0.22f);
        yield return new WaitForSeconds(0.13f);
        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12f, 0);
    }

    protected override IEnumerator Cor_攻击_2()
    {
        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        yield return null;

        _Data._重攻击衔接切手技 = true;

        // The second hit lasts 1 s and pushes twice, at about 0.13 s and 0.37 s after
        // configuration.
        F_攻击前配置(攻击_2, "Player_攻击_2", 1f, .2f, 0.3f);
        yield return new WaitForSeconds(0.13f);
        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12f, 0);
        yield return new WaitForSeconds(0.24f);
        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12f, 0);
    }

    protected override IEnumerator Cor_攻击_3()
    {
        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        yield return null;

        _Data._重攻击衔接切手技 = true;

        F_攻击前配置(攻击_3, "Player_攻击_3", 0.67f, .2f, 0.22f);
        yield return new WaitForSeconds(0.13f);
        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 15f, 0);
    }

    /// <summary>
    /// Uses the same trim rule as the base F_轻攻击. The shared _已经缩短过后摇 flag allows a single trim per
    /// hit across both inputs, and a later 轻攻击 press cannot replace a queued 重攻击.
    /// </summary>
    public override void F_重攻击Down()
    {
        if (_NextState != TypeName_化形.重攻击)
        {
            if (!_已经缩短过后摇)
            {
                _已经缩短过后摇 = true;
                _Timer -= _该段后摇可缩短时间;
            }
            _Data._重击选项 = Enum_化形_重攻击.识破;
            _NextState = TypeName_化形.重攻击;
        }
    }
}
