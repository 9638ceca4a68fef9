/*
 * Chooses the enemy's next move name by priority: a permanent fixed move first, then a one-shot
 * override, then a first-in-first-out queue, then a random pick from _List_招式名字. The fixed string
 * "拉了" is the fallback when a name is missing.
 */
using System.Collections.Generic;

using UnityEngine;

public class Enemy出招控制器 : MonoBehaviour
{
    public List<string> _List_招式名字;
    public bool _开启固定返回 = false;
    public string _固定招式名字;
    /// <summary>
    /// 顺序出招序列，当这里有招式时，F_获得一个招式会优先于随机招式返回序列中的招式
    /// </summary>
    private List<string> _List_顺序出招序列 = new List<string>();
    
    // 线程安全锁
    private readonly object _lockObject = new object();

    bool _下一招固定;
    string _下一招固定招式名字;
    public string F_获得一个招式()
    {
        // 优先级1：固定返回模式
        if (this._开启固定返回)
        {
            // While fixed mode is on, the one-shot override and the queue are never consumed.
            if (string.IsNullOrEmpty(_固定招式名字))
            {
                Debug.LogError("Enemy出招控制器: 固定返回模式开启，但固定招式名字为空！");
                return F_获取默认招式();
            }
            else
            {
                return _固定招式名字;
            }
        }
        
        // 优先级2：一次性固定招式
        if (this._下一招固定)
        {
            // The flag is cleared on read, so the override applies to one call only. The stored
            // name is returned unchecked, even if null or empty.
            this._下一招固定 = false;
            return _下一招固定招式名字;
        }
        
        // 优先级3：顺序出招队列 (使用FIFO规则 - 先进先出)
        lock (_lockObject)
        {
            if (_List_顺序出招序列.Count > 0)
            {
                // 使用 FIFO队列规则 - 取出第一个元素
                string 招式名字 = _List_顺序出招序列[0];
                // RemoveAt(0) shifts the remaining items, so each take costs time proportional to
                // the queue length.
                _List_顺序出招序列.RemoveAt(0);
                return 招式名字;
            }
        }
        
        // 优先级4：随机招式
        return F_获取随机招式();
    }

    /// <summary>
    /// 设置一次性固定招式名字
    /// </summary>
    public void F_设置下一招固定招式(string 招式名字)
    {
        this._下一招固定 = true;
        this._下一招固定招式名字 = 招式名字;
    }

    /// <summary>
    /// 在顺序出招队列末尾添加招式（FIFO规则 - 先进先出）
    /// </summary>
    /// <param name="招式名字">招式名字</param>
    public void F_在末尾加入出招(string 招式名字)
    {
        if (string.IsNullOrEmpty(招式名字))
        {
            Debug.LogWarning("Enemy出招控制器: 尝试添加空的招式名字！");
            return;
        }
        
        lock (_lockObject)
        {
            _List_顺序出招序列.Add(招式名字);
        }
    }

    /// <summary>
    /// 获得一个随机招式
    /// </summary>
    string F_获取随机招式()
    {
        if (this._List_招式名字 == null || this._List_招式名字.Count == 0)
        {
            Debug.LogError("Enemy出招控制器: 招式列表未初始化！或 招式列表为空！");
            return F_获取默认招式();
        }

        // The int overload excludes the max, so every index from 0 to Count-1 is equally likely;
        // with three names, each has a 1/3 chance.
        var index = UnityEngine.Random.Range(0, this._List_招式名字.Count);
        return _List_招式名字[index];
    }

    /// <summary>
    /// 获得默认招式
    /// </summary>
    string F_获取默认招式()
    {
        return "拉了";
    }
    
    /// <summary>
    /// 批量添加招式到队列末尾（FIFO规则 - 先进先出）
    /// </summary>
    /// <param name="招式列表">招式名字列表</param>
    public void F_批量添加出招(IEnumerable<string> 招式列表)
    {
        if (招式列表 == null) return;
        
        lock (_lockObject)
        {
            foreach (var 招式 in 招式列表)
            {
                // Null or empty entries are skipped silently here, whereas the single add logs a
                // warning for them.
                if (!string.IsNullOrEmpty(招式))
                {
                    _List_顺序出招序列.Add(招式);
                }
            }
        }
    }
    
    /// <summary>
    /// 清空顺序出招序列
    /// </summary>
    public void F_清空顺序出招序列()
    {
        lock (_lockObject)
        {
            _List_顺序出招序列.Clear();
        }
    }
}
