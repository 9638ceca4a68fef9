/*
 * Leaves this object active only while Launcher._开启测试入口 is true, checking at Awake and on every
 * enable.
 */
using UnityEngine;

public class C_测试入口 : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(Launcher._开启测试入口);
    }
    void OnEnable()
    {
        gameObject.SetActive(Launcher._开启测试入口);
    }
}
