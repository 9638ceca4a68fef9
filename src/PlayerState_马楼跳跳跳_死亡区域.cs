/*
 * Kills a living player who enters this trigger and raises _Event_玩家死亡 for each such kill.
 */
using System;
using UnityEngine;

/// <summary>
/// 马楼跳跳跳的死亡区域/ 碰到即杀死玩家/
/// </summary>
public class PlayerState_马楼跳跳跳_死亡区域 : MonoBehaviour
{
    public event Action _Event_玩家死亡;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // All three checks must pass: layer 3, the Player tag, and a PlayerController on the
        // collider's object.
        if (collision.gameObject.layer == 3 && collision.gameObject.CompareTag("Player") && collision.TryGetComponent<PlayerController>(out PlayerController player))
        {
            // An already dead player triggers neither a kill nor the event.
            if (player.F_玩家已经死亡()) return;
            player.F_杀死玩家();
            _Event_玩家死亡?.Invoke();
        }
    }
}
