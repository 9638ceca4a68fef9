/*
 * A homing projectile: each frame it flies toward a point offset from its target. Once within 0.55
 * units it builds an AttackInfo, passes it to the target's IBeAttack component if the target has
 * one, and destroys itself whether or not a hit was delivered.
 */
using UnityEngine;

public class C_Test_火球_萍萍 : MonoBehaviour
{
    float _伤害 = 100;
    float _僵直伤害 = 50;
    Transform _tsf_目标;

    public void F_Init(Transform tsf_目标, float 伤害, float 僵直伤害)
    {
        _tsf_目标 = tsf_目标;
        _伤害 = 伤害;
        _僵直伤害 = 僵直伤害;
    }

    private void Update()
    {
        // Until F_Init supplies a target, or once that target is destroyed, the projectile stays
        // where it is.
        if(_tsf_目标 == null)
        {
            return;
        }
        var dir = (Vector2)(_tsf_目标.position + new Vector3(0,1.2f,2) - transform.position);
        float dis = dir.magnitude;
        if(dis < 0.55f)
        {
            var atk_Info = new AttackInfo
            {
                atk_生命 = _伤害,
                atk_僵直 = _僵直伤害,
                atk_击退力度 = 15,
                atk_Pos = transform.position,
                atk_Is远程 = true,
                atk_Is地面 = false
            };
            if(_tsf_目标.TryGetComponent<IBeAttack>(out var beAttack))
            {
                beAttack.BeAttack(atk_Info);
            }
            Destroy(gameObject);
        }
        else
        {
            // Moves 25 units per second along the normalized direction; dis is at least 0.55 here,
            // so the division cannot be by zero.
            transform.Translate(dir/dis * Time.deltaTime *25);
        }
    }
}
