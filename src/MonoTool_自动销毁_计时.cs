/*
 * Destroys its GameObject a set number of seconds after Start, and offers a spawn helper that adds
 * this component to the new instance when it lacks one.
 */
using UnityEngine;

/// <summary>
/// 计时自动销毁/ 生成的物体在_销毁时间后销毁/
/// </summary>
public class MonoTool_自动销毁_计时 : MonoBehaviour
{
    public float _销毁时间 = 1f;

    private void Start()
    {
        // The delay is read once here, so changing _销毁时间 after Start has no effect.
        Destroy(gameObject, _销毁时间);
    }

    /// <summary>
    /// 在pos生成物体，没有计时组件的加上一个/
    /// </summary>
    public static T G_生成_物体_自动销毁<T>(T prefab, Vector2 pos) where T : Object
    {
        T obj = Instantiate(prefab, pos, Quaternion.identity);
        // A Component prefab yields its GameObject and a GameObject passes through; any other
        // Object type gives null and gets no timer.
        GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
        if (go != null && !go.TryGetComponent<MonoTool_自动销毁_计时>(out _))
            go.AddComponent<MonoTool_自动销毁_计时>();
        return obj;
    }
}
