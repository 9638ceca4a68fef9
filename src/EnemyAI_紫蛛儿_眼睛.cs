/*
 * Stuns the _PC once each time it is armed. F_启动 clears _本次已经闪瞎玩家 and plays 启动. While a layer-3
 * collider is inside the trigger, Update sends a forced, undodgeable hit lasting _眩晕时长 if the _PC
 * faces the eye, then disarms until the next F_启动. Layer-10 colliders with IBeAttack that enter
 * are sent a 999999 hit. F_强制关闭 also clears the in-range flag, which F_关闭 leaves as it is.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_紫蛛儿_眼睛 : MonoBehaviour
{
    public Animator _Ani;

    public float _眩晕时长 = 5;

    /// <summary>
    /// Starts true, so Update does nothing until F_启动 is called.
    /// </summary>
    bool _本次已经闪瞎玩家 = true;
    bool _玩家进入范围;

    public void F_启动()
    {
        _本次已经闪瞎玩家 = false;
        _Ani.Play("启动");
    }

    private void Update()
    {
        if (!_玩家进入范围 || _本次已经闪瞎玩家) return;

        float directionX = this.transform.position.x - GameManager.Instance._PC.transform.position.x; // 差值
        // Example: eye at x=2 and _PC at x=5 give -3, so toRight is true. A _PC facing left (flag
        // false) differs from it and is stunned, which means it is looking toward the eye.
        bool toRight = directionX < 0; // 是否朝右

        if (GameManager.Instance._PC._Data._朝向右边 != toRight) // 面向眼睛时 可被眩晕
        {
            _本次已经闪瞎玩家 = true;
            GameManager.Instance._PC.BeAttack(new AttackInfo()
            {
                atk_Is地面 = false,
                atk_可以被闪避 = false,
                atk_有僵直 = true,
                atk_Is远程 = false,
                atk_硬直是虚弱动作 = true,
                atk_强制受击 = true,

                atk_Pos = this.transform.position,
                atk_受击时长 = _眩晕时长,
            });
        }
    }
    public void F_关闭()
    {
        _Ani.Play("关闭");
    }
    public void F_强制关闭()
    {
        _玩家进入范围 = false;
        _Ani.Play("强制关闭", 0, 0f);
    }
    public void F_同步位置(Vector3 pos)
    {
        this.transform.position = pos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 进入范围: 玩家
        if (collision.gameObject.layer == 3) 
        {
            _玩家进入范围 = true;
        }

        // 可碰撞: 子弹
        if (collision.gameObject.layer == 10 && collision.TryGetComponent(out IBeAttack beAttack))
        {
            beAttack.BeAttack(new AttackInfo()
            {
                atk_生命 = 999999,
                atk_击退力度 = 0,
                atk_Is地面 = false,
                atk_可以被闪避 = false,
                atk_有僵直 = false,
                atk_Is远程 = false,

                atk_Pos = this.transform.position,
                atk_受击时长 = _眩晕时长,
            });
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // 离开范围: 玩家
        if (collision.gameObject.layer == 3) 
        {
            _玩家进入范围 = false;
        }
    }
}
