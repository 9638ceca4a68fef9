/*
 * Drops fireballs around the player while active, and each one spawns a damage hit where it lands.
 * Awake takes the player, attack power and the volley interval from shared game state. F_显示 hides
 * the object if the boss is already recorded as defeated; otherwise it shows the object and starts
 * the endless volley loop. Each fireball flies in along the line from the launch point to its
 * target.
 */
using UnityEngine;
using BELTELIO;
using System.Collections;

public class C_火焰山_天降火球 : MonoBehaviour, IEnemy {
    public Transform _Tsf_Player;
    public Enum_Enemy _BossName;
    /// <summary>
    /// 发射火球的点
    /// </summary>
    public Transform _Tsf_发射点;
    public Transform _Tsf_进入高度;
    /// <summary>
    /// Range in seconds between volleys. Awake overwrites both ends from the base stats.
    /// </summary>
    private Vector2 _发射间隔 = new Vector2(3, 5);
    /// <summary>
    /// Volley size bounds. The integer Random.Range excludes its upper bound, so each volley has 4
    /// or 5 fireballs.
    /// </summary>
    private Vector2Int _发射数量 = new Vector2Int(4, 6);
    /// <summary>
    /// 定位火球在以 _Tsf_Player 为圆心，定位半径 为半径的圆形范围内
    /// </summary>
    private float _定位半径 = 5;
    public Enemy_火焰山_天降火球特效 _火焰弹_Prefab;
    public C_攻击判断 _火焰弹爆炸伤害_Prefab;
    private float _Atk;

    private void Awake() {
        _Tsf_Player = GameManager.Instance._PC.transform;
        DataInfo_Enemy基础数值 基础数值 = MyDataManager.Instance._SOData_Enemy.F_基础数值((int)_BossName);
        _Atk = 基础数值._攻击力;
        _发射间隔.x = 基础数值._站立时间_x + 基础数值._追击时间_x;
        _发射间隔.y = 基础数值._站立时间_y + 基础数值._追击时间_y;
    }
    public void F_显示()
    {
        //默认主页
        if (_BossName == Enum_Enemy.NULL)
        {
            gameObject.SetActive(true);
            F_启动火炮();
            return;
        }
        if (MyDataManager.Instance.F_判断Boss是否已经击败((int)_BossName))
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        F_启动火炮();
    }
    void F_启动火炮() {
        StartCoroutine(Cor_启动火炮());
    }

    IEnumerator Cor_启动火炮() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(_发射间隔.x, _发射间隔.y));
            StartCoroutine(Cor_发射火炮());
        }
    }
    IEnumerator Cor_发射火炮() {
        int ranCount = Random.Range(_发射数量.x, _发射数量.y);
        for (int i = 0; i < ranCount; i++) {
            Vector2 目标位置 = _Tsf_Player.position;
            // The offset points in a random direction with a length between 0.5 and _定位半径. Its
            // vertical part is then squashed to 60%, so the spread forms an ellipse.
            Vector2 ran = Random.insideUnitCircle * Random.Range(0.5f, _定位半径);
            ran.y *= 0.6f;
            目标位置 += ran;

            //计算斜率
            float slope = (目标位置.y - _Tsf_发射点.position.y) / (目标位置.x - _Tsf_发射点.position.x);
            // Extends the launch-point-to-target line up to the entry height's y. For example,
            // launch (0,0) and target (4,-8) give slope -2, so entry y 10 gives x = 0 + 10 / -2 =
            // -5.
            float xEntry = _Tsf_发射点.position.x + (_Tsf_进入高度.position.y - _Tsf_发射点.position.y) / slope; // 计算延长线与进入高度的交点
            Vector2 发射坐标 = new Vector2(xEntry, _Tsf_进入高度.position.y);

            //发射
            Enemy_火焰山_天降火球特效 天降火焰弹 = GameObject.Instantiate(_火焰弹_Prefab, 目标位置, Quaternion.identity);
            天降火焰弹.F_Init_生成(目标位置, 发射坐标, null);
            天降火焰弹.F_发射_结束后销毁(() =>
            {
                // The hit spawns only if the fireball object still exists when its end callback
                // runs.
                if (天降火焰弹 != null && 天降火焰弹.gameObject != null)
                {
                    C_攻击判断 攻击判断 = Instantiate(_火焰弹爆炸伤害_Prefab, 目标位置, Quaternion.identity);
                    攻击判断._伤害 = _Atk;
                }
            });

            yield return new WaitForSeconds(Random.Range(0.1f, 0.35f));
        }

    }

    public void F_重置() {
    }

    public void F_隐藏() {
        gameObject.SetActive(false);
    }
}
