/*
 * Moves the camera rig in LateUpdate to follow the player, clamped to limits derived from the room
 * edges minus half the orthographic view. The F_刷新边界 and F_更新 methods turn world edges into
 * rig-position limits. F_检测边界是否固定 then locks an axis to its midpoint when the room is no larger
 * than the view on that axis. An optional timed lerp smooths jumps after a bound change, and
 * _由外部控制中 suspends following. The clamped follow x is broadcast through _On_LateUpdate, while
 * shake and zoom tweens act on the camera under the rig.
 */
using DG.Tweening;
using BELTELIO;
using System;
using UnityEngine;

/// <summary>
/// 镜头处理。
/// 用来管理镜头层移动速度
/// </summary>
public class CameraController : BELTELIO.BELTELIO_MonoSingleton<CameraController> {
    public Transform _Tsf_Player;
    public Transform _Tsf_CameraPos;
    public Camera _Camera;
    public bool _水平保持中间;
    public bool _垂直保持0;
    /// <summary>
    /// These are limits for the rig position, already inset by half the view. The Y pair also
    /// subtracts Launcher._镜头偏移.y.
    /// </summary>
    float _CameraMaxX; // 相机可达最大X.    
    float _CameraMinX; // 相机可达最小X.
    float _CameraMaxY; // 相机可达最大Y.    
    float _CameraMinY; // 相机可达最小Y.
    Vector2 _镜头偏移 = Vector2.zero;
    /// <summary>
    /// Raw room edges in world units, kept so the parameterless refresh can recompute the limits
    /// after a size change.
    /// </summary>
    float _左边界X = 0;
    float _右边界X = 0;
    float _上边界Y = 0;
    float _下边界Y = 0;
    void Start() {
        _Camera = Camera.main;
        // Killing tweens first stops a running zoom or shake from overwriting the restored default
        // size.
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_开始._EventID, (BELTELIO_EventArgs args) => {   //每次切换地图之前，都重置摄像机尺寸
            DOTween.Kill(_Camera);
            _Camera.orthographicSize = Launcher._镜头默认大小;
        });
        F_重置镜头偏移();
    }
    public void F_重置镜头偏移() {
        _镜头偏移 = new Vector2(0, Launcher._镜头偏移.y);
        _Camera.transform.localPosition = _镜头偏移;
    }
    public void F_设置镜头偏移(Vector2 offset) {
        _镜头偏移 = offset;
        _Camera.transform.localPosition = _镜头偏移;
    }
    public void F_屏幕震动(float 持续时间 = 0.5f, float 震动幅度 = 0.1f, int 震动频率 = 10, bool 淡入淡出 = true) {
        if (_Camera != null) {
            DOTween.Kill(_Camera);
            // Snapping back to the stored offset before shaking keeps repeated shakes from
            // drifting the camera away from it.
            _Camera.transform.localPosition = _镜头偏移;
            _Camera.DOShakePosition(持续时间, 震动幅度, 震动频率, 90f, 淡入淡出, ShakeRandomnessMode.Full);
        }
    }
    /// <summary>
    /// 屏幕放大一下。缩小使用负数
    /// </summary>
    public void F_屏幕缩放_闪一下(float 持续时间 = 0.5f, float 缩放幅度 = 1f) {
        if (_Camera != null) {
            float a = _Camera.orthographicSize;
            // The size a is captured first so the second half tweens back to it. For example, size
            // 5 with amplitude 1 zooms to 4 and then returns to 5.
            _Camera.DOOrthoSize(a - 缩放幅度, 持续时间 / 2f).OnComplete(() => _Camera.DOOrthoSize(a, 持续时间 / 2f));
        }
    }

    /// <summary>
    /// 场景变化时刷新 相机运动边界。从场景布局内的定位对象获取即可。camera高度 默认是负数时 就是相机的正交视野
    /// </summary>
    public void F_刷新边界(Vector2 左边界X, Vector2 右边界X, Vector2 上边界Y, Vector2 下边界Y, float camera高度 = -1) {
        Debug.LogError("F_刷新边界");
        this._左边界X = 左边界X.x;
        this._右边界X = 右边界X.x;
        this._上边界Y = 上边界Y.y;
        this._下边界Y = 下边界Y.y;
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        // The camera sits above the rig by the offset, so the rig's limit drops by it. For
        // example, bottom edge 0, height 5 and offset y 1 give min Y 4. Half width is height times
        // aspect: 5 × 16/9 ≈ 8.9.
        _CameraMinY = 下边界Y.y + camera高度 - Launcher._镜头偏移.y;
        _CameraMaxY = 上边界Y.y - camera高度 - Launcher._镜头偏移.y;
        float 视口宽度的一半 = camera高度 * _Camera.aspect;
        _CameraMinX = 左边界X.x + 视口宽度的一半;
        _CameraMaxX = 右边界X.x - 视口宽度的一半;
        F_检测边界是否固定();
        // Clearing both flags cancels any pending lerp and hands control back to player following.
        _启动补间跟随 = false;
        _由外部控制中 = false;
    }
    /// <summary>
    /// 场景变化时刷新 相机运动边界。直接使用已保存的边界值。camera高度 默认是负数时 就是相机的正交视野
    /// </summary>
    public void F_刷新边界(float camera高度 = -1) {
        // Reuses the stored edges with the same formulas as the overload above, for example after
        // the orthographic size has changed.
        Debug.LogError("F_刷新边界");
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        _CameraMinY = _下边界Y + camera高度 - Launcher._镜头偏移.y;
        _CameraMaxY = _上边界Y - camera高度 - Launcher._镜头偏移.y;
        float 视口宽度的一半 = camera高度 * _Camera.aspect;
        _CameraMinX = _左边界X + 视口宽度的一半;
        _CameraMaxX = _右边界X - 视口宽度的一半;
        F_检测边界是否固定();
        _启动补间跟随 = false;
        _由外部控制中 = false;
    }
    /// <summary>
    /// 场景变化时刷新 相机运动边界。直接使用已保存的边界值。camera高度 默认是负数时 就是相机的正交视野
    /// </summary>
    public void F_刷新边界_附带水平偏移(float 水平偏移, float camera高度 = -1) {
        Debug.LogError("F_刷新边界");
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        _CameraMinY = _下边界Y + camera高度 - Launcher._镜头偏移.y;
        _CameraMaxY = _上边界Y - camera高度 - Launcher._镜头偏移.y;
        float 视口宽度的一半 = camera高度 * _Camera.aspect;
        // Both X limits shift by minus 水平偏移. For example, a shift of 2 turns limits 10..30 into
        // 8..28.
        _CameraMinX = _左边界X + 视口宽度的一半 - 水平偏移;
        _CameraMaxX = _右边界X - 视口宽度的一半 - 水平偏移;
        F_检测边界是否固定();
        _启动补间跟随 = false;
        _由外部控制中 = false;
    }
    /// <summary>
    /// 内部刷新相机边界用。
    /// 判断是否是勇士平行房间的 x坐标不变房间，两个条件都满足是平行房间，否则是 y坐标不变的房间
    /// </summary>
    public void F_检测边界是否固定(float camera高度 = -1) {
        // An axis is locked when its limits meet or cross, meaning the room is no larger than the
        // view on it. The rig is then moved at once to that midpoint at z -15, and the matching
        // flag makes LateUpdate hold it there.
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        float 屏幕横纵比 = _Camera.aspect;
        float _镜头可点移动的距离 = _CameraMaxY - _CameraMinY;
        _垂直保持0 = false;
        if (_镜头可点移动的距离 <= 0) {  // 竖版房间
            _垂直保持0 = true;
            Vector3 apos = _Tsf_CameraPos.position;
            apos.z = -15;
            apos.y = (_CameraMinY + _CameraMaxY) / 2 - Launcher._镜头偏移.y;
            _Tsf_CameraPos.position = apos;
        }
        float _镜头可点移动的距离2 = _CameraMaxX - _CameraMinX;
        _水平保持中间 = false;
        if (_镜头可点移动的距离2 <= 0) {  // 横版房间
            _水平保持中间 = true;
            Vector3 apos = _Tsf_CameraPos.position;
            apos.z = -15;
            apos.x = (_CameraMinX + _CameraMaxX) / 2;
            _Tsf_CameraPos.position = apos;
        }
    }
    /// <summary>
    /// 更新相机边界。
    /// 不传camera高度 时，需要camera高度 有值，Awake之前调用【ctrl g】
    /// 【更新时 记录过场数据使用】 必须在修改相机边界前，记录当时的相机x也存储起来。time=0时需要调整相机的位置
    /// </summary>
    public void F_更新上边界(float 上边界Y, float time = -1, float camera高度 = -1) {
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        this._上边界Y = 上边界Y;

        float 屏幕横纵比 = _Camera.aspect;
        _CameraMaxY = 上边界Y - camera高度 - Launcher._镜头偏移.y;
        F_检测边界是否固定();
        // Only durations above 0.1 start a lerp. With shorter ones, the next LateUpdate snaps
        // straight to the new limit.
        if (time > 0.1f) {
            F_设置补间跟随时间(time);
        }
    }
    /// <summary>
    /// 更新相机边界。
    /// 不传camera高度 时，需要camera高度 有值，Awake之前调用【ctrl g】
    /// 【更新时 记录过场数据使用】 必须在修改相机边界前，记录当时的相机x也存储起来。time=0时需要调整相机的位置
    /// </summary>
    public void F_更新下边界(float 下边界Y, float time = -1, float camera高度 = -1) {
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        this._下边界Y = 下边界Y;

        float 屏幕横纵比 = _Camera.aspect;
        _CameraMinY = 下边界Y + camera高度 - Launcher._镜头偏移.y;
        F_检测边界是否固定();
        if (time > 0.1f) {
            F_设置补间跟随时间(time);
        }
    }
    /// <summary>
    /// 更新相机边界
    /// 不传camera高度 时，需要camera高度 有值，Awake之前调用【ctrl g】
    ///【更新时 记录过场数据使用】 必须在修改相机边界前，记录当时的相机x也存储起来。time=0时需要调整相机的位置
    /// </summary>
    public void F_更新左边界(float 左边界X, float time = -1, float camera高度 = -1) {
        Debug.LogError("F_更新左边界");
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        this._左边界X = 左边界X;

        float 视口宽度的一半 = camera高度 * _Camera.aspect;
        _CameraMinX = 左边界X + 视口宽度的一半;
        F_检测边界是否固定();
        if (time > 0.1f) {
            F_设置补间跟随时间(time);
        }
    }
    /// <summary>
    /// 更新相机边界
    /// 不传camera高度 时，需要camera高度 有值，Awake之前调用【ctrl g】
    /// 【更新时 记录过场数据使用】 必须在修改相机边界前，记录当时的相机x也存储起来。time=0时需要调整相机的位置
    /// </summary>
    public void F_更新右边界(float 右边界X, float time = -1, float camera高度 = -1) {
        Debug.LogError("F_更新右边界");
        if (camera高度 < 0) {
            camera高度 = _Camera.orthographicSize;
        }
        this._右边界X = 右边界X;
        float 视口宽度的一半 = camera高度 * _Camera.aspect;
        _CameraMaxX = 右边界X - 视口宽度的一半;
        F_检测边界是否固定();
        if (time > 0.1f) {
            F_设置补间跟随时间(time);
        }
    }
    /// <summary>
    /// Unlike the other setters, this does not re-run F_检测边界是否固定, so axis locks stay as they were
    /// until the next refresh.
    /// </summary>
    public void F_更新上下边界(float 上边界Y, float 下边界Y) {
        float a = _Camera.orthographicSize;
        _CameraMinY = 下边界Y + a - Launcher._镜头偏移.y;
        _CameraMaxY = 上边界Y - a - Launcher._镜头偏移.y;
        this._上边界Y = 上边界Y;
        this._下边界Y = 下边界Y;
    }
    private bool _启动补间跟随 = false;
    private float _启动补间跟随Time = 0;
    private float _启动补间跟随Timer = 0;

    /// <summary>
    /// 相机 插值跟随的时间
    /// </summary>
    public void F_设置补间跟随时间(float time) {
        // A lerp already running keeps its original duration, and further requests are ignored
        // until it ends.
        if (_启动补间跟随) {
            return;
        }
        _启动补间跟随 = true;
        _启动补间跟随Time = time;
        _启动补间跟随Timer = 0;
    }
    /// <summary>
    /// While true, LateUpdate leaves the rig alone so other code can move it. Each F_刷新边界 variant
    /// clears it.
    /// </summary>
    public bool _由外部控制中 = false;
    private void LateUpdate() {
        if (_由外部控制中) {
            return;
        }
        // The player may not exist yet. Its transform is fetched from GameManager, and following
        // starts on the next frame.
        if (_Tsf_Player == null) {
            PlayerController pc = GameManager.Instance._PC;
            if (pc != null) {
                _Tsf_Player = pc.transform;
            }
            return;
        }
        float x = 0, y = 0;
        x = 0;
        y = -Launcher._镜头偏移.y;
        if (_水平保持中间) {
            x = (_CameraMinX + _CameraMaxX) / 2;
        } else {
            x = _Tsf_Player.position.x;
            if (x < _CameraMinX) { //// stage left
                x = _CameraMinX;
            } else if (x > _CameraMaxX) { // stage right
                x = _CameraMaxX;
            }
            // Only a followed horizontal axis broadcasts its clamped x. A horizontally locked room
            // sends nothing, so listeners keep their last positions.
            _On_LateUpdate(x);
        }

        if (_垂直保持0) {
            y = (_CameraMinY + _CameraMaxY) / 2;
        } else {
            y = _Tsf_Player.position.y;
            if (y < _CameraMinY) { // stage Bottom
                y = _CameraMinY;
            } else if (y > _CameraMaxY) { // stage top
                y = _CameraMaxY;
            }
        }
        if (_启动补间跟随) {
            _启动补间跟随Timer += Time.deltaTime;
            if (_启动补间跟随Timer >= _启动补间跟随Time) {
                _启动补间跟随 = false;
            }
            // The lerp factor grows with elapsed time. Halfway through at 60 fps it is 0.5 × 60 ×
            // 1/60 = 0.5, and it reaches a full snap near the end.
            _Tsf_CameraPos.position = Vector3.Lerp(_Tsf_CameraPos.position, new Vector3(x, y, -15), (_启动补间跟随Timer / _启动补间跟随Time) * 60 * Time.deltaTime);
        } else {
            _Tsf_CameraPos.position = new Vector3(x, y, -15);
        }
    }
    public event Action<float> _On_LateUpdate = (a) => {

    };
} 
