/*
 * The bottom marker of the descent. F_Init hides it. F_到达底部 shows it at x=0 and the given y, and
 * passes the camera-edge child's y to the owner as the camera's lower limit. The owner calls
 * F_镜头移动调用 on camera moves; once the bottom is reached, this may clear the ref flag that lets
 * walls move. A player touching the bottom restores the view and spins the player.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class C_是马楼就下地狱100层_底部 : MonoBehaviour
{
    /// <summary>
    /// Stays false until F_到达底部, so camera calls do nothing before then.
    /// </summary>
    bool _到达底部;
    C_是马楼就下地狱100层 _是马楼就下地狱100层;
    public Transform _Tsf_摄像机下边缘;
    public void F_Init(C_是马楼就下地狱100层 是马楼就下地狱100层)
    {
        _是马楼就下地狱100层 = 是马楼就下地狱100层;
        _到达底部 = false;
        this.gameObject.SetActive(false);//隐藏
    }
    //到达底部时调用:设置位置
    public void F_到达底部(float posY)
    {
        _到达底部 = true;
        this.gameObject.SetActive(true);
        this.transform.position = new Vector2(0, posY);

        _是马楼就下地狱100层.F_设置_镜头移动下限(_Tsf_摄像机下边缘.position.y);//并且设置C_是马楼就下地狱100层的镜头下限值
    }
    //由C_是马楼就下地狱100层调用
    public void F_镜头移动调用(float 镜头y, ref bool _背景墙壁等可以运动)
    {
        // The flag is only ever cleared here, never set back to true.
        if (_到达底部)
        {
            if (_背景墙壁等可以运动)//墙壁还能移动
            {
                // Example: default size 5 and bottom at y=-100. Camera y -94 gives -99 > -100,
                // which stops the walls; camera y -96 gives -101, which does not.
                if (镜头y - Launcher._镜头默认大小 > this.transform.position.y)
                {
                    //停下墙壁

                    _背景墙壁等可以运动 = false;
                }
            }

        }
    }






    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Requires layer 3, the Player tag and a PlayerController component.
        if (collision.gameObject.layer == 3 && collision.gameObject.CompareTag("Player") && collision.gameObject.TryGetComponent<PlayerController>(out PlayerController player))
        {
            _是马楼就下地狱100层.F_恢复玩家视野();

            Debug.LogError("C_是马楼就下地狱100层_底部: F_地狱100层中让玩家转起来");
            GameManager.Instance._PC.F_地狱100层中让玩家转起来();
        }
    }
}
