/*
 * Fades one sprite to alpha 0.6 over 0.25 s while a Player-tagged collider is inside, and back to
 * 1 on exit. It resets to opaque on every enable.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class C_场景_玩家在下面就半透明 : MonoBehaviour
{

    public SpriteRenderer _SR;

    private void OnEnable()
    {
        _SR.SetAlpha(1);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //变成有点透明的
            _SR.DOFade(0.6f, 0.25f);
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //恢复
            _SR.DOFade(1f, 0.25f);
        }
    }


}
