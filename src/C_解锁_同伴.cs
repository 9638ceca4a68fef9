/*
 * Unlocks and spawns a companion through GameManager at a marker's position, and when that call
 * reports failure it spawns a smoke prefab one unit above the marker instead.
 */
using BELTELIO;
using UnityEngine;

[System.Obsolete("这个脚本应该不需要了")]
public class C_解锁_同伴 : MonoBehaviour
{
    public int _同伴ID = 3001;
    public Transform _Tsf_四姐位置;
    public GameObject _烟雾_Prefab;
    public bool _替换成新同伴;
    public bool _更改朝向;
    public void F_解锁()
    {
        bool _添加成功 = GameManager.Instance.F_解锁并生成同伴(_同伴ID, _Tsf_四姐位置.position,false, false,_更改朝向,_替换成新同伴);
        if(_添加成功 == false)
        {
            Instantiate(_烟雾_Prefab, _Tsf_四姐位置.position + new Vector3(0f, 1f), Quaternion.identity);
        }
    }
}
