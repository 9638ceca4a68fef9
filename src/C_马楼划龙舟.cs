/*
 * Runs a timed stage. When the map switch finishes, the camera zooms from orthographic size 3 to
 * 15 over 2.5 s with a horizontal offset of 6, items are laid out along x up to the right
 * boundary, and the timer resets. Update counts the timer down and keeps the collision object
 * under the player at y 0, while LateUpdate keeps the scenery ahead of the camera. Spawned items
 * get this component through F_Init, and F_碰到障碍 and F_碰到桃子 change the remaining time.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class C_马楼划龙舟 : MonoBehaviour
{
    public Transform _Tsf_左边界;
    public Transform _Tsf_右边界;
    float _左边界X;
    float _右边界X;
    public Transform _Tsf_碰撞;
    public Transform _Tsf_场景;
    Transform _Tsf_Player;
    Transform _Tsf_Camera;

    public List<PlayerState_马楼划龙舟_老猴子换船_障碍物> _List_障碍物;

    [Range(0, 1)]
    public float _好东西概率 = 0.15f;

    public List<PlayerState_马楼划龙舟_老猴子换船_障碍物> _List_好东西;

    public Vector2 _障碍物随机距离 = new Vector2(3.0f, 6.0f);
    public Vector2 _障碍物随机Y值 = new Vector2(3.0f, 6.0f);
    public Vector2 _障碍物随机Y值_起点 = new Vector2(15, 25);


    public float _初始时间 = 60;
    public float _桃子时间 = 20;
    public float _障碍物时间 = 10;

    public Text _Text_时间;
    float _m剩余时间;
    public float _剩余时间
    {
        get
        {
            return _m剩余时间; 
        }
        // Every assignment refreshes the label, rounded to whole seconds by F0; at or below zero
        // it shows 0 and kills the player.
        set
        {
            _m剩余时间 = value;
            if (_m剩余时间 <= 0)
            {
                _Text_时间.text = $"时间:0秒";
                GameManager.Instance._PC.F_杀死玩家();
            }
            else
            {
                _Text_时间.text = $"时间:{_m剩余时间:F0}秒";
            }
        }
    }

    public void F_碰到障碍()
    {
        // An obstacle costs _障碍物时间 seconds, 10 by default.
        _剩余时间 -= _障碍物时间;
    }

    public void F_碰到桃子()
    {
        // A peach adds _桃子时间 seconds, 20 by default.
        _剩余时间 += _桃子时间;    
    }


    public void F_Event_成功划船()
    {
        MyDataManager.Instance._Data_SL._成功划船 = true;
    }



    private void OnEnable()
    {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_死亡._EventID, F_EventArgs_Player_死亡);

        _Tsf_Player = GameManager.Instance._PC.transform;
        _Tsf_Camera = Camera.main.transform;

        // The boundary x values are read once here, and LateUpdate maps the camera's x between
        // them.
        _左边界X = _Tsf_左边界.position.x;
        _右边界X = _Tsf_右边界.position.x;
        // Also sets the label; the timer runs from enable and resets again when the map switch
        // finishes.
        _剩余时间 = _初始时间;
    }

 
    void F_EventArgs_切换地图_结束(BELTELIO_EventArgs e)
    {
        Debug.LogWarning("1114514".ToString() + ">>马楼划龙舟");

        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.马楼划龙舟, true);


        GameManager.Instance._PC.F_开始马楼划龙舟();


        Camera camera = CameraController.Instance._Camera;

        camera.orthographicSize = 3.0f;
        CameraController.Instance.F_设置镜头偏移(new Vector2(6.0f, Launcher._镜头偏移.y));
        camera.DOOrthoSize(15.0f, 2.5f);

        CameraController.Instance.F_刷新边界_附带水平偏移(6.0f, 15.0f);


        F_生成障碍物();

        _剩余时间 = _初始时间;
    }

    void F_生成障碍物()
    {

        // The start x comes from _障碍物随机Y值_起点, 15 to 25 by default.
        float curX = UnityEngine.Random.Range(_障碍物随机Y值_起点.x, _障碍物随机Y值_起点.y);

        // One item per step until x reaches the right boundary; a start already past it spawns
        // nothing.
        while (curX < _Tsf_右边界.position.x)
        {
            PlayerState_马楼划龙舟_老猴子换船_障碍物 prefab;
            // Each item is a pickup with chance _好东西概率 (0.15), otherwise an obstacle.
            if(UnityEngine.Random.value < _好东西概率)
            {
                prefab = _List_好东西.GetRandom();
            }
            else
            {
                prefab = _List_障碍物.GetRandom();
            }

            UnityEngine.Vector2 pos = new UnityEngine.Vector2(curX, UnityEngine.Random.Range(_障碍物随机Y值.x, _障碍物随机Y值.y));
            UnityEngine.Object.Instantiate(prefab, pos, Quaternion.identity).F_Init(this);

            // The next item sits 3 to 6 units further right by default.
            curX += UnityEngine.Random.Range(_障碍物随机距离.x, _障碍物随机距离.y);   
        }

    }

    void F_EventArgs_Player_死亡(BELTELIO_EventArgs e)
    {

    }


    private void OnDisable()
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.马楼划龙舟, false);

        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_Player_死亡._EventID, F_EventArgs_Player_死亡);

        F_玩家离开();

    }



    private void Update()
    {
        _剩余时间 -= Time.deltaTime;

        if (_Tsf_Player == null)
        {
            return;
        }

        Vector2 tsf = _Tsf_Player.position;
        // Only the x follows the player; y and z become 0.
        tsf.y = 0;

        _Tsf_碰撞.transform.position = tsf;
    }

    void LateUpdate()
    {
        if (_Tsf_Camera == null)
        {
            return;
        }

        Vector2 pos = _Tsf_Camera.position;
        pos.y = 0;

        // The lead shrinks linearly from 35 units at the left boundary to 5 at the right; e.g.
        // halfway gives 20. InverseLerp clamps, so past the bounds it stays at 35 or 5.
        float progress = Mathf.InverseLerp(_左边界X, _右边界X, pos.x);
        pos.x += Mathf.Lerp(35.0f, 5, progress);

        _Tsf_场景.transform.position = pos;
    }

    public void F_玩家离开()
    {
        // Clearing these stops Update and LateUpdate from moving the collision object and scenery,
        // though the timer keeps ticking.
        _Tsf_Player = null;
        _Tsf_Camera = null;

        // Only when externally controlled: kills the camera's tweens and resets its local
        // position.
        if (CameraController.Instance._由外部控制中)
        {
            CameraController.Instance._由外部控制中 = false;

            Camera camera = CameraController.Instance._Camera;

            camera.transform.DOKill();

            camera.transform.localPosition = new Vector2(0.0f, Launcher._镜头偏移.y);
        }

    }

   

}
