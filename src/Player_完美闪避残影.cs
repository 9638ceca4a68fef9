/*
 * Afterimage for a perfect dodge. It plays a variant animation when the current outfit ID is 4002
 * and destroys itself 2 seconds after Start.
 */
using UnityEngine;

using DG.Tweening;

using BELTELIO;
using UnityEngine.Rendering.Universal;
public class Player_完美闪避残影 : MonoBehaviour
{
    public Animator _Ani;

    private void Awake()
    {
        if (MyDataManager.Instance._Data_SL._当前使用套装 == 4002)
        {
            _Ani.Play("完美闪避残影_大圣");
        }
        else
        {
            _Ani.Play("完美闪避残影");
        }

    }
    void Start()
    {
        Invoke("F_延时销毁", 2);
    }

    void F_延时销毁()
    {
        Destroy(gameObject);
    }

}
