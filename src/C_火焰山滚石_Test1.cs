/*
 * Drives the 火焰山 rolling stone's sound, particles, damage area and camera shake. While enabled, a
 * coroutine shakes the camera every 0.1 s, scaling amplitude and frequency by the stone's
 * horizontal distance to the player. Through I定身术, F_定身 pauses all of these for a given time and
 * F_定身结束 resumes them. _Is被定 is also read by C_火焰山滚石_控制器 to halt the stone's movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class C_火焰山滚石_Test1 : MonoBehaviour , I定身术
{

    public Transform _Tsf_Player;


    public GameObject _GO_定身术特效;
    //================================
    public AudioSource _AS;
    public ParticleSystem _PS;
    public GameObject _GO_伤害区域;


    private float _Min振幅 = .0f;
    void Awake()
    {
        _Tsf_Player = GameManager.Instance._PC.transform;
    }
    void OnEnable()
    {
        // Unity stops an object's coroutines when it is disabled, so restarting here on each
        // enable does not stack loops.
        StartCoroutine(Cor_持续震动());
        _Is被定 = false;
        _AS.Play();
        _GO_定身术特效.SetActive(false);
        _PS.Play();
        _GO_伤害区域.SetActive(true);
    }

    private float _间隔 = .1f;
    private float _震动达到最大值时的距离 = 8;
    private float _开始震动时的距离 = 50;
    private float _Max振幅 = .08f;
    private float _Max频率 = 10;
    private float _Min频率 = 5;
    IEnumerator Cor_持续震动()
    {
        while (true)
        {
            yield return new WaitForSeconds(_间隔);
            if (!_Is被定)
                F_持续震动();
        }
    }
    private void F_持续震动()
    {
        // Example: at dis = 29, dt = (29 - 8) / (50 - 8) = 0.5, giving amplitude 0.04 and
        // frequency RoundToInt(7.5) = 8. Within 8 units both values are at maximum; beyond 50 the
        // amplitude is 0 and the frequency is 5.
        var dis = Mathf.Abs(transform.position.x - _Tsf_Player.position.x);
        var amplitude = 0f;
        var frequency = 0;
        if (dis <= _震动达到最大值时的距离)
            amplitude = _Max振幅;
        else if (dis <= _开始震动时的距离)
        {
            var dt = (dis - _震动达到最大值时的距离) / (_开始震动时的距离 - _震动达到最大值时的距离);
            amplitude = Mathf.Lerp(_Max振幅, _Min振幅, dt);
        }
        else
            amplitude = _Min振幅;

        if (dis <= _震动达到最大值时的距离)
            frequency = Mathf.RoundToInt(_Max频率);
        else if (dis <= _开始震动时的距离)
        {
            var dt = (dis - _震动达到最大值时的距离) / (_开始震动时的距离 - _震动达到最大值时的距离);
            frequency = Mathf.RoundToInt(Mathf.Lerp(_Max频率, _Min频率, dt));
        }
        else
            frequency = Mathf.RoundToInt(_Min频率);

        CameraController.Instance.F_屏幕震动(_间隔, amplitude, frequency, false);
    }

    #region 定身术
    public bool _Is被定 { get; set; }
    public void F_定身(float 时间)
    {
        if (_Is被定)
            return;
        _Is被定 = true;
        _GO_定身术特效.SetActive(true);
        _GO_定身术特效.transform.localScale = transform.localScale;
        _AS.Pause();
        _GO_伤害区域.SetActive(false);
        _PS.Pause();
        // The early return means a second F_定身 during a freeze does not extend it; the end is
        // scheduled by method name through Invoke.
        Invoke(nameof(F_定身结束), 时间);
    }
    public virtual void F_定身结束()
    {
        if (!_Is被定)
            return;
        _PS.Play();
        _Is被定 = false;
        _GO_伤害区域.SetActive(true);
        _GO_定身术特效.SetActive(false);
        _AS.Play();
    }
    public int F_得到阵营()
    {
        return 3;
    }
    #endregion
}
