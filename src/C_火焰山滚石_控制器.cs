/*
 * Moves the stone back and forth along the children of _Tsf_Path, whose world positions are cached
 * in Awake. Progress is measured in distance units and grows by _移动速度 per second, and the position
 * is a Lerp between the current node and the target node. When progress passes a segment's length,
 * the excess carries into the next segment. The patrol window starts at nodes 1 to 6 and can shift
 * right to follow the player. The stone stays hidden if spirit _精魄ID is already unlocked, and it
 * pauses while the linked C_火焰山滚石_Test1 is frozen.
 */
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

/// <summary>
/// 火焰山滚石
/// </summary>
public class C_火焰山滚石_控制器 : MonoBehaviour
{
    public int _精魄ID;
    public Transform _Tsf_Player;
    public Transform _Tsf_Path;           //移动路径
    public Transform _Tsf_滚石;
    public Transform _Tsf_RotModel;
    public Transform _Tsf_粒子;     //判断流星面向
    public float _移动速度 = 20;
    public float _旋转速度 = 120;
    private int _StartPos;
    private int _EndPos;
    private int _CurrPos;
    private int _CurrTarget;
    private float _CurrPath节点进度;
    private float _CurrPath节点总进度;
    public C_火焰山滚石_Test1 _C_火焰山滚石_Test1;

    private bool _m向右移动;
    private bool _向右移动{get => _m向右移动;
    set{
        _m向右移动 = value;
        // Setting the direction through this property also mirrors the particle object, with x
        // scale -1 when moving right.
        _Tsf_粒子.localScale = new Vector3(_m向右移动?-1:1,1,1);
    }}
    private List<Vector2> _List_Path节点;

    public void F_解锁精魄()
    {
        GameManager.Instance.F_解锁技能_精魄(_精魄ID);

    }
    private void Awake()
    {
        _Tsf_Player = GameManager.Instance._PC.transform;
        _List_Path节点 = new List<Vector2>();
        foreach (Transform item in _Tsf_Path)
        {
            _List_Path节点.Add(item.position);
        }
    }
    private bool _需要运动;
    void OnEnable()
    {
        if (MyDataManager.Instance.F_判断精魄是否已经解锁(_精魄ID))
		{
            Debug.Log("该精魄已经获得");
            _需要运动 = false;
            _Tsf_滚石.gameObject.SetActive(false);
			return;
		}
		_需要运动 = true;
        _Tsf_滚石.gameObject.SetActive(true);

        _StartPos = 1;
        // Starting at node 6 requires at least seven path children, since index 6 is read below.
        _EndPos = _StartPos + 5;
        _向右移动 = false;
        _CurrPos = _EndPos;
        //开始移动
        _CurrTarget = _CurrPos - 1;
        _CurrPath节点进度 = 0;
        _CurrPath节点总进度 = Vector2.Distance(_List_Path节点[_CurrPos], _List_Path节点[_CurrTarget]);
    }
    private void Update()
    {
        if (!_需要运动)
        {
            return;
        }
        if (_C_火焰山滚石_Test1._Is被定)
            return;
        _CurrPath节点进度 += _移动速度 * Time.deltaTime;
        if (_CurrPath节点进度 > _CurrPath节点总进度)  //超过就更新进度
        {
            _CurrPos = _CurrTarget;
            _CurrPath节点进度 -= _CurrPath节点总进度;
            // While moving right, the patrol window follows the player: the window becomes up to four
            // segments starting two nodes behind the first node past the player. This only happens
            // once the player is more than two nodes past the start.
            if (_向右移动)
            {
                int i = _StartPos;
                for (; i < _List_Path节点.Count; i++)
                {
                    if (_Tsf_Player.position.x < _List_Path节点[i].x)
                        break;
                }
                // Example: with _StartPos 1 and the player between nodes 4 and 5, the loop stops
                // at i = 5, so the window becomes nodes 3 to 7, capped at Count - 1. The window
                // only ever moves right.
                if (i > _StartPos + 2)
                {
                    _StartPos = i - 2;
                    _EndPos = Mathf.Min(_StartPos + 4, _List_Path节点.Count - 1);

                }
                if (_CurrTarget == _EndPos) //已经到了顶点,方向切换
                {
                    _向右移动 = false;
                    _CurrTarget = _EndPos - 1;
                }
                else  //正常的下一个节点 的话直接加就行
                {
                    _CurrTarget++;
                }
            }
            else
            {
                if (_CurrTarget == _StartPos)//到了最左边 ,方向切换
                {
                    _向右移动 = true;
                    _CurrTarget = _StartPos + 1;
                }

                else
                    _CurrTarget--;


            }

            // Only one node is advanced per frame; if leftover progress still exceeds the new
            // length, the Lerp below clamps at the target until later frames catch up.
            _CurrPath节点总进度 = Vector2.Distance(_List_Path节点[_CurrPos], _List_Path节点[_CurrTarget]);

        }

        //位置
        _Tsf_滚石.position = Vector2.Lerp(_List_Path节点[_CurrPos], _List_Path节点[_CurrTarget], _CurrPath节点进度 / _CurrPath节点总进度);

        //旋转
        if (_向右移动)
            _Tsf_RotModel.Rotate(0, 0, -_旋转速度 * Time.deltaTime);
        else
            _Tsf_RotModel.Rotate(0, 0, _旋转速度 * Time.deltaTime);
    }
}
