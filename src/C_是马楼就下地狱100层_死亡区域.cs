/*
 * A pair of hazards above and below that track the camera's y. F_Init places them, kills old
 * tweens, resets their local y to +15 and -15, hides the upper one and activates the lower one.
 * F_开始下地狱 shows the upper one and eases both to ±9.5 over 1.5 s. F_到达底部 eases the lower one to -25
 * and then hides it.
 */
using DG.Tweening;
using UnityEngine;

public class C_是马楼就下地狱100层_死亡区域 : MonoBehaviour
{
    /// <summary>
    /// A shared duration for all three tweens.
    /// </summary>
    float _开始时进入所需时间 = 1.5f;
    public Transform _Tsf_上;
    public Transform _Tsf_下;

    C_是马楼就下地狱100层 _是马楼就下地狱100层;
    public C_是马楼就下地狱100层_死亡区域_下 _是马楼就下地狱100层_死亡区域_下;
    public void F_Init(C_是马楼就下地狱100层 是马楼就下地狱100层, Vector2 pos)
    {
        this.transform.position = pos;
        _是马楼就下地狱100层 = 是马楼就下地狱100层;

        // Stops tweens from a previous run before positions are reset, so an old tween cannot keep
        // moving the hazards.
        _Tsf_上.DOKill();
        _Tsf_下.DOKill();
        _Tsf_上.localPosition = new(0, 15, 0);
        _Tsf_下.localPosition = new(0, -15, 0);

        _Tsf_上.gameObject.SetActive(false);
        _Tsf_下.gameObject.SetActive(false);

        _是马楼就下地狱100层_死亡区域_下.F_Init(是马楼就下地狱100层);

        _Tsf_下.gameObject.SetActive(true);//下面的这个死亡平台一开始是活跃的
    }
    public void F_开始下地狱()
    {
        _Tsf_上.gameObject.SetActive(true);
        _Tsf_上.DOLocalMoveY(9.5f, _开始时进入所需时间).SetEase(Ease.InQuad);
        _Tsf_下.DOLocalMoveY(-9.5f, _开始时进入所需时间).SetEase(Ease.InQuad);
    }
    //这个死亡区域要跟随镜头
    public void F_镜头移动调用(float 镜头y)
    {
        // Only y is replaced; x and z stay put.
        Vector3 v = this.transform.position;
        v.y = 镜头y;
        this.transform.position = v;
    }
    //到达底部，下方死亡区域移走
    public void F_到达底部()
    {
        _Tsf_下.DOLocalMoveY(-25, _开始时进入所需时间)
            .SetEase(Ease.InQuad)
            .OnComplete(() =>
            {
                _Tsf_下.gameObject.SetActive(false);
            });
    }
}
