/*
 * Fires a line of ground spikes after a delay. It spawns count + 1 spikes along dir, starting 2
 * units out and stepping 1 unit further every 0.175 seconds, and each spike lasts 0.33 seconds.
 * The spawner destroys itself once the line is done.
 */
using global::System.Collections;
using global::System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class C_地刺生成器 : MonoBehaviour
{
    public C_攻击判断 _地刺1;
    public C_攻击判断 _地刺2;

    public void F_Init(float 延时, Vector2 dir, int count, float 伤害)
    {
        StartCoroutine(Cor_Init(延时,dir,count,伤害));
    }

    IEnumerator Cor_Init(float 延时, Vector2 dir, int count,float 伤害)
    {
        // Delays of 0.01 s or less still wait one frame before the first spike.
        if (延时 > 0.01f)
        {
            yield return new WaitForSeconds(延时);
        }
        else
        {
            yield return null;
        }


        // Inclusive bound: count 2 gives spikes at distances 2, 3 and 4 along dir, which is a unit
        // vector only if the caller passes one.
        for (int i = 0; i <= count; i++)
        {
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
            ////向前延伸2m后开始生成

            Vector2 角度xy = (Vector2)transform.position + (2 + i * 1f) * dir;

            var it = Instantiate(_地刺1, 角度xy, Quaternion.identity);
            it._伤害 = 伤害;
            Destroy(it.gameObject, 0.33f);

            yield return new WaitForSeconds(0.175f);
        }





        Destroy(gameObject,0.1f);
    }
}
