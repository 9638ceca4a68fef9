/*
 * Links a list of enemies so that a player sighting by one sets the chase flag on all of them;
 * Start registers the list with each.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_狸侍长_相互通知 : MonoBehaviour
{
    public List<EnemyAI_狸侍长> _相互通知列表;
    private void Start()
    {
        foreach (var item in _相互通知列表)
        {
            item.F_注册相互通知(this);
        }

    }
    public void F_相互通知发现玩家()
    {
        foreach (var item in _相互通知列表)
        {
            item._死追玩家 = true;
        }
    }
}
