/*
 * Variant of the range detector that only chases units on one configurable layer and ignores the
 * player flag entirely. When nothing from that layer is inside, it falls back to following the
 * player's current position every read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using BELTELIO;

public class C_AI_范围检测_猴子猴孙 : C_AI_范围检测
{
    /// <summary>
    /// Only colliders on this layer, 6 by default, enter or leave the list. Tags are not checked
    /// here.
    /// </summary>
    [HideInInspector] public int _敌人层级 = 6;
    public override Vector2 _目标位置
    {
        get
        {
            if (_范围内发现敌人)  //只要NPC在范围内, 那么就变为NPC
            {

                // Index 0 exists here because the override below is true only when the list is
                // non-empty.
                if (_List_范围内非玩家单位[0] == null)
                {
                    // Unlike the base class, a destroyed first entry wipes the whole list,
                    // including any live units still inside.
                    _List_范围内非玩家单位.Clear();
                }
                else
                {
                    _m目标位置 = _List_范围内非玩家单位[0].position;
                }

            }
            else
            {
                _m目标位置 = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform.position;
            }

            return _m目标位置;
        }
    }

    public override bool _范围内发现敌人
    {
        get
        {
            if (_List_范围内非玩家单位.Count > 0)
            {
                return true;
            }
            return false;
        }
    }



    //检查进入碰撞的对象是否为敌人
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == _敌人层级)
        {
            if (!_List_范围内非玩家单位.Contains(collision.transform))
            {
                _List_范围内非玩家单位.Add(collision.transform);
            }
        }
    }
    protected override void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.gameObject.layer == _敌人层级)
        {
            _List_范围内非玩家单位.Remove(collision.transform);

        }
    }



}
