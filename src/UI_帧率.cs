/*
 * Shows an average frame rate that survives scene loads and updates about every 0.33 s.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_帧率 : MonoBehaviour
{
    public Text _Text_帧率;
    private float _更新间隔=0.33f;
    private float _累积时间;//累积的帧率
    private int _间隔内运行帧数;
    float _Timer;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        _Timer = _更新间隔;
    }
    void Update()
    {
        _Timer -= Time.deltaTime;
        //当前帧率
        _累积时间 += Time.timeScale / Time.deltaTime;
        _间隔内运行帧数 ++;   //积累运行了几次Update()
        // When the interval ends, the sum divided by the frame count gives the average, e.g. 50 +
        // 50 + 40 over 3 frames is about 46.67. Both counters then reset.
        if (_Timer <= 0)
        {
            //除于运行次数，得到运行n次下当前帧率的平均值
            float v_fps = _累积时间 / _间隔内运行帧数 ;
            _Text_帧率.text = string.Format("FPS:{0:F2}", v_fps);
            _Timer = _更新间隔;
            _累积时间 = 0;
            _间隔内运行帧数 = 0;
        }
    }
}
