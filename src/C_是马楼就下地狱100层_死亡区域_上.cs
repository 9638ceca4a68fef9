/*
 * When a living Player on layer 3 collides, this deals damage equal to 19% of max health with
 * stagger and knockback of 10 and no dodge. It then disables the player's collider for 0.2 s.
 */
using UnityEngine;

public class C_是马楼就下地狱100层_死亡区域_上 : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 3 && collision.gameObject.CompareTag("Player") && collision.transform.TryGetComponent<PlayerController>(out PlayerController player))
        {
            if (player.F_玩家已经死亡())
            {
                return;
            }
            // Example: a max health of 500 gives 95 damage.
            float 伤害 = player._Data._Max生命 * 0.19f;


            player.BeAttack(new() { atk_生命 = 伤害, atk_僵直 = 10, atk_击退力度 = 10, atk_Pos = this.transform.position, atk_Is远程 = false, atk_Is地面 = false, atk_强破坏力 = false, atk_有僵直 = false, atk_可以被闪避 = false });//有限度的批评一回玩家

            player.F_地狱100层_碰撞器关闭一段时间(0.2f);
        }
    }
}
