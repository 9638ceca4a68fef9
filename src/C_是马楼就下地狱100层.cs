/*
 * Runs a downward-scrolling platform stage. When the map switch finishes, it resets its counters,
 * initialises the walls, background, death zone and bottom, and lays five platforms below the
 * start point. F_玩家开始下地狱 tweens the camera to the start point and then enables LateUpdate, which
 * scrolls the camera down, passes its y to the other parts and spawns platforms as the camera
 * nears the lowest one. F_生成地板 makes a weighted pick, forces a normal platform after a run of
 * special ones, adds a ranged-enemy platform every few calls and, after a random cap, places the
 * bottom and stops. The camera is held through CameraController's _由外部控制中 flag and released by
 * F_玩家成功下地狱 or F_玩家离开.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;

public class C_是马楼就下地狱100层 : MonoBehaviour
{
    public float _权重Max;

    public float _镜头移动速度 = 3.5f;    
    public Vector2 _随机平台间隔 = new Vector2(3, 5);
    public int _每X平台必定刷新普通平台 = 4;

    /// <summary>
    /// Default only; each map-switch finish replaces it with a random count from _随机刷新平台数量 plus 5.
    /// </summary>
    int _最大平台数量 = 50;

    public Vector2Int _随机刷新平台数量 = new Vector2Int(20, 50); 


    public Vector2Int _随机刷新平台数量_刷新敌人 = new Vector2Int(3, 5);
    /// <summary>
    /// Counts down once per F_生成地板 call; at zero a ranged-enemy platform is added and the count is
    /// drawn again.
    /// </summary>
    int _间隔多少次后刷新敌人;


    

    [Header("第一个为普通平台")]
    public List<C_平台> _List_平台;
    public List<C_平台> _List_平台_远程敌人;

    public float _最下面的普通Y值;

    public C_是马楼就下地狱100层_墙壁 _是马楼就下地狱100层_墙壁;
    public C_是马楼就下地狱100层_背景 _是马楼就下地狱100层_背景;
    public C_是马楼就下地狱100层_死亡区域 _是马楼就下地狱100层_死亡区域;
    public C_是马楼就下地狱100层_底部 _是马楼就下地狱100层_底部;
    public Transform _Tsf_下地狱起点位置;

    Camera _Camera;
    bool _镜头来时向下移动;


    /// <summary>
    /// Length of the current run of weighted picks that were not the normal platform at index 0.
    /// </summary>
    int _当前连续非平台平台数量;

    int _已经生成平台数量;

    bool _停止平台生成;

    /// <summary>
    /// float.MinValue means the camera has no lower limit until F_设置_镜头移动下限 is called.
    /// </summary>
    private float _镜头移动下限 = float.MinValue;

    bool _背景墙壁等可以运动;

    private void OnEnable()
    {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_死亡._EventID, F_EventArgs_Player_死亡);

        _镜头来时向下移动 = false;

        _Camera = CameraController.Instance._Camera;    

        _权重Max = 0;
        // Sum of all weights, the top of the roll used by the weighted pick in F_生成地板.
        foreach (var item in _List_平台)
        {
            _权重Max += item._权重;
        }
    }


    void F_EventArgs_切换地图_结束(BELTELIO_EventArgs e)
    {
        Debug.LogWarning("1114514".ToString() + ">>C_是马楼就下地狱100层");

        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.下地狱100层, true);


        GameManager.Instance._PC.F_开始下地狱100层();

        _是马楼就下地狱100层_墙壁.F_Init();
        _是马楼就下地狱100层_背景.F_Init();
        _是马楼就下地狱100层_死亡区域.F_Init(this, _Tsf_下地狱起点位置.position);
        _是马楼就下地狱100层_底部.F_Init(this);

        _停止平台生成 = false;
        // Integer Random.Range excludes its max, so the defaults 20..50 give 25 to 54 platforms.
        _最大平台数量 = UnityEngine.Random.Range(_随机刷新平台数量.x, _随机刷新平台数量.y)+ 5;
        _已经生成平台数量 = 0;

        _背景墙壁等可以运动 = true;

        _最下面的普通Y值 = _Tsf_下地狱起点位置.position.y;

        // The extra 2 delays the first enemy: with defaults 3..5 it appears on the 5th or 6th
        // call, and later ones every 3 or 4 calls.
        _间隔多少次后刷新敌人 = 2 + UnityEngine.Random.Range(_随机刷新平台数量_刷新敌人.x, _随机刷新平台数量_刷新敌人.y);

        // Three forced normal platforms, then two weighted ones, each a step lower than the last,
        // starting from the start point.
        F_生成地板(true);
        F_生成地板(true);
        F_生成地板(true);

        F_生成地板();
        F_生成地板();
    }



    void F_EventArgs_Player_死亡(BELTELIO_EventArgs e)
    {
        // Stops the scroll and spawning; only the completion of the tween in F_玩家开始下地狱 sets the
        // flag true again.
        _镜头来时向下移动 = false;
    }


    private void OnDisable()
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.下地狱100层, false);

        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_Player_死亡._EventID, F_EventArgs_Player_死亡);

        F_玩家离开();

    }

 



    private void LateUpdate()
    {
        if (_镜头来时向下移动)
        {
            //镜头会不停下移

            Vector3 pos = _Camera.transform.position;
            pos.y -= _镜头移动速度 * Time.deltaTime;
            // The clamp keeps the camera centre at least _镜头默认大小 above _镜头移动下限.
            if(pos.y < _镜头移动下限 + Launcher._镜头默认大小)
            {
                pos.y = _镜头移动下限 + Launcher._镜头默认大小;
            }

            _Camera.transform.position = pos;


            //死亡区域看这里
            _是马楼就下地狱100层_死亡区域.F_镜头移动调用(pos.y);



            // The death zone follows the camera on every frame, but the walls, background and
            // bottom only while this flag holds.
            if (_背景墙壁等可以运动)
            {
                //墙壁看这里
                _是马楼就下地狱100层_墙壁.F_镜头移动调用(pos.y);
                //背景看这里
                _是马楼就下地狱100层_背景.F_镜头移动调用(pos.y);


                // Passed by ref, so this call can clear the flag and stop these three updates on
                // later frames.
                _是马楼就下地狱100层_底部.F_镜头移动调用(pos.y,ref _背景墙壁等可以运动);
            }


            //镜头移动一定量后，继续生成下面的平台

            if(_最下面的普通Y值   >   pos.y - 10.0f)
            {
                // Adds at most one platform per frame while the lowest one sits above a point 10
                // units below the camera; e.g. camera at -20 and lowest at -28 (> -30) spawns
                // another.
                F_生成地板();
            }

        }
    }

    public void F_生成地板(bool 必须是平台地板 = false)
    {
        if (_停止平台生成)
        {
            return;
        }

        // Once the cap is reached, the stop flag turns every later call into a no-op, so the
        // bottom and the death zone's end are set only once.
        if(_已经生成平台数量 >= _最大平台数量)
        {
            //生成到最大数量了，尝试生成终点

            //终点之前最后一层地板 = 游戏最后平台
            _停止平台生成 = true;

            // The bottom goes half the background's _间距 away from the background's lowest segment.
            _是马楼就下地狱100层_底部.F_到达底部(_是马楼就下地狱100层_背景.F_获得最下层的位置().y + _是马楼就下地狱100层_背景._间距/2.0f);
            _是马楼就下地狱100层_死亡区域.F_到达底部();

            return;
        }



        // With the defaults, each platform lies 3 to 5 units below the previous one.
        _最下面的普通Y值 -= UnityEngine.Random.Range(_随机平台间隔.x, _随机平台间隔.y);



        // Integer Range excludes 7, so x is a whole number from -7 to 6.
        Vector2 pos = new Vector2(UnityEngine.Random.Range(-7, 7), _最下面的普通Y值);

        float rM = UnityEngine.Random.Range(0.0f, _权重Max);


        // After _每X平台必定刷新普通平台 special platforms in a row (4 by default), this call is forced to
        // the normal platform.
        if (_当前连续非平台平台数量 >= _每X平台必定刷新普通平台)
        {
            必须是平台地板 = true;

            _当前连续非平台平台数量 = 0;
        }



        //间隔几次后，刷新远程敌人
        _间隔多少次后刷新敌人--;

        if (_间隔多少次后刷新敌人 <= 0)
        {
            _间隔多少次后刷新敌人 = UnityEngine.Random.Range(_随机刷新平台数量_刷新敌人.x, _随机刷新平台数量_刷新敌人.y);


            Vector2 posEnemy = pos;
            // Shifts 5 to 8 units left or right, and a result beyond ±7 wraps by 14, e.g. 4 + 6 =
            // 10 becomes -4, so the enemy stays within -7..7.
            posEnemy.x += UnityEngine.Random.Range(5, 9) * (UnityEngine.Random.value < 0.5f ? 1 : -1);
            if(posEnemy.x < -7.0f)
            {
                posEnemy.x += 14;
            }

            if(posEnemy.x > 7.0f)
            {
                posEnemy.x -= 14;
            }

            posEnemy.y += UnityEngine.Random.Range(-1.75f, 1.75f);

            // Enemy platforms are not counted toward _最大平台数量 and don't change the run counter.
            GameObject obj = Instantiate(_List_平台_远程敌人[UnityEngine.Random.Range(0, _List_平台_远程敌人.Count)].gameObject, posEnemy, Quaternion.identity);
        }






        if (必须是平台地板)
        {
            GameObject obj = Instantiate(_List_平台[0].gameObject, pos, Quaternion.identity);
            _当前连续非平台平台数量 = 0;
        }
        else
        {
            int index = 0;
            int curIndex;
            // Subtracts weights in turn until the roll falls inside one; e.g. weights 100, 50, 50
            // and a roll of 130: 130 ≥ 100 leaves 30, and 30 < 50 picks index 1.
            while(true)
            {
                curIndex = index++ % _List_平台.Count;

                float curW2 = _List_平台[curIndex]._权重;

                if (rM < curW2)
                {
                    break;
                }
                else
                {
                    rM -= curW2;
                }
            }


            // Drawing index 0 by weight also ends a run of special platforms.
            if (curIndex == 0)
            {
                _当前连续非平台平台数量 = 0;
            }
            else
            {
                _当前连续非平台平台数量++;
            }

            GameObject obj = Instantiate(_List_平台[curIndex].gameObject, pos, Quaternion.identity);
        }


        _已经生成平台数量++;
    }


    public void F_玩家开始下地狱()
    {
        // Keeps the camera away from CameraController until F_玩家成功下地狱 or F_玩家离开 hands it back.
        CameraController.Instance._由外部控制中 = true;

        Camera camera = CameraController.Instance._Camera;

        // The duration is the distance at 4.5 units per second, with a linear ease for constant
        // speed; e.g. 9 units take 2 seconds.
        float time = Vector2.Distance(camera.transform.position, _Tsf_下地狱起点位置.position) / 4.5f;
        camera.transform.DOMove(_Tsf_下地狱起点位置.position, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            _镜头来时向下移动 = true;


            _是马楼就下地狱100层_死亡区域.F_开始下地狱();
        });
    }

    public void F_玩家成功下地狱()
    {
        // Guarded by the flag, so a call after control was already released does nothing.
        if (CameraController.Instance._由外部控制中)
        {
            Camera camera = CameraController.Instance._Camera;

            // Moves the follow anchor to the camera's x and to its y minus the offset, puts the
            // camera back at local (0, offset y), then returns control with a 1.5 follow time.
            Vector3 pos = CameraController.Instance._Tsf_CameraPos.position;
            pos.x = camera.transform.position.x;
            pos.y = camera.transform.position.y - Launcher._镜头偏移.y;
            CameraController.Instance._Tsf_CameraPos.position = pos;

            camera.transform.localPosition = new Vector2(0.0f, Launcher._镜头偏移.y);

            CameraController.Instance._由外部控制中 = false;

            CameraController.Instance.F_设置补间跟随时间(1.5f);
        }
    }

    public void F_玩家离开()
    {
        if (CameraController.Instance._由外部控制中)
        {
            CameraController.Instance._由外部控制中 = false;

            Camera camera = CameraController.Instance._Camera;

            // Kills the DOMove from F_玩家开始下地狱 so its OnComplete cannot restart scrolling.
            camera.transform.DOKill();

            camera.transform.localPosition = new Vector2(0.0f, Launcher._镜头偏移.y);
        }
    }

    public void F_停止背景墙壁等移动()
    {
        // Clearing this flag halts all of LateUpdate: camera scroll, death zone, walls, background
        // and spawning.
        _镜头来时向下移动 = false;
    }

    public void F_恢复玩家视野()
    {
        _镜头来时向下移动 = false;
        F_玩家成功下地狱();
    }


    /// <summary>
    /// Sets the camera's vertical bounds from val to val + 2 × _镜头默认大小, in step with the scroll
    /// clamp in LateUpdate.
    /// </summary>
    public void F_设置_镜头移动下限( float val)
    {
        _镜头移动下限 = val;
        CameraController.Instance.F_更新上下边界(val + Launcher._镜头默认大小 * 2.0f, val);
    }
}
