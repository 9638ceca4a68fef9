/*
 * Runs a carousel for choosing the active 精魄 skill from the unlocked ones. F_打开修行面板 builds the
 * skill list from the saved unlocked IDs and finds the current one. Each arrow click shifts
 * _在List中索引, preloads the incoming icon and plays a slide animation, then blocks further clicks
 * until F_Ani_可以点击按钮 re-enables them and redraws the three visible icons. F_关闭修行 writes the chosen
 * ID back to save data and resets its cooldown when it changed. All indexing wraps through
 * F_得到范围内循环的索引.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BELTELIO;

public class My修行_精魄选择 : MonoBehaviour
{
    Animator _Ani_精魄选择;
    public int _打开时精魄 = 1005;
    public int _当前选中精魄 = 1005;
    bool _CanClickBtn;
    UI_InGame_Main_修行_加点 _UI_加点;
    public Image _Img_1;
    public Image _Img_2;
    public Image _Img_3;
    public Image _Img_4;
    public List<DataInfo_Player技能> list_所有已解锁技能;
    public int _在List中索引;
    void Awake()
    {
        _Ani_精魄选择 = GetComponent<Animator>();
        _UI_加点 = GetComponentInParent<UI_InGame_Main_修行_加点>();
        _CanClickBtn = true;
    }
    public void F_打开修行面板()
    {
        GameManager._CanPlay = false;
        _打开时精魄 = MyDataManager.Instance._Data_SL._当前使用精魄;
        _当前选中精魄 = _打开时精魄;
        Debug.LogError("_打开时精魄=" + _打开时精魄);
        List<int> list_ = MyDataManager.Instance._Data_SL._List_已解锁_精魄;
        list_所有已解锁技能 = new List<DataInfo_Player技能>();
        _在List中索引 = 0;
        bool is找到索引 = false;
        // Builds the skill list and counts entries before the current ID; for example, IDs
        // [1005,1007,1009] with current 1007 give index 1. If the ID is absent, the index ends at
        // the list count, and the wrap below turns it into 0.
        foreach (var item in list_)
        {
            list_所有已解锁技能.Add(MyDataManager.Instance._SOData_Player.F_Get_Player_技能(item));
            if (!is找到索引)
            {
                if (item == _打开时精魄)
                    is找到索引 = true;
                else
                    _在List中索引++;
            }
        }
        // With no unlocked skills the panel hides, and F_关闭修行 then returns early because the
        // object is inactive.
        if (list_所有已解锁技能.Count <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        F_设置技能图片();
        _在List中索引 = F_得到范围内循环的索引(_在List中索引, list_所有已解锁技能.Count);
    }
    public void F_关闭修行()
    {
        // Play is re-enabled before the inactive check, so closing always restores control.
        GameManager._CanPlay = true;
        if (!gameObject.activeSelf)
            return;
        // The chosen ID comes from the wrapped index, and nothing is saved when it matches the ID
        // at opening.
        _当前选中精魄 = list_所有已解锁技能[F_得到范围内循环的索引(_在List中索引, list_所有已解锁技能.Count)]._技能ID;
        if (_打开时精魄 == _当前选中精魄)
        {
            return;
        }
        MyDataManager.Instance._Data_SL._当前使用精魄 = _当前选中精魄;
        //刷新精魄CD
        float cd = list_所有已解锁技能[_在List中索引]._冷却时间;
        GameManager.Instance._PC._Data.F_设置技能CD(GameManager.Instance._PC._Data._精魄TimerID, cd);
    }
    public void F_选中按钮()
    {
        //左侧UI修改
        _UI_加点.F_文字提示(list_所有已解锁技能[_在List中索引]._技能Name);
    }
    public void F_Ani_提示当前选中的精魄()
    {
        F_选中按钮();
    }
    public void F_Ani_可以点击按钮()
    {
        if (!_CanClickBtn)
        {
            _CanClickBtn = true;
            F_设置技能图片();
        }
    }
    public void F_Btn_点击按钮_is左箭头(bool is左箭头)
    {
        // _CanClickBtn stays false after each step until F_Ani_可以点击按钮 runs, so clicks during the
        // slide are dropped.
        if (!_CanClickBtn) return;
        if (!gameObject.activeSelf) return;
        _CanClickBtn = false;
        if (is左箭头)
        {
            // The icon two slots ahead goes into _Img_1 before the animation; with 4 skills and
            // index 3, slot 5 wraps to 1.
            _Img_1.sprite = list_所有已解锁技能[F_得到范围内循环的索引(_在List中索引 + 2, list_所有已解锁技能.Count)]._技能图标;
            _Ani_精魄选择.Play("精魄选择_1", 0, 0);
            _在List中索引++;
        }
        else
        {
            _Img_1.sprite = list_所有已解锁技能[F_得到范围内循环的索引(_在List中索引 - 2, list_所有已解锁技能.Count)]._技能图标;
            _Ani_精魄选择.Play("精魄选择_2", 0, 0);
            _在List中索引--;
        }
        _在List中索引 = F_得到范围内循环的索引(_在List中索引, list_所有已解锁技能.Count);
    }
    void F_设置技能图片()
    {
        // _Img_2, _Img_3 and _Img_4 show the previous, current and next skill around the index.
        _Img_2.sprite = list_所有已解锁技能[F_得到范围内循环的索引(_在List中索引 - 1, list_所有已解锁技能.Count)]._技能图标;
        _Img_3.sprite = list_所有已解锁技能[F_得到范围内循环的索引(_在List中索引, list_所有已解锁技能.Count)]._技能图标;
        _Img_4.sprite = list_所有已解锁技能[F_得到范围内循环的索引(_在List中索引 + 1, list_所有已解锁技能.Count)]._技能图标;
    }
    int F_得到范围内循环的索引(int currI, int count)
    {
        // C# % keeps the dividend's sign, so adding count and taking % again maps negatives into
        // 0..count-1: -1 with count 4 gives 3. count must not be zero.
        return ((currI % count) + count) % count;
    }
}
