using BELTELIO;
using UnityEngine;

/// <summary>
/// 飞机大战: on arrival the player rides the cloud; when the time is up the player is held still,
/// the bats fall and the exit door shows.
/// </summary>
public class C_打飞机 : MonoBehaviour
{
    public GameObject _出口;
    public float _剩余时间;

    private void OnEnable()
    {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束);
    }

    void F_EventArgs_切换地图_结束(BELTELIO_EventArgs e)
    {
        EventArgs_特殊场景.Trigger(EventArgs_特殊场景.Type_EventArgs_特殊场景.飞机大战, true);

        GameManager.Instance._PC.F_开始打飞机();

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
