/*
 * Data asset for other characters. Only the 猴子猴孙 level list is not marked obsolete.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_其他角色(广智等)")]
public class SOData_PlayerOther : ScriptableObject
{
    /// <summary>
    /// Obsolete makes any code that reads these fields produce compiler warnings.
    /// </summary>
    [System.Obsolete] public float 广智正常移动速度;
    [System.Obsolete] public float 广智翻滚速度;
    [System.Obsolete] public float 广智突刺速度;
    [System.Obsolete] public List<DataInfo_广智等级> _List_广智等级;
    public List<DataInfo_猴子猴孙等级> _List_猴子猴孙等级;
}
