/*
 * The entrance trigger moves the player to the model's spot, switches them into this mode and
 * hides the model. Leaving through the exit hides it, changes the player's mode and, a frame
 * later, shows a dialog whose callback grants a chest once. Deaths from the death zone are
 * counted, and on disable the end point, teleport point, right boundary and its collider are moved
 * to easier positions once deaths reach _小保底 or _大保底.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_马楼跳跳跳 : MonoBehaviour
{
    public int _宝箱ID;

    public C_触发器 _入口;
    public C_触发器 _出口;

    public Transform _Tsf_Model;

    public PlayerState_马楼跳跳跳_死亡区域 _死亡区域;

    public Transform _Tsf_终点;
    public Transform _Tsf_传送点;
    public Transform _Tsf_右边界;
    public Transform _Tsf_右边界碰撞;


    public Transform _Tsf_默认终点位置;
    public Transform _Tsf_默认传送点位置;
    public Transform _Tsf_默认右边界位置;
    public Transform _Tsf_默认右边界碰撞位置;

    public Transform _Tsf_右边界碰撞简单位置;
    public Transform _Tsf_右边界碰撞简单位置_更简单;

    public int _大保底 = 50;

    public int _小保底 = 25;

    /// <summary>
    /// Nothing here resets this count, so it keeps adding up across enable and disable cycles.
    /// </summary>
    int _本场景中玩家死亡次数;

    private void Start()
    {
        _入口._Enter += (co) =>
        {
            if (co.TryGetComponent(out PlayerController pc))
            {
                pc.F_SetPos(_Tsf_Model.position);

                pc.F_开始马楼跳跳跳();
                _Tsf_Model.gameObject.SetActive(false);

                // The pre-game dialog appears only while F_判断对话(6008) returns false.
                if (!MyDataManager.Instance.F_判断对话(6008))
                {
                    UIManager.Instance.F_触发对话(Enum_对话.凤翅将军_小游戏前对话, null);
                }
            }
        };

        _出口._Exit += (co) =>
        {
            if (co.TryGetComponent(out PlayerController pc))
            {
                // The exit hides itself so it fires once per enable; OnEnable shows it again.
                _出口.gameObject.SetActive(false);
                pc.F_开始下地狱100层();

                StartCoroutine(Cor_延迟对话());
            }
        };

        _死亡区域._Event_玩家死亡 += () =>
        {
            _本场景中玩家死亡次数++;
        };
    }

    IEnumerator Cor_延迟对话()
    {
        yield return null;

        // Only while F_判断对话(6009) is false; F_获得奖励 is the dialog's callback.
        if(!MyDataManager.Instance.F_判断对话(6009))
        UIManager.Instance.F_触发对话(Enum_对话.凤翅将军_小游戏后对话,F_获得奖励);
    }



    public void F_获得奖励()
    {
        // Chest 6001 opens only while _宝箱ID is unmarked, and marking it afterwards makes later
        // calls do nothing.
        if (!MyDataManager.Instance.F_判断宝箱已开启_旧(_宝箱ID))
        {
            GameManager.Instance.F_开箱(6001);

            MyDataManager.Instance.F_打开宝箱_旧(_宝箱ID);
        }
    }
    private void OnEnable()
    {
        // Shows the model and exit again after the entrance and exit handlers hid them.
        _Tsf_Model.gameObject.SetActive(true);
        _出口.gameObject.SetActive(true);

        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_死亡._EventID, F_EventArgs_Player_死亡);
    }

    void F_EventArgs_切换地图_结束(BELTELIO_EventArgs e)
    {

        Debug.LogWarning("1114514".ToString() + ">>马楼跳跳跳");

        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.马楼跳跳跳, true);


        GameManager.Instance._PC.F_开始下地狱100层();

    }


    void F_EventArgs_Player_死亡(BELTELIO_EventArgs e)
    {

    }

    private void OnDisable()
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.马楼跳跳跳, false);

        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_Player_死亡._EventID, F_EventArgs_Player_死亡);

        F_玩家离开();




        // The larger threshold is checked first, so at most one shift applies: 50 or more deaths
        // use the easier position, 25 to 49 the easy one.
        if(_本场景中玩家死亡次数 >= _大保底)
        {
            //大保底

            Vector3 diff = (Vector3)(Vector2)(_Tsf_右边界碰撞简单位置_更简单.position - _Tsf_默认右边界碰撞位置.position);

            // Each target is set from its default plus the shift, so repeated disables don't
            // stack; e.g. default collider x 100 and easier x 80 give -20, moving all four 20
            // left. The Vector2 cast drops any z difference.
            _Tsf_终点.position = _Tsf_默认终点位置.position + diff;
            _Tsf_传送点.position = _Tsf_默认传送点位置.position + diff;
            _Tsf_右边界.position = _Tsf_默认右边界位置.position + diff;
            _Tsf_右边界碰撞.position = _Tsf_默认右边界碰撞位置.position + diff;
        }
        else if (_本场景中玩家死亡次数 >= _小保底)
        {
            //小保底

            Vector3 diff = (Vector3)(Vector2)(_Tsf_右边界碰撞简单位置.position - _Tsf_默认右边界碰撞位置.position);

            // Same shift, taken from the easy position.
            _Tsf_终点.position = _Tsf_默认终点位置.position + diff;
            _Tsf_传送点.position = _Tsf_默认传送点位置.position + diff;
            _Tsf_右边界.position = _Tsf_默认右边界位置.position + diff;
            _Tsf_右边界碰撞.position = _Tsf_默认右边界碰撞位置.position + diff;
        }
    }

    public void F_玩家离开()
    {
        if (CameraController.Instance._由外部控制中)
        {
            CameraController.Instance._由外部控制中 = false;

            Camera camera = CameraController.Instance._Camera;

            camera.transform.DOKill();

            camera.transform.localPosition = new Vector2(0.0f, Launcher._镜头偏移.y);
        }
    }
}
