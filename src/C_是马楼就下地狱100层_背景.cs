/*
 * A background wall that, on each camera-move call, drifts its anchor down by _速度 units per second
 * before the base handling runs. F_Init zeroes the anchor's local y.
 */
using UnityEngine;

public class C_是马楼就下地狱100层_背景 : C_是马楼就下地狱100层_墙壁
{
    public float _速度 = 1;

    public override void F_Init()
    {
        base.F_Init();
        Vector3 v = _Tsf_锚点.localPosition;
        v.y = 0;
        _Tsf_锚点.localPosition = v;
    }
    public override void F_镜头移动调用(float 镜头y)
    {
        Vector3 pos = _Tsf_锚点.position;
        // Example: a speed of 1 and a 0.02 s frame move it 0.02 units per call, whatever the
        // camera y is.
        pos.y -= _速度 * Time.deltaTime;
        _Tsf_锚点.position = pos;

        base.F_镜头移动调用(镜头y);
    }

}
