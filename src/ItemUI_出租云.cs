/*
 * Travel menu. Opening it sets timeScale to 0 and clears GameManager._CanPlay, then fades in a
 * chapter panel. Init groups saved map IDs by chapter (ID / 100) and gives each group a chapter
 * button. Clicking a chapter opens a map panel listing its maps, where the first click on a map
 * highlights it and a second click calls GameManager.F_上香. Exit restores time; fades use
 * SetUpdate(true) so they still play while time is frozen.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BELTELIO;
using UnityEngine.EventSystems;

public class ItemUI_出租云 : ItemUIBase<ItemUI_出租云>
{
    public Button _Btn_上云;
    public Button _Btn_退出大地图;
    public Button _Btn_退出小地图;

    public CanvasGroup _CG_大地图;
    public CanvasGroup _CG_小地图;

    public List<Button> _List_大地图;
    public List<Button> _List_小地图;

    List<Text> _ListText_大地图;
    List<Text> _ListText_小地图;

    List<int> _List_所有上香的地图ID;
    public int _普通字体大小 = 35;
    public int _放大字体大小 = 50;
    float _渐变补间速度 = 0.2f;
    int _点击的大地图序号;
    int _点击的小地图序号;

    /// <summary>
    /// The setter returns early while the open-menu button is hidden, which is the open-menu state,
    /// so visibility changes are ignored until the menu closes.
    /// </summary>
    public override bool _可见性
    {
        get { return _m可见性; }
        set
        {
            if (!_Btn_上云.gameObject.activeSelf) return;
            if (value)
            {
                _CG.alpha = 1;
            }
            else
            {
                _CG.alpha = 0;
            }
            _CG.interactable = value;
            _CG.blocksRaycasts = value;
            _m可见性 = value;
        }
    }

    bool _打开云;
    public override ItemUI_出租云 F_Init()
    {
        base.F_Init();
        _打开云 = false;
        F_初始化云();
        return this;
    }

    public void F_上云()
    {
        _打开云 = true;
        // Freezing timeScale stops scaled tweens, which is why each fade here calls
        // SetUpdate(true).
        GameManager._CanPlay = false;
        Time.timeScale = 0;
        F_SetPos(Camera.main.transform.position);
        _Btn_上云.gameObject.SetActive(false);
        _CG_大地图.interactable = true;
        _CG_大地图.blocksRaycasts = true;
        _CG_大地图.DOFade(1, _渐变补间速度).SetUpdate(true);
        // The first chapter button gets navigation focus if it is active. With no chapters, focus
        // goes to the exit button.
        if (_List_大地图[0].gameObject.activeSelf)
        {
            EventSystem.current.SetSelectedGameObject(_List_大地图[0].gameObject);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(_Btn_退出大地图.gameObject);
        }
    }

    private void OnDestroy()
    {
        // Removes the roll and ESC handlers added in F_初始化云.
        MyInputManager.Instance._Key_Down_翻滚 -= F_退出大地图;
        MyInputManager.Instance._Key_Down_ESC -= F_退出大地图;
    }

    void F_退出大地图()
    {
        // Roll and ESC also fire during normal play, and this guard keeps them from resetting
        // timeScale and _CanPlay when the menu is closed.
        if (!_打开云) return;
        _打开云 = false;
        GameManager._CanPlay = true;
        Time.timeScale = 1;
        // Un-highlights the last clicked chapter and map; both indices start at 0.
        _ListText_大地图[_点击的大地图序号].fontSize = _普通字体大小;
        _ListText_小地图[_点击的小地图序号].fontSize = _普通字体大小;
        _Btn_上云.gameObject.SetActive(true);
        _CG_大地图.interactable = false;
        _CG_大地图.blocksRaycasts = false;
        _CG_大地图.DOFade(0, _渐变补间速度).SetUpdate(true);
        _CG_小地图.interactable = false;
        _CG_小地图.blocksRaycasts = false;
        _CG_小地图.DOFade(0, _渐变补间速度).SetUpdate(true);
    }

    void F_初始化云()
    {
        _Btn_上云.gameObject.SetActive(true);
        _CG_大地图.interactable = false;
        _CG_大地图.blocksRaycasts = false;
        _CG_大地图.alpha = 0;
        _CG_小地图.interactable = false;
        _CG_小地图.blocksRaycasts = false;
        _CG_小地图.alpha = 0;
        // These text lists match the button lists index for index and are used to enlarge or reset
        // highlights.
        _ListText_大地图 = new List<Text>();
        _ListText_小地图 = new List<Text>();

        foreach (var item in _List_大地图)
        {
            var text = item.GetComponentInChildren<Text>();
            _ListText_大地图.Add(text);
            text.fontSize = _普通字体大小;
        }

        foreach (var item in _List_小地图)
        {
            var text = item.GetComponentInChildren<Text>();
            _ListText_小地图.Add(text);
            text.fontSize = _普通字体大小;
        }



        // The open-menu button goes through the input manager's interact action rather than
        // calling F_上云 directly.
        _Btn_上云.onClick.AddListener(() =>
        {
            MyInputManager.Instance.F_Key_Down_交互();
        });
        MyInputManager.Instance._Key_Down_翻滚 += F_退出大地图;
        MyInputManager.Instance._Key_Down_ESC += F_退出大地图;
        _Btn_退出大地图.onClick.AddListener(() =>
        {
            F_退出大地图();
        });
        // Closes only the map panel, returning focus to the chapter panel's exit button.
        _Btn_退出小地图.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(_Btn_退出大地图.gameObject);
            _ListText_大地图[_点击的大地图序号].fontSize = _普通字体大小;
            _ListText_小地图[_点击的小地图序号].fontSize = _普通字体大小;
            _CG_小地图.interactable = false;
            _CG_小地图.blocksRaycasts = false;
            _CG_小地图.DOFade(0, _渐变补间速度).SetUpdate(true);

        });


        // Groups map IDs by chapter, so IDs 101, 102 and 205 become key 1 with [101, 102] and key
        // 2 with [205].
        Dictionary<int, List<int>> DIc_所有地图分类 = new Dictionary<int, List<int>>();

        _List_所有上香的地图ID = MyDataManager.Instance._Data_SL._List_所有上香的地图ID;

        foreach (var item in _List_所有上香的地图ID)
        {
            int 大地图序号 = item / 100;

            if (DIc_所有地图分类.TryGetValue(大地图序号, out var list))
            {
                list.TryAdd(item);
            }
            else
            {
                DIc_所有地图分类.Add(大地图序号, new List<int>() { item });
            }
        }

        var _List_章节地图Name = MyDataManager.Instance._SOData_Map._List_章节地图Name;

        // Each group takes the next chapter button in dictionary order, and its label is the
        // chapter name list's entry at the key.
        int j = 0;
        foreach (var item in DIc_所有地图分类)
        {
            // Copies the counter so each listener captures its own index rather than the shared j.
            int index = j++;
            _List_大地图[index].gameObject.SetActive(true);
            _ListText_大地图[index].text = _List_章节地图Name[item.Key];
            // Clears earlier listeners so a repeated init doesn't stack click handlers.
            _List_大地图[index].onClick.RemoveAllListeners();
            _List_大地图[index].onClick.AddListener(() =>
            {
                _ListText_大地图[_点击的大地图序号].fontSize = _普通字体大小;
                _ListText_小地图[_点击的小地图序号].fontSize = _普通字体大小;
                _点击的大地图序号 = index;
                _ListText_大地图[index].fontSize = _放大字体大小;
                _CG_小地图.interactable = true;
                _CG_小地图.blocksRaycasts = true;

                _CG_小地图.DOFade(1, _渐变补间速度).SetUpdate(true);

                F_绑定小地图(item.Value);
            });
        }
        // Hides the chapter buttons left over beyond the number of groups.
        for (; j < _List_大地图.Count; j++)
        {
            _List_大地图[j].gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Fills the map buttons with the chosen chapter's map IDs and names, then hides the unused
    /// ones.
    /// </summary>
    public void F_绑定小地图(List<int> miniMap)
    {
        var mapData = MyDataManager.Instance._SOData_Map;

        int j = 0;
        foreach (var item in miniMap)
        {
            int index = j++;
            _List_小地图[index].gameObject.SetActive(true);
            _ListText_小地图[index].text = mapData.F_Map_ID_Get_Name(item);
            _List_小地图[index].onClick.RemoveAllListeners();
            _List_小地图[index].onClick.AddListener(() =>
            {
                // Two-step confirm: only a map whose text is already enlarged, from an earlier
                // click, triggers F_上香.
                if (_ListText_小地图[index].fontSize == _放大字体大小)
                {
                    GameManager.Instance.F_上香(item, true);

                }
                else
                {
                    // Resets the previously highlighted map before enlarging this one.
                    _ListText_小地图[_点击的小地图序号].fontSize = _普通字体大小;
                    _点击的小地图序号 = index;
                    _ListText_小地图[index].fontSize = _放大字体大小;
                }
            });
        }
        for (; j < _List_小地图.Count; j++)
        {
            _List_小地图[j].gameObject.SetActive(false);
        }

    }
}
