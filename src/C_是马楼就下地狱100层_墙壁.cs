/*
 * Builds an endless wall from the anchor's children: F_Init stacks them _间距 apart, and each camera
 * update can move the top child below the bottom one.
 */
using DG.Tweening;
using UnityEngine;

public class C_是马楼就下地狱100层_墙壁 : MonoBehaviour
{
    public Transform _Tsf_锚点;

    public float _间距 = -15.5f;

    protected float _镜头大小;

    //以开始时间为第0层

    protected int _当前最上层序号;
    protected int _当前最下层序号;

    public virtual void F_Init()
    {
        for (int i = 0; i < _Tsf_锚点.childCount; i++)
        {
           _Tsf_锚点.GetChild(i).localPosition = new Vector3(0.0f, i * _间距);
            _当前最下层序号 = i;
        }

        _当前最上层序号 = 0;

        _镜头大小 = Launcher._镜头默认大小;
    }

    public virtual void F_镜头移动调用(float 镜头y)
    {
        //如果最下层的进入显示范围，那么把最上层的移到最下层下面

        if (_Tsf_锚点.GetChild(_当前最下层序号 % _Tsf_锚点.childCount).position.y > 镜头y - _镜头大小)
        {
            // Once the bottom child rises past camera y minus _镜头大小, the top child is moved under
            // it; indices map to children modulo childCount, e.g. with 3 children child 0 moves to
            // local y 3 × -15.5 = -46.5.
            _Tsf_锚点.GetChild(_当前最上层序号 % _Tsf_锚点.childCount).localPosition = new Vector3(0.0f, (_当前最下层序号 + 1) * _间距);

            _当前最上层序号 ++ ;
            _当前最下层序号 ++ ;
        }
    }


    public Vector2 F_获得最下层的位置()
    {
        return _Tsf_锚点.GetChild(_当前最下层序号 % _Tsf_锚点.childCount).position;
    }
}
