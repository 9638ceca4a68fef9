/*
 * A trigger zone that, when a layer-3 collider enters during play, asks the UI manager to switch
 * to map _Next_MapID at spawn point _Next_传送点ID, then fires _Event_进入门.
 */
using UnityEngine;
using UnityEngine.Events;
using BELTELIO;

public class C_传送区域 : MonoBehaviour
{
    /// <summary>
    /// -1 means unset. A negative value here or in the spawn point ID makes the zone ignore
    /// entries.
    /// </summary>
    public int _Next_MapID = -1;
    public int _Next_传送点ID = -1;
    public Transform _PlayerPos;
    [HideInInspector]
    public bool _已上锁;//被门携带着
    [HideInInspector]
    public bool _已上锁_解锁;
    public UnityEvent _Event_进入门;

    public Vector2 F_GetPlayerPos()
    {
        return _PlayerPos.position;
    }
    public void F_显示()
    {
        _已上锁 = false;
        _已上锁_解锁 = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameManager._CanPlay == false)
        {
            return;
        }
        // A locked zone lets players through only once its unlock flag is also set. F_显示 clears
        // both flags.
        if ((_已上锁 && !_已上锁_解锁) || _Next_MapID < 0 || _Next_传送点ID < 0)
        {
            return;
        }
        if (collision.gameObject.layer == 3)
        {
            F_触发传送();
        }
    }
    /// <summary>
    /// Can be called directly, which skips the play-state, lock and ID checks.
    /// </summary>
    public void F_触发传送()
    {
        UIManager.Instance.F_通过传送区域切换场景(_Next_MapID, _Next_传送点ID);
        _Event_进入门?.Invoke();
    }
}
