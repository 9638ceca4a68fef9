/*
 * 站立 state for 雪僵尸 that either holds the disguise, showing the static sprite and hiding the model
 * while waiting only for a target in attack range, or behaves as a normal stand that chases on
 * sight.
 */
using UnityEngine;
using BELTELIO;

public class EnemyState_雪僵尸_站立 : EnemyState_狼剑客
{
    EnemyAI_雪僵尸 _Mono雪僵尸;

    #region 重载
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        // A direct cast, so a host that is not EnemyAI_雪僵尸 throws here.
        _Mono雪僵尸 = (EnemyAI_雪僵尸)data._Mono;
        return this;
    }
    public override void OnEnter()
    {
        if (_Mono雪僵尸._已重置需静止)
        {
            _Mono雪僵尸.F_随机静止姿势();

            //隐藏狼剑客图片
            _Data._Mono组件._SR_Model.SetAlpha(0);


            //原地静止
            _Rb2D.velocity = Vector2.zero;

            // Returns before the 站立 clip and _Timer are set, so a disguised enemy neither animates
            // nor times out here.
            return;
        }
        else
        {
            _Mono雪僵尸.F_取消静止伪装();
        }


        //播放动画
        _Ani.Play("站立");

        //原地静止
        _Rb2D.velocity = Vector2.zero;

        //赋予状态时间 从两个数中随机生成
        _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
    }
    public override void OnExit()
    {
        //隐藏静止图像 显示狼剑客图片
        _Mono雪僵尸._SR_静止.SetAlpha(0);
        _Data._Mono组件._SR_Model.SetAlpha(1);

        // Clears the disguise only when ChangeState marked a move to a non-站立 state; re-entering
        // 站立 keeps it armed.
        if(_Mono雪僵尸._可以修改_已重置需静止 && _Mono雪僵尸._已重置需静止 )
        {
            _Mono雪僵尸._已重置需静止 = false;
        }
    }
    public override void OnUpdate()
    {
        // While disguised, only an enemy in attack range wakes it; view range is ignored.
        if(_Mono雪僵尸._已重置需静止)
        {
            if (_Data._攻击范围有敌人)
            {
                ChangeState(EnemyStateName_Type.攻击);
            }

            return;
        }


        //有敌人就追击玩家
        if (_Data._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
        }
    }
    #endregion
}
