/*
 * Bends a six-node tail by setting each node's local Z rotation from one angle, clamped to -10..5.
 * A negative angle turns every node by the same amount. A positive angle swings the first node by
 * five times the angle and turns the other five back by the angle.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_毒敌大王_尾巴 : MonoBehaviour
{
    public List<Transform> _List_Tsf_尾巴节点;

    [Range(-10, 10)]
    public float _旋转角度;

    public void F_应用旋转角度(float 旋转角度)
    {
        // The clamp is tighter than the inspector range of -10..10. For example, an input of 8
        // stores 5, so node 0 gets 25 degrees and nodes 1 to 5 get -5. The list must hold at least
        // six nodes.
        _旋转角度 = Mathf.Clamp(旋转角度, -10f, 5f);
        if (旋转角度 < 0)
        {
            _List_Tsf_尾巴节点[0].localRotation = Quaternion.Euler(0f, 0f, _旋转角度);
            _List_Tsf_尾巴节点[1].localRotation = Quaternion.Euler(0f, 0f, _旋转角度);
            _List_Tsf_尾巴节点[2].localRotation = Quaternion.Euler(0f, 0f, _旋转角度);
            _List_Tsf_尾巴节点[3].localRotation = Quaternion.Euler(0f, 0f, _旋转角度);
            _List_Tsf_尾巴节点[4].localRotation = Quaternion.Euler(0f, 0f, _旋转角度);
            _List_Tsf_尾巴节点[5].localRotation = Quaternion.Euler(0f, 0f, _旋转角度);
        }
        else
        {
            _List_Tsf_尾巴节点[0].localRotation = Quaternion.Euler(0f, 0f, 5 * _旋转角度);
            _List_Tsf_尾巴节点[1].localRotation = Quaternion.Euler(0f, 0f, -_旋转角度);
            _List_Tsf_尾巴节点[2].localRotation = Quaternion.Euler(0f, 0f, -_旋转角度);
            _List_Tsf_尾巴节点[3].localRotation = Quaternion.Euler(0f, 0f, -_旋转角度);
            _List_Tsf_尾巴节点[4].localRotation = Quaternion.Euler(0f, 0f, -_旋转角度);
            _List_Tsf_尾巴节点[5].localRotation = Quaternion.Euler(0f, 0f, -_旋转角度);
        }

    }
}
