/*
 * Acts as a skill button. Pressing it plays the "打开" trigger. Releasing it plays "关闭", then picks
 * one of four input actions from the drag direction relative to the button's centre. The
 * right-trigger input calls the same handlers with null event data, which only runs the
 * animations. Start also makes the button invisible through its CanvasGroup when Launcher._关闭多余UI
 * is set.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class UI_InGame_Player_法术 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Animator _Ani;
    protected Camera _MainCamera;
    public RectTransform _RTsf;
    
    private void OnEnable()
    {
        // Each time the object is enabled, the animator restarts the "默认" state from time 0.
        _Ani.Play("默认", 0, 0);
    }
    void Start()
    {
        _MainCamera = Camera.main;
        MyInputManager.Instance._QUASARELInput.QUASARELPaly.右扳机.started += _ => { OnPointerDown(null); };
        MyInputManager.Instance._QUASARELInput.QUASARELPaly.右扳机.canceled += _ => { OnPointerUp(null); };
        if (Launcher._关闭多余UI )
        {
            if(gameObject.TryGetComponent(out CanvasGroup cg))
                cg.alpha = 0;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _Ani.SetTrigger("打开");
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        _Ani.SetTrigger("关闭");

        // Calls from the right trigger carry no pointer position, so no skill is chosen.
        if (eventData == null)
        {
            return;
        }

        //尝试计算 判定区域
        Vector2 centerScreenPos = _RTsf.position;
        // 计算 当前鼠标的坐标
        Vector2 dragScreenPos = eventData.position;

        // 计算方向
        Vector2 direction = dragScreenPos - centerScreenPos;
        // 拖拽的长度
        float dragLen= Vector2.Distance(centerScreenPos, dragScreenPos);
        // Only a drag longer than 30 px and shorter than 230 px counts. Example: a direction of
        // (100, -40) has a length of about 107.7, and |x| > |y| with x > 0, so 化形 fires. When |x|
        // equals |y|, the vertical branch is taken.
        if (dragLen < 230 && dragLen > 30)
        {
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
            {
                if (direction.x > 0)
                {
                    MyInputManager.Instance.F_Key_Down_化形();
                }
                else
                {
                    MyInputManager.Instance.F_Key_Down_定身术();
                }
            }
            else
            {
                if (direction.y > 0)
                {
                    MyInputManager.Instance.F_Key_Down_隐身();
                }
                else
                {
                    MyInputManager.Instance.F_Key_Down_猴子猴孙();
                }
            }
        }
        else
        {
            Debug.LogError("取消释放技能");
        }
    }
}
