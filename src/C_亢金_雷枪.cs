/*
 * Spawns a spear that fades in at a given position and heading, flies to its parent's origin, and
 * leaves damage rings behind it before fading out and destroying itself. F_Init_生成 and F_设置伤害
 * store the distance and the ring damage and knockback, and Cor_发射 reads these values. They should
 * therefore run before F_发射.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class C_亢金_雷枪 : MonoBehaviour
{
    public Transform _Tsf_雷枪;
    public SpriteRenderer _SR_雷枪;
    public SpriteRenderer _SR_影子;
    public float _飞行速度 = 20;
    public C_攻击判断 _C_攻击判断_自身;

    public C_攻击判断 _C_电圈_Prefab;

    float _dis_距离;

    private float _电圈_伤害;
    private float _电圈_击退;

    public void F_Init_生成(Vector2 pos_雷枪, Vector2 dir_雷枪, float dis_距离)
    {
        _dis_距离 = dis_距离;

        _SR_影子.SetAlpha(0);
        _SR_雷枪.SetAlpha(0);
        _SR_雷枪.DOFade(1, 0.25f);

        _Tsf_雷枪.position = pos_雷枪;
        _Tsf_雷枪.right = dir_雷枪;
    }

    public void F_设置伤害(float 雷枪_伤害, float 雷枪_击退, float 电圈_伤害, float 电圈_击退)
    {
        _C_攻击判断_自身._伤害 = 雷枪_伤害;
        _C_攻击判断_自身._击退力度 = 雷枪_击退;
        _电圈_伤害 = 电圈_伤害;
        _电圈_击退 = 电圈_击退;
    }

    public void F_发射()
    {
        StartCoroutine(Cor_发射());
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private System.Collections.IEnumerator Cor_发射()
    {
        yield return null;

        // Flight time is distance over speed. For example, distance 10 at speed 20 gives 0.5 s.
        float time2 = _dis_距离 / _飞行速度;
        // Tweens the local position to zero, which is the parent's origin. InCubic makes the spear
        // speed up toward the end.
        _Tsf_雷枪.transform.
            DOLocalMove(Vector2.zero, time2).SetEase(Ease.InCubic);

        // With 0.5 s of flight, 0.25 s is left, which is more than 0.1. The shadow then starts
        // fading in 0.25 s before landing and is fully visible on landing. Shorter flights start
        // the shadow fade at once and wait the whole flight time.
        if (time2 - 0.25f > 0.1f)
        {
            yield return new WaitForSeconds(time2 - 0.25f);
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(time2);
        }


        F_生成电圈(transform.position);
        // The integer Random.Range excludes its upper bound, so 2 to 4 more rings follow the first
        // one, each 1.75 s apart.
        int count = Random.Range(2, 5);
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(1.75f);
            F_生成电圈(transform.position);
        }

        yield return new WaitForSeconds(0.75f);
        _SR_雷枪.DOFade(0, 0.45f);
        _SR_影子.DOFade(0, 0.45f);

        yield return new WaitForSeconds(0.55f);
        Destroy(this.gameObject);
    }

    void F_生成电圈(Vector2 pos)
    {
        // Each ring is created with no parent, so destroying the spear does not remove rings
        // already spawned.
        var x = Instantiate(_C_电圈_Prefab, pos, Quaternion.identity);

        x._伤害 = this._电圈_伤害;
        x._击退力度 = this._电圈_击退;
        x._是地面伤害 = false;
    }
}
