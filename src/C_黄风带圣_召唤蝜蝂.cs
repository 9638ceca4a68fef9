/*
 * Spawned helper that F_Init points left or right, arms with damage and a side, and sets sliding
 * at _Speed; an animation event later drops shockwaves that carry its damage.
 */
using UnityEngine;

/// <summary>
/// 黄风带圣_召唤蝜蝂
/// </summary>
public class C_黄风带圣_召唤蝜蝂 : MonoBehaviour
{
    public C_攻击判断 _C_攻击判断;
    public Rigidbody2D _Rb2D;
    public float _Speed = 5;


    public GameObject _震荡波Prefab;


    /// <summary>
    /// 动画事件_生成震荡波
    /// </summary>
    public void F_Ani_生成震荡波()
    {
        AudioManager.Instance.F_Play_SFX_地震();
        var _震荡波Go = Instantiate(this._震荡波Prefab, this.transform.position, Quaternion.identity);
        _震荡波Go.GetComponentInChildren<C_攻击判断>()._伤害 = this._C_攻击判断._伤害;
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public void F_Init(Vector3 dir,float 伤害,int 阵营 =2)
    {
        dir = new Vector3((dir.x > 0) ? 1 : -1, 0, 0);
        this.transform.localScale = new Vector3((dir.x < 0) ? 1 : -1, 1f, 1f);
        // Any dir.x of zero or below counts as left, and the start point moves 4 units back along
        // the travel direction.
        this.transform.position -= dir * 4;
        this._Rb2D.velocity = dir * this._Speed;

        this._C_攻击判断._伤害 = 伤害;
        this._C_攻击判断._阵营 = 阵营;
    }


}
