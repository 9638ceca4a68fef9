/*
 * A health pickup that homes toward the player at 15 units per second and, within 0.55 units, adds
 * _恢复量 to the player's current health unless the player is in the death state, then destroys
 * itself in either case.
 */
using UnityEngine;
using BELTELIO;

public class C_Test_血包 : MonoBehaviour
{
    public float _恢复量 = 10;
    private Transform _tsf_Player;
    void Start()
    {
        _tsf_Player = GameManager.Instance._PC.transform;
    }

    public void F_设置回复量(float val)
    {
        _恢复量 = val;
    }
    private void Update()
    {
        Vector2 dir = (Vector2)(_tsf_Player.position + new Vector3(0,1.2f,2) - transform.position);
        float dis = dir.magnitude;
        if (dis < 0.55f)
        {
            if(GameManager.Instance._PC._FSM.currStateName != Player_StateName_Type.死亡)
                GameManager.Instance._PC._Data._Curr生命 += _恢复量;
            Destroy(gameObject);
        }
        else
        {
            transform.Translate(dir / dis * Time.deltaTime * 15);
        }
    }
}
