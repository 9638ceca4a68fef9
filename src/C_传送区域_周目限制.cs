/*
 * A teleport trigger that stays locked until the saved cycle count reaches _几周目后开启. Once unlocked,
 * a layer-3 entry during play switches to the configured map and spawn point.
 */
using UnityEngine;
using BELTELIO;

public class C_传送区域_周目限制 : MonoBehaviour
{
    public int _几周目后开启 = 2;
    public int _Next_MapID = -1;
    public int _Next_传送点ID = -1;
    public Transform _PlayerPos;
    [HideInInspector]
    public bool _已上锁;//被门携带着
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameManager._CanPlay == false)
        {
            return;
        }
        if (_已上锁 || _Next_MapID < 0 || _Next_传送点ID < 0)
        {
            return;
        }
        if (collision.gameObject.layer == 3)
        {
            UIManager.Instance.F_通过传送区域切换场景(_Next_MapID, _Next_传送点ID);
        }
    }

    private void OnEnable()
    {
        // The lock is recomputed on every enable. For example, with the default of 2, cycle 1
        // locks the zone and cycle 2 or higher unlocks it.
        if (MyDataManager.Instance._Data_SL._周目 >= _几周目后开启)
        {
            _已上锁 = false;
        }
        else
        {
            _已上锁 = true;
        }
    }
}
