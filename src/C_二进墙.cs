/*
 * A one-way wall that moves a camera bound once a layer-3 object has passed to the wall's closed
 * side. OnCollisionExit2D compares where the object ends up with the wall's own position. With no
 * boss spawner registered, it moves the camera bound straight to the anchor. Once F_接收_Boss生成器 has
 * stored a spawner, it calls that spawner's F_关闭二进墙 instead. F_Boss死亡 restores the current map's
 * bounds and hides the wall, while F_Boss已死亡 only hides it.
 */
using UnityEngine;

public class C_二进墙 : MonoBehaviour
{
    /// <summary>
    /// Tween duration in seconds, used for every camera bound update and for the follow time set in
    /// F_Boss死亡.
    /// </summary>
    public float _镜头补间时间 = 1;

    [Header("只有--左开右闭")]
    public Transform _Tsf_更新边界锚点;//只能通过[测试过了]
    public enum Enum_二进墙类型
    {
        左开右闭, //从左向右走
        左闭右开, //左边封闭，右边打开
        上开下闭, //下边封闭，上边打开
        上闭下开,
    }
    /// <summary>
    /// Chooses the axis, the side an object must end on, and which camera bound (left, right, top
    /// or bottom) is moved.
    /// </summary>
    public Enum_二进墙类型 _Enum_二进墙类型;

    C_Boss生成器 _C_Boss生成器;
    /// <summary>
    /// Activates the wall and stores the spawner, so later collision exits go to the spawner
    /// instead of moving the camera.
    /// </summary>
    public void F_接收_Boss生成器(C_Boss生成器 c_Boss生成器)
    {
        this.gameObject.SetActive(true);
        _C_Boss生成器 = c_Boss生成器;
    }
    /// <summary>
    /// Applies this wall's bound at once with no side test: left-open moves the left bound,
    /// left-closed the right, up-open the top, up-closed the bottom.
    /// </summary>
    public void F_关闭二进墙()
    {
        switch (_Enum_二进墙类型)
        {
            default:
                break;
            case Enum_二进墙类型.左开右闭:
                CameraController.Instance.F_更新左边界(_Tsf_更新边界锚点.position.x, _镜头补间时间);
                break;
            case Enum_二进墙类型.左闭右开:
                CameraController.Instance.F_更新右边界(_Tsf_更新边界锚点.position.x, _镜头补间时间);
                Debug.LogError("更新了没啊");
                break;
            case Enum_二进墙类型.上开下闭:
                CameraController.Instance.F_更新上边界(_Tsf_更新边界锚点.position.y, _镜头补间时间);
                break;
            case Enum_二进墙类型.上闭下开:
                CameraController.Instance.F_更新下边界(_Tsf_更新边界锚点.position.y, _镜头补间时间);
                break;
        }


    }


    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            Debug.LogError(@$"C_二进墙>>_C_Boss生成器>>{_C_Boss生成器}");
            // Null until F_接收_Boss生成器 has run.
            if (_C_Boss生成器 == null)
            {
                switch (_Enum_二进墙类型)
                {
                    default:
                        break;
                    case Enum_二进墙类型.左开右闭://从左向右走
                        // Example: wall at x=10. An object that leaves at x=11 has crossed to the
                        // right, so the left bound jumps to the anchor x. Leaving at x=9 changes
                        // nothing.
                        if (collision.transform.position.x > this.transform.position.x)
                        {
                            CameraController.Instance.F_更新左边界(_Tsf_更新边界锚点.position.x, _镜头补间时间);
                        }
                        break;
                    case Enum_二进墙类型.左闭右开:
                        if (collision.transform.position.x < this.transform.position.x)
                        {
                            CameraController.Instance.F_更新右边界(_Tsf_更新边界锚点.position.x, _镜头补间时间);
                        }
                        break;
                    case Enum_二进墙类型.上开下闭:
                        // This type passes when the object ends below the wall, and up-closed
                        // passes when it ends above.
                        if (collision.transform.position.y < this.transform.position.y)
                        {
                            CameraController.Instance.F_更新上边界(_Tsf_更新边界锚点.position.y, _镜头补间时间);
                        }
                        break;
                    case Enum_二进墙类型.上闭下开:
                        if (collision.transform.position.y > this.transform.position.y)
                        {
                            CameraController.Instance.F_更新下边界(_Tsf_更新边界锚点.position.y, _镜头补间时间);
                        }
                        break;
                }
            }
            else
            {
                switch (_Enum_二进墙类型)
                {
                    default:
                        break;
                    case Enum_二进墙类型.左开右闭://从左向右走
                        // These are the same side tests as the branch above, but the spawner
                        // decides what happens next.
                        if (collision.transform.position.x > this.transform.position.x)
                        {
                            _C_Boss生成器.F_关闭二进墙();
                        }
                        break;
                    case Enum_二进墙类型.左闭右开:
                        if (collision.transform.position.x < this.transform.position.x)
                        {
                            _C_Boss生成器.F_关闭二进墙();
                        }
                        break;
                    case Enum_二进墙类型.上开下闭:
                        if (collision.transform.position.y < this.transform.position.y)
                        {
                            _C_Boss生成器.F_关闭二进墙();
                        }
                        break;
                    case Enum_二进墙类型.上闭下开:
                        if (collision.transform.position.y > this.transform.position.y)
                        {
                            _C_Boss生成器.F_关闭二进墙();
                        }
                        break;
                }
            }

        }
    }







    public void F_生成Boss()
    {
        this.gameObject.SetActive(true);
    }

    public void F_Boss死亡()
    {
        // Restores the bounds of the map returned by MapManager, sets the camera follow tween
        // time, then hides the wall.
        MapManager.Instance.F_得到当前地图().F_更新边界();
        CameraController.Instance.F_设置补间跟随时间(_镜头补间时间);
        this.gameObject.SetActive(false);
    }

    public void F_Boss已死亡()
    {
        // Hides the wall without touching the camera.
        this.gameObject.SetActive(false);

    }
    
}
