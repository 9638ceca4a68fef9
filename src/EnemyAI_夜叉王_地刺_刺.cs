/*
 * Holds one spike's renderers; the attack code moves and reskins _SR.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyAI_夜叉王_地刺_刺 : MonoBehaviour
{
    public SpriteRenderer _SR;
    public SpriteRenderer _SR_影子;

    [HideInInspector]
    public float _平方距离;
}
