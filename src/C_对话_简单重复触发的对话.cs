/*
 * Starts its dialog on every layer-3 entry. There is no once-only flag, so the dialog can repeat.
 * Smoke can also be spawned on request.
 */
using UnityEngine;
using BELTELIO;

public class C_对话_简单重复触发的对话 : MonoBehaviour
{
    public Enum_对话 _Enum_对话类型;

    public GameObject _烟雾特效_Prefab;
    public Transform _Tsf_烟雾特效;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            F_触发对话();
        }
    }
    /// <summary>
    /// A null callback means nothing follows the dialog.
    /// </summary>
    public void F_触发对话()
    {
        UIManager.Instance.F_触发对话(_Enum_对话类型, null);
    }

    public void F_生成烟雾特效()
    {
        // Spawning is skipped silently if either the prefab or the spawn point is unassigned.
        if (_烟雾特效_Prefab == null)
        {
            return;
        }
        if (_Tsf_烟雾特效 == null)
        {
            return;
        }


        Instantiate(_烟雾特效_Prefab, _Tsf_烟雾特效.position, Quaternion.identity);

    }


}
