/*
 * Caches the corners of this object's BoxCollider2D at Start and returns uniform random points
 * inside that box. The box uses only the transform position and the collider size, ignoring the
 * collider offset and scale. For example, position (10, 5) with size (4, 2) gives corners (8, 4)
 * and (12, 6).
 */
using global::System.Collections;
using global::System.Collections.Generic;
using UnityEngine;

public class C_活动范围 : MonoBehaviour
{
    Vector2 _Pos1;
    Vector2 _Pos2;
    // Start is called before the first frame update
    void Start()
    {
        var _BoxCollider2D = GetComponent<BoxCollider2D>();
        Vector2 位置 = transform.position;
        Vector2 偏移 = _BoxCollider2D.size / 2;
        //左下
        _Pos1 = 位置 - 偏移;
        //右上
        _Pos2 = 位置 + 偏移;
    }

    public Vector2 F_得到范围内随机点()
    {
        // Before Start runs, both corners are zero, so this returns (0, 0).
        return new Vector2(Random.Range(_Pos1.x, _Pos2.x), Random.Range(_Pos1.y, _Pos2.y));
    }
}
