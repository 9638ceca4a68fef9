/*
 * A variant of the base class that fades a list of sprites instead of the single _SR. When a
 * Player-tagged collider enters, the sprites fade to 0.6 over 0.25 s, and on exit they return to
 * 1.
 */
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class C_场景_玩家在下面就_多个半透明 : C_场景_玩家在下面就半透明
{
    [Header("不需要父类的_SR")]
    [Header("多个SpriteRenderer列表")]
    public List<SpriteRenderer> _List_SR;

    private void OnEnable()
    {
        // Resets all listed sprites to opaque on every enable, whatever state an earlier fade left
        // them in.
        foreach (var item in _List_SR)
        {
            item.SetAlpha(1);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //变成有点透明的
            foreach (var item in _List_SR)
            {
                item.DOFade(0.6f, 0.25f);
            }
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //恢复
            foreach (var item in _List_SR)
            {
                item.DOFade(1f, 0.25f);
            }
        }
    }
}
