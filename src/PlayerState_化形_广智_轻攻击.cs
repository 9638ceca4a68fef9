/*
 * Three-hit combo for the 广智 form. The constructor loads each hit's 招式 data by id. Each coroutine
 * turns toward the horizontal input, yields a frame, and configures the hit through F_攻击前配置. After
 * 0.1 s it applies a horizontal lunge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState_化形_广智_轻攻击 : PlayerState_化形_轻攻击Base
{
    public PlayerState_化形_广智_轻攻击()
    {
        攻击_1 = MyDataManager.F_Get_Player_招式系数(200101);
        攻击_2 = MyDataManager.F_Get_Player_招式系数(200102);
        攻击_3 = MyDataManager.F_Get_Player_招式系数(200103);
    }

    protected override IEnumerator Cor_攻击_1()
    {
        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        yield return null;

        // 0.63 s of attack time and a combo check window of 0.63 + 0.3 = 0.93 s. An early 轻攻击
        // press can trim 0.12 s from _Timer.
        F_攻击前配置(攻击_1, "Player_横扫", 0.63f, .3f, 0.12f);
        yield return new WaitForSeconds(0.1f);

        // The sign follows facing, giving +12 to the right and -12 to the left. The third hit
        // lunges at 15 instead.
        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12f, 0);
    }

    protected override IEnumerator Cor_攻击_2()
    {
        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        yield return null;

        F_攻击前配置(攻击_2, "Player_上挑", 0.46f, .3f, 0.12f);
        yield return new WaitForSeconds(0.1f);

        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12f, 0);
    }

    protected override IEnumerator Cor_攻击_3()
    {
        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        yield return null;

        F_攻击前配置(攻击_3, "Player_下劈", 0.55f, .3f, 0.12f);
        yield return new WaitForSeconds(0.1f);

        _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 15f, 0);
    }
}
