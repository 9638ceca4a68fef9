/*
 * Updates the 化形 HUD from events. Start subscribes to the 生命, 神力 and 蓄力 events; the first two fill
 * their bars. F_开启化形UI chooses which portrait and which charge display to show for an ID. It
 * stores the ID in _当期化形ID, and the 蓄力 handler reads that field to choose between a bar and a row
 * of bead objects.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class UI_InGame_Main_化形 : MonoBehaviour
{
    public CanvasGroup _CG;
    public ItemUI_能量条 _能量条_生命;
    public ItemUI_能量条 _能量条_神力;
    public ItemUI_能量条 _能量条_蓄力_广智;
    public GameObject _蓄力豆_集合_黄龙;
    public GameObject[] _List_蓄力豆_集合_黄龙;

    public CanvasGroup _CG_广智;
    public CanvasGroup _CG_寅虎;
    public CanvasGroup _CG_黄龙;
  
    
    void Start()
    {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_化形_生命_Change._EventID, (args) =>
        {
            EventArgs_Player_化形_生命_Change eventArgs = (EventArgs_Player_化形_生命_Change)args;
            _能量条_生命.F_SetVal(eventArgs._当前Val, eventArgs._最大Val);
        });
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_化形_神力_Change._EventID,
            (args) =>
            {
                EventArgs_Player_化形_神力_Change eventArgs = (EventArgs_Player_化形_神力_Change)args;
                _能量条_神力.F_SetVal(eventArgs._当前Val, eventArgs._最大Val);
            });
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_化形_蓄力_Change._EventID, (args) =>
        {
            EventArgs_Player_化形_蓄力_Change eventArgs = (EventArgs_Player_化形_蓄力_Change)args;
            // For ID 2003 the value is rounded, and that many beads are turned on from the start
            // of the array. For example, 2.6 rounds to 3, so beads 0 to 2 are active and the rest
            // are off. _最大Val is not used in this branch.
            if (_当期化形ID == 2003)
            {
                int val = Mathf.RoundToInt(eventArgs._当前Val);
                for (int i = 0; i < _List_蓄力豆_集合_黄龙.Length; i++)
                {
                    _List_蓄力豆_集合_黄龙[i].SetActive(i < val);
                }
            }
            else
            {
                _能量条_蓄力_广智.F_SetVal(eventArgs._当前Val, eventArgs._最大Val);
            }
        });
    }

    void F_隐藏所有头像()
    {
        _CG_广智.alpha = 0;
        _CG_寅虎.alpha = 0;
        _CG_黄龙.alpha = 0;
    }
    void F_隐藏所有蓄力条()
    {
        _能量条_蓄力_广智.gameObject.SetActive(false);
        _蓄力豆_集合_黄龙.SetActive(false);
    }
    
    /// <summary>
    /// Starts at 2001, so charge events that arrive before F_开启化形UI still go to the bar.
    /// </summary>
    int _当期化形ID = 2001;
    public void F_开启化形UI(int 化形id)
    {
        // Clears every portrait and charge display first, so only the ones picked below are
        // visible.
        F_隐藏所有头像();
        F_隐藏所有蓄力条();
        _当期化形ID = 化形id;
        Debug.LogError($"化形id:{化形id}");
        if (化形id == 2001)
        {
            _CG_广智.alpha = 1;
            _能量条_蓄力_广智.gameObject.SetActive(true);
        }
        else if (化形id == 2002)
        {
            _CG_寅虎.alpha = 1;
            // ID 2002 shares the same charge bar as 2001 and only switches the portrait.
            _能量条_蓄力_广智.gameObject.SetActive(true);
        }
        else if (化形id == 2003)
        {
            _CG_黄龙.alpha = 1;
            _蓄力豆_集合_黄龙.SetActive(true);
        }
        else
        {
            // Any unknown ID falls back to the same layout as 2001.
            _CG_广智.alpha = 1;
            _能量条_蓄力_广智.gameObject.SetActive(true);
        }

    }
    
}
