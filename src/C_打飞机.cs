using BELTELIO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飞机大战: on arrival the player rides the cloud and the bats come; when the time is up the player
/// is held still, the bats fall and the exit door shows.
/// </summary>
public class C_打飞机 : MonoBehaviour
{
    public GameObject _出口;
    public float _剩余时间;
    public EnemyAI_青蝠_飞机 _青蝠_飞机Prefab;
    public List<Transform> _List_Tsf_青蝠位置;

    private void OnEnable()
    {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
    }

    void F_EventArgs_切换地图_结束(BELTELIO_EventArgs e)
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.飞机大战, true);

        GameManager.Instance._PC.F_开始打飞机();

        _出口.SetActive(false);
        // The bats are made on each arrival, as a fallen bat destroys itself.
        foreach (Transform item in _List_Tsf_青蝠位置)
        {
            Instantiate(_青蝠_飞机Prefab, item.position, Quaternion.identity, transform).F_显示();
        }

        _剩余时间 = MyDataManager.Instance._SOData_Player.飞机大战时长;
    }

    private void Update()
    {
        if (_剩余时间 <= 0)
        {
            return;
        }
        _剩余时间 -= Time.deltaTime;
        // Runs once: the time stays at zero or below until the next arrival.
        if (_剩余时间 <= 0)
        {
            GameManager.Instance._PC.F_结束打飞机();
            // The bats die on this exit by their own handler.
            EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.飞机大战, false);
            _出口.SetActive(true);
        }
    }

    private void OnDisable()
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.飞机大战, false);

        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
    }
}
