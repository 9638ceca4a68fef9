/*
 * Looks up enemy base stats and move stats by integer ID in dictionaries. A missing ID logs an
 * error and returns the first entry instead of failing.
 */
using System.Linq;
using BELTELIO;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_敌人数值")]
public class SOData_Enemy : ScriptableObject
{
    public MyDictionary<int, DataInfo_Enemy基础数值> _List_Enemy基础数值;
    public MyDictionary<int, DataInfo_Enemy招式数值> _List_Enemy招式数值;


    public DataInfo_Enemy基础数值 F_基础数值(int EnemyID)
    {
        if (_List_Enemy基础数值.TryGetValue(EnemyID, out var data))
        {
            return data;
        }
        else
        {
            Debug.LogError($"未找到<<{(EnemyID)}>>");
            // The fallback hides a missing ID behind another enemy's stats. An empty dictionary
            // makes First throw.
            return _List_Enemy基础数值.First().Value;
        }
    }

    public DataInfo_Enemy招式数值 F_招式数值(int Enemy招式ID)
    {
        if (_List_Enemy招式数值.TryGetValue(Enemy招式ID, out var data))
        {
            return data;
        }
        else
        {
            Debug.LogError($"未找到<<{(Enemy招式ID)}>>");
            return _List_Enemy招式数值.First().Value;
        }
    }


}
