/*
 * IBoss extends IEnemy with four boss-death events. Its default helper methods each subscribe a
 * callback to one of those events, and raising the events is left to implementers.
 */
using UnityEngine;
using System;

public interface IBoss : IEnemy
{
    bool _开启Boss死亡UI { get; set; }

    event Action _Boss死亡;
    event Action<Vector2> _Boss死亡_带位置;
    event Action _Boss死亡_消失后;
    event Action<Vector2> _Boss死亡_带位置_消失后;
    /// <summary>
    /// Overloads choose the event by delegate type: a parameterless callback goes to _Boss死亡_消失后,
    /// and an Action&lt;Vector2&gt; goes to the position variant. A null callback returns early,
    /// and adding the same delegate twice makes it run twice.
    /// </summary>
    void F_监听Boss死亡_消失后(Action action)
    {
        if (action == null) return;
        _Boss死亡_消失后 += action;
    }
    void F_监听Boss死亡_消失后(Action<Vector2> action)
    {
        if (action == null) return;
        _Boss死亡_带位置_消失后 += action;
    }
    /// <summary>
    /// Like the 消失后 helpers, these are default methods, so they can only be called through an IBoss
    /// reference, not the implementing class.
    /// </summary>
    void F_监听Boss死亡(Action action)
    {
        if (action == null) return;
        _Boss死亡 += action;
    }
    void F_监听Boss死亡(Action<Vector2> action)
    {
        if (action == null) return;
        _Boss死亡_带位置 += action;
    }

    /// <summary>
    /// 特殊调用之一
    /// </summary>
    void F_特殊调用1()
    {

    }
}
