/*
 * Ties a 精魄 pickup to the lifecycle events of this enemy's EnemyMono组件. On death it records the
 * enemy's position under _解锁精魄ID, saves, and shows the pickup there. On later shows it re-places
 * the pickup at the saved spot unless that ID is already unlocked, and it hides the pickup when
 * the enemy hides.
 */
using BELTELIO;
using UnityEngine;

public class Enemy_精魄生成 : MonoBehaviour
{
    public C_精魄 _精魄;
    [Header("'_解锁精魄ID' 同 '_宝箱ID' 主要用于同步位置(玩家未拾取需要保留)")]
    public int _解锁精魄ID;
    void Awake()
    {
        _精魄._解锁精魄ID = _解锁精魄ID;

        var m = this.GetComponent<EnemyMono组件>();
        if (m != null)
        {
            m._Event_Evemy隐藏 += () =>
            {
                this._精魄.F_隐藏();
            };

            m._Event_Evemy显示 += (action) =>
            {
                // The passed-in action runs only when a saved position exists, and it runs before
                // the unlocked check.
                if (MyDataManager.Instance.F_TryGet空降宝箱位置(this._解锁精魄ID, out var id_pos))
                {
                    action.Invoke();
                    if (MyDataManager.Instance.F_判断精魄是否已经解锁(this._解锁精魄ID))
                    {
                        Debug.LogError("该精魄已经获得");
                        return;
                    }
                    this._精魄.F_显示(id_pos);
                }
            };

            m._Event_Evemy死亡 += () =>
            {
                if (MyDataManager.Instance.F_判断精魄是否已经解锁(this._解锁精魄ID))
                {
                    Debug.LogError("该精魄已经获得");
                    return;
                }
                var pos = (Vector2)this.transform.position;
                MyDataManager.Instance.F_保存空降宝箱位置(this._解锁精魄ID, pos);
                MyDataManager.Instance.F_保存数据();
                this._精魄.F_显示(pos);

            };
        }

    }
}
