/*
 * Spawns firecracker prefabs one at a time at random points inside a rectangle derived from a
 * marker transform. After F_开始生成, Update adds frame time to a timer and, once it passes the random
 * interval, spawns one firecracker and calls its F_空降. It then stops counting until that
 * firecracker's _Event_引爆 fires. F_停止生成 only clears the start flag, while OnDisable also clears
 * the wait flag and sets the timer to 5.
 */
using UnityEngine;
public class C_年兽爆竹生成器: MonoBehaviour
{
    public Transform _Tsf_生成范围;
    public C_爆竹 _爆竹Prefab;
    //两个点
    private Vector2 _Pos_左下;
    private Vector2 _Pos_右上;
    private float _Timer = 1f;

    bool _开始生成;
    bool _等待上一个爆炸_已经爆炸;
    public Vector2 _生成间隔;
    float _Curr生成间隔;
    private void Awake()
    {
        _开始生成 = false;
        _等待上一个爆炸_已经爆炸 = false;
        // The corners are position ± half of localScale, so scale (4,2) at (0,0) gives corners
        // (-2,-1) and (2,1).
        Vector3 rightTop = _Tsf_生成范围.localScale / 2;
        _Pos_左下 = _Tsf_生成范围.transform.position - rightTop;
        _Pos_右上 = _Tsf_生成范围.transform.position + rightTop;
    }
    private void OnDisable()
    {
        _开始生成 = false;
        _等待上一个爆炸_已经爆炸 = false;
        // With the timer at 5, the first spawn after the next F_开始生成 happens on the first Update
        // whenever the chosen interval is below 5.
        _Timer = 5f;
    }
    public void F_开始生成()
    {
        Debug.LogError("开始生成爆竹");
        _开始生成 = true;
        _等待上一个爆炸_已经爆炸 = true;
        // The interval is picked once per start call, not per spawn, so every firecracker in a run
        // waits the same time.
        _Curr生成间隔 = Random.Range(_生成间隔.x, _生成间隔.y);
    }
    
    private void Update()
    {
        if (_开始生成==false) return;
        if (_等待上一个爆炸_已经爆炸==false) return;
        _Timer += Time.deltaTime;
        if (_Timer>_Curr生成间隔)
        {
            Debug.LogError("生成一个爆竹>>等待爆炸");
            _等待上一个爆炸_已经爆炸 = false;
             _Timer = 0f;
            C_爆竹 爆竹1 = Instantiate(_爆竹Prefab,F_获取随机点() ,Quaternion.identity);
            爆竹1.F_空降();
            爆竹1._Event_引爆 += () =>{
                Debug.LogError("回调>>爆竹爆炸");
                _等待上一个爆炸_已经爆炸 = true;
            };
        }
    }
    //随机位置
    private Vector2 F_获取随机点()
    {
        Vector2 _Pos = new Vector2(Random.Range(_Pos_左下.x, _Pos_右上.x), Random.Range(_Pos_左下.y, _Pos_右上.y));
        return _Pos;
    }
    public void F_停止生成()
    {
        _开始生成=false;
    }

}
