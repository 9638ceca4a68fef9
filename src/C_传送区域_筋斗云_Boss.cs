/*
 * A cloud teleporter. When a layer-3 collider enters, it plays a sound and calls GameManager.F_上香
 * with _目标点 and false. F_显示 hides the dialog and waits 2 seconds on a timer. It then activates the
 * cloud, plays its landing animation, shows the dialog 0.8 s later and re-enables the collider at
 * 1.3 s.
 */
using BELTELIO;
using UnityEngine;

public class C_传送区域_筋斗云_Boss : MonoBehaviour
{
    public bool _需要弹出对话 = true;
    public Animator _Ani_筋斗云;
    public Collider2D _Co2D;
    public int _目标点;
    public C_对话 _C_对话;
    public Enum_对话 _Enum_对话 = Enum_对话.筋斗云_黑风山;
    private void Awake()
    {
        // Pushes the configured dialog type into the dialog component before it is shown.
        _C_对话._Enum_对话类型 = _Enum_对话;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            AudioManager.Instance.F_Play_UISFX_使用筋斗云();
            GameManager.Instance.F_上香(_目标点, false);
        }
    }
    public void F_隐藏()
    {
        // The collider is switched off before hiding, so after F_显示 it only comes back at the 1.3
        // s step.
        _Co2D.enabled = false;

        this.gameObject.SetActive(false);
    }

    public void F_显示()
    {
        _C_对话.gameObject.SetActive(false);
        BELTELIO_TimerManager.Instance.AddTimer(this.gameObject, this.GetHashCode(), 2, () =>
        {
            this.gameObject.SetActive(true);

            _Ani_筋斗云.Play("降落");
            // Both Invoke delays are counted from when the timer fires, not from the F_显示 call.
            Invoke(nameof(F_弹出对话), 0.8f);
            Invoke(nameof(F_开启传送), 1.3f);
        }, 0, BELTELIO_UpdateTimeMode.默认, 1);
    }
    private void F_弹出对话()
    {
        if (_需要弹出对话)
        {
            // The dialog appears only when _需要弹出对话 is true.
            _C_对话.gameObject.SetActive(true);
        }

    }
    void F_开启传送()
    {
        _Co2D.enabled = true;
    }
    /// <summary>
    /// Skips the timer, animation and dialog, and enables the cloud and collider at once.
    /// </summary>
    public void F_直接显示()
    {
        this.gameObject.SetActive(true);
        _Co2D.enabled = true;
    }
}
