/*
 * Forwards 2D trigger enter and exit to events, so other components can react to a child collider
 * without their own trigger methods.
 */
using System;
using UnityEngine;

public class C_触发器 : MonoBehaviour
{
    /// <summary>
    /// Both events start with an empty handler, so invoking them never needs a null check.
    /// </summary>
    public event Action<Collider2D> _Enter = (Collider2D a) => { };
    public event Action<Collider2D> _Exit = (Collider2D a) => { };
    private void OnTriggerEnter2D(Collider2D collision)
    {
        _Enter(collision);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        _Exit(collision);
    }

}
