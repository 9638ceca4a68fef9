/*
 * Runs a one-time dialog for a dialog character. On enable it reads from MyDataManager whether
 * this dialog has already happened, and hides the character if so. When an object on layer 3
 * enters the trigger, or F_触发对话 is called, the dialog runs through UIManager. A timer is then
 * scheduled that later hides the character, raises the end event and spawns smoke. The timer ID is
 * kept so that disabling the object cancels a pending departure.
 */
using UnityEngine;
using UnityEngine.Events;
using BELTELIO;

public class C_对话 : MonoBehaviour
{
    public Enum_对话 _Enum_对话类型;
    [HideInInspector]
    public bool _已触发对话;
    public GameObject _GO_对话角色;
    public GameObject _GO_烟雾爆炸特效;
    /// <summary>
    /// Holds the ID from AddTimer so OnDisable can remove the pending F_土地离开 call.
    /// </summary>
    private int _this对话TimerID;
    public UnityEvent _Event_加载对话;
    public UnityEvent _Event_触发对话;
    public UnityEvent _Event_对话结束前_触发保存前;
    [Header("完全对话后")]
    public UnityEvent _Event_对话结束;

    private void OnEnable()
    {
        // The enum value is cast to int to use as the stored dialog key. Because this runs on
        // every enable, reactivating the object refreshes the flag from saved data.
        _已触发对话 = MyDataManager.Instance.F_判断对话((int)_Enum_对话类型);
        Debug.Log($"对话是否触发过<<{_Enum_对话类型}<<{_已触发对话}");
        if (_GO_对话角色 != null)
        {
            _GO_对话角色.SetActive(!_已触发对话);
        }
        _Event_加载对话?.Invoke();
    }
    private void OnDisable()
    {
        // Removes the timer scheduled in F_触发对话, so the character is not hidden after the object
        // is disabled.
        BELTELIO_TimerManager.Instance.RemoveTimer(_this对话TimerID);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (_已触发对话)
        {
            return;
        }
        // Only objects on layer 3 start the dialog.
        if (collision.gameObject.layer == 3)
        {
            F_触发对话();
        }
    }
    public void F_触发对话()
    {
        if (_已触发对话)
        {
            return;
        }
        // The flag is set before the UI call, so a second trigger during the same enable returns
        // early.
        _已触发对话 = true;
        UIManager.Instance.F_触发对话(_Enum_对话类型, _Event_对话结束前_触发保存前.Invoke);
        _Event_触发对话?.Invoke();
        if (_GO_对话角色 != null)
        {
            // Scheduled only when a character exists. F_土地离开 runs 0.7114514 seconds later, whether
            // or not the dialog UI has finished.
            _this对话TimerID = BELTELIO_TimerManager.Instance.AddTimer(this, 0.7114514f, F_土地离开, 0f, BELTELIO_UpdateTimeMode.默认, 1);
        }
    }
    public void F_Boss_隐藏()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Re-reads the saved flag first, so smoke appears only for a character that will be shown.
    /// Activation then runs OnEnable, which reads the flag again.
    /// </summary>
    public void F_Boss_显示()
    {
        _已触发对话 = MyDataManager.Instance.F_判断对话((int)_Enum_对话类型);
        if (!_已触发对话 && _GO_对话角色 != null && _GO_烟雾爆炸特效 != null)
        {
            F_生成烟雾((Vector2)_GO_对话角色.transform.position);
        }
        gameObject.SetActive(true);
    }
    private void F_土地离开()
    {
        if (_GO_对话角色 == null)
        {
            return;
        }
        _GO_对话角色.SetActive(false);
        _Event_对话结束?.Invoke();
        // The smoke spawns one unit above the hidden character.
        F_生成烟雾((Vector2)(_GO_对话角色.transform.position + new Vector3(0, 1)));
    }
    public void F_生成烟雾(Vector2 pos)
    {
        if (_GO_烟雾爆炸特效 != null)
        {
            Instantiate(_GO_烟雾爆炸特效, pos, Quaternion.identity);
        }
    }
    /// <summary>
    /// Overload for UnityEvent wiring. It spawns the smoke at the given transform's position.
    /// </summary>
    public void F_生成烟雾(Transform tsf)
    {
        F_生成烟雾((Vector2)tsf.position);
    }
}
