/*
 * On each enable, points the linked teleport area at one of two configured maps, chosen by the
 * saved _成功划船 flag.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// "上香场景"专门用
/// </summary>
public class C_水帘洞 : MonoBehaviour {
    public C_传送区域 _传送区域;
    public int _成功划船后_传送Map;
    public int _未成功划船后_传送Map;

    private void OnEnable() {
        if (MyDataManager.Instance._Data_SL._成功划船) {
            _传送区域._Next_MapID = _成功划船后_传送Map;
            return;
        }
        _传送区域._Next_MapID = _未成功划船后_传送Map;
    }

}
