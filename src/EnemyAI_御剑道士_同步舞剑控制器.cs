/*
 * Keeps a group of sword-flying priests dancing in step. While this component is enabled, a loop
 * waits a random 1.5 to 3.5 s and then signals every listed priest that is back at its spawn pose.
 * OnDisable stops the loop.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_御剑道士_同步舞剑控制器 : MonoBehaviour
{
    public List<EnemyAI_御剑道士> _List_御剑道士;

    private void OnEnable()
    {
        StartCoroutine(Cor_同步舞剑控制器());
    }

    IEnumerator Cor_同步舞剑控制器()
    {
        while (true)
        {
            float randomDelay = Random.Range(1.5f, 3.5f);
            yield return new WaitForSeconds(randomDelay);

            // 延时完成后，尝试发送信号
            F_尝试发送舞剑信号();
        }
    }
    void F_尝试发送舞剑信号()
    {
        Debug.LogWarning("F_尝试发送舞剑信号");
        // Only the first ready priest keeps its sound on. The others dance silently.
        bool sendOne = false;
        foreach(var 道士 in  _List_御剑道士)
        {
            if(道士.F_是否回归原点())
            {
                道士._开启音效 = false;

                if (!sendOne)
                {
                    sendOne = true;
                    道士._开启音效 = true;
                }

                道士.F_舞剑(1);
            }
        }
        Debug.LogWarning("F_尝试发送舞剑信号66666666666666");
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
