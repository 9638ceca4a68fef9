/*
 * Turns the effect's x axis along dir and destroys it after _持续时间 seconds.
 */
using UnityEngine;

/// <summary>
/// 火花特效/ 朝向方向，播放后自动销毁/
/// </summary>
public class C_特效_火花 : MonoBehaviour
{
    public float _持续时间 = 0.5f;

    public void F_Init(Vector2 dir)
    {
        transform.right = dir;
        Destroy(gameObject, _持续时间);
    }
}
