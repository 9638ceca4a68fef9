/*
 * Dialog data asset. Each dialog entry has an ID and an ordered list of lines, and each line names
 * a speaker ID. That speaker ID is resolved through F_得到对话框 to a name and portrait. Both lookups
 * scan linearly and throw when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_对话")]
public class SOData_对话 : ScriptableObject
{
    public List<DataInfo_对话框> _List_对话框;
    public List<DataInfo_一条对话> _List_对话内容;

    public DataInfo_一条对话 F_得到一条对话(int 对话ID)
    {
        foreach (var item in _List_对话内容)
        {
            if (item._对话ID == 对话ID)
            {
                return item;
            }
        }
        throw new Exception($"没有名称为<<{对话ID}>>的对话!");
    }
    /// <summary>
    /// Despite the parameter name, this matches _说话人ID, the same ID stored on each dialog line.
    /// </summary>
    public DataInfo_对话框 F_得到对话框(int 对话框数字ID)
    {
        foreach (var item in _List_对话框)
        {
            if (item._说话人ID == 对话框数字ID)
            {
                return item;
            }
        }
        throw new Exception($"没有名称为<<{对话框数字ID}>>的对话!");
    }


}
[Serializable]
public class DataInfo_对话框
{
    public int _说话人ID;
    public string _说话人Name;
    public Sprite _说话人头像;
}
[Serializable]
public class DataInfo_一条对话
{
    public int _对话ID;
    [HideInInspector]
    public string _只读_对话标题;
    public int _回调事件ID;
    [Tooltip("对话阶段结束后返回的游戏逻辑ID")]
    [HideInInspector]
    public string _只读_回调事件;
    /// <summary>
    /// Lines are kept in list order, which is the order they are shown.
    /// </summary>
    public List<DataInfo_对话内容_Item> _对话内容;
}
[Serializable]
public class DataInfo_对话内容_Item
{
    public int _说话人ID;
    public string _说话内容;
}
