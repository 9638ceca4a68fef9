/*
 * An effect that picks a random facing and animator speed on Start. After a random 6 to 9 seconds
 * it plays its 消失 animation.
 */
using UnityEngine;

public class Enemy_急如火_地上火焰 : MonoBehaviour
{
    public C_攻击判断 _C_攻击判断;
    public Animator _Ani;
    private void Start()
    {
        transform.localScale = new Vector3(Random.value < 0.5f ? 1 : -1, 1, 1);
        _Ani.speed = Random.Range(0.85f, 0.15f);
        Invoke(nameof(F_时间结束_销毁), Random.Range(6f,9f));
    }
    void F_时间结束_销毁()
    {
        _Ani.Play("消失");
    }
}
