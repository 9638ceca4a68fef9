/*
 * Enemy state data with an optional shield layered on top of HP. The constructor picks the HP bar:
 * with a shield, the shielded bar, max shield HP from the enemy's base stats by _EnemyID2, and the
 * animator float _有盾 set to 1. Without a shield, it uses a plain bar. F_显示 refills the shield to
 * max and pushes both bars, hidden.
 */
using BELTELIO;
using UnityEngine;

public class Enemy_StateData_鼠校尉 : Enemy_StateData_Base
{
    public float _护盾血量Max;
    /// <summary>
    /// With a shield this stays 0 until F_显示 refills it. Without a shield it is -100, so any check
    /// for shield HP above 0 fails.
    /// </summary>
    public float _Curr生命_盾;

    protected ItemUI_EnemyHP_带盾 _UI_HP_带盾;

    public bool _有盾 = true;

    public Enemy_StateData_鼠校尉(EnemyAI_鼠校尉 mono, bool 有盾) : base(mono)
    {

        _有盾 = 有盾 ;
        if (_有盾)
        {
            _护盾血量Max = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_基础数值((int)_Mono组件._EnemyID2)._生命值;
            _UI_HP_带盾 = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_EnemyHP_带盾();
            // The shielded bar also becomes _UI_HP, so the normal HP setter and the shield setter
            // update the same widget.
            _UI_HP = _UI_HP_带盾;
            _Mono组件._Ani.SetFloat("_有盾", 1f);
        }
        else
        {
            _Curr生命_盾 = -100f;
            _UI_HP = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_EnemyHP();
        }
    }



    /// <summary>
    /// Left empty. The bar is already chosen in the constructor.
    /// </summary>
    public override void F_获取血条UI()
    {

    }
    public override void F_设置UI血量(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_HP == null) return;
        _UI_HP._可见性 = _可见性;
        _UI_HP.F_SetVal(currHP, maxHP);
    }
    public void F_设置UI血量_盾(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_HP == null) return;
        _UI_HP._可见性 = _可见性;
        _UI_HP_带盾.F_SetVal_盾(currHP, maxHP);
    }
    public override void F_显示()
    {
        base.F_显示();
        if (_有盾)
        {
            // Every show restores the shield to full and hides both bars until something else
            // makes them visible.
            _Curr生命_盾 = _护盾血量Max;
            F_设置UI血量(_Curr生命, _MaxHP, false);
            F_设置UI血量_盾(_Curr生命_盾, _护盾血量Max, false);
            _Mono组件._Ani.SetFloat("_有盾", 1f);

        }
    }
    public override void F_隐藏()
    {
        base.F_隐藏();
    }



}
