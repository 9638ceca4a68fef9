/*
 * Sends the player to one of three destinations when a layer-3 collider enters the trigger while
 * the game is playable. The choice comes from two boss-defeat checks: if boss 20308 is not
 * defeated, the player goes to _黄眉1_Map_传送点; if 20308 is defeated but 20307 is not, to
 * _人种袋_Map_传送点; if both are defeated, to _黄眉2_Map_传送点.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using BELTELIO;


public class C_传送区域_小雷音寺大门 : MonoBehaviour
{

    /// <summary>
    /// Each Vector2Int supplies x and y, in that order, as the two arguments of
    /// UIManager.F_通过传送区域切换场景.
    /// </summary>
    public Vector2Int _黄眉1_Map_传送点;
    public Vector2Int _人种袋_Map_传送点;
    public Vector2Int _黄眉2_Map_传送点;

    public Transform _PlayerPos;
    [HideInInspector]
    public bool _已上锁;
    [HideInInspector]
    public bool _已上锁_解锁 = false;  //击败怪后解锁
    public int _Next_MapID = -1;
    public int _Next_传送点ID = -1;

    public Vector2 F_GetPlayerPos() => _PlayerPos.position;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The gate is inert until both map ID and point ID are set non-negative (in the map).
        if(!GameManager._CanPlay)
			return;

        // A locked gate passes only once _已上锁_解锁 is set. _Next_MapID and _Next_传送点ID only gate the
        // trigger; the actual destination always comes from the three vector fields.
        if ((_已上锁 && !_已上锁_解锁) || _Next_MapID < 0 || _Next_传送点ID < 0)
            return;
        Debug.LogError("C_传送区域_小雷音寺大门");
        if (collision.gameObject.layer == 3)
        {
            Debug.LogError("C_传送区域_小雷音寺大门2");
            if (MyDataManager.Instance.F_判断Boss是否已经击败(20308))
            {
                if (MyDataManager.Instance.F_判断Boss是否已经击败(20307))
                {
                    Debug.LogError("C_传送区域_小雷音寺大门2  _黄眉2_Map_传送点");
                    UIManager.Instance.F_通过传送区域切换场景(_黄眉2_Map_传送点.x, _黄眉2_Map_传送点.y);

                }
                else
                {
                    Debug.LogError("C_传送区域_小雷音寺大门2 _人种袋_Map_传送点");
                    UIManager.Instance.F_通过传送区域切换场景(_人种袋_Map_传送点.x, _人种袋_Map_传送点.y);

                }
            }
            else
            {
                Debug.LogError("C_传送区域_小雷音寺大门2 _人种袋_Map_传送点 _黄眉1_Map_传送点");
                UIManager.Instance.F_通过传送区域切换场景(_黄眉1_Map_传送点.x, _黄眉1_Map_传送点.y);
            }
        }
    }
}
