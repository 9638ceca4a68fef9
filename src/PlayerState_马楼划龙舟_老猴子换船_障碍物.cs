/*
 * Obstacle or peach pickup for the 马楼划龙舟 minigame, driven by a 2D trigger. When a collider tagged
 * Player on layer 3 enters, a peach plays its sound and reports F_碰到桃子. An obstacle plays an
 * impact sound, shakes the camera, and reports to both C_马楼划龙舟 and the GameManager's player
 * controller. Either way the object then deactivates itself, so it fires once per activation.
 */
using System;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class PlayerState_马楼划龙舟_老猴子换船_障碍物 : MonoBehaviour
{
    [SerializeField]
    protected Collider2D _Co2D;
    public bool _是桃子;
    private C_马楼划龙舟 _C_马楼划龙舟;

    public int _阵营 = 2;
    public float _伤害 = 20;
    public float _击退力度 = 20;
    protected HashSet<IBeAttack> _Hsah_本次受击人员 = new HashSet<IBeAttack>();

    /// <summary>
    /// Starting with an empty handler lets the event be invoked without a null check.
    /// </summary>
    public event Action _攻击命中回调 = () => { };

    private void OnEnable()
    {
        // The record of hit targets is emptied each time the object is enabled, so a reactivated
        // object starts fresh.
        _Hsah_本次受击人员.Clear();
    }

    public void F_Init(C_马楼划龙舟 马楼划龙舟)
    {
        // Until F_Init is called the reference stays null, and the null-conditional calls then
        // skip only the minigame notification.
        _C_马楼划龙舟 = 马楼划龙舟;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")
          && collision.gameObject.layer == 3)
        {
            if (_是桃子)
            {
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_打碎罐子();
                _C_马楼划龙舟?.F_碰到桃子();
            }
            else
            {
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_撞击();
                BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.5f, 0.1f, 10, true);
                _C_马楼划龙舟?.F_碰到障碍();
                BELTELIO_MonoSingleton<GameManager>.Instance._PC.F_马楼划龙舟_发生撞击();
            }
            this.gameObject.SetActive(false);
        }

        return;
    }
}
