/*
 * A chest that shows an 打开 prompt while a layer-3 collider is inside its trigger; pressing the
 * interact key opens a web page through Application.OpenURL. The prompt is a UI item taken from
 * UIManager in Awake, kept at _Tsf_UI each LateUpdate while visible, and destroyed with the chest.
 * F_显示 sets visibility from _BossName and restores a saved drop position. F_空降显示 shows the chest
 * at a given point, plays the 空降 animation and, when _需要同步位置 is set, saves that point under _宝箱ID.
 */
using UnityEngine;

public class C_宝箱_新春 : MonoBehaviour,IEnemy
{
    [Header("哪个boss被击杀后出现,需要'C_Boss生成器'引用,在boss死亡后回判断刷新宝箱状态,小于0应该都没用")]
    public Enum_Enemy _BossName;
    public int _宝箱ID;

    public bool _需要同步位置;
    public Transform _Tsf_UI;
    private ItemUI_交互 _ItemUI_交互键;
    void Awake()
    {
        _ItemUI_交互键 = UIManager.Instance.F_Get_ItemUI_交互();
        _ItemUI_交互键._可见性 = false;
        _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
        _ItemUI_交互键.F_SetText("打开");
    }
    private void OnDestroy()
    {
        if(_ItemUI_交互键!=null)
        {
            Destroy(_ItemUI_交互键.gameObject);
        }
    }
    public void F_开箱()
    {
        // Unsubscribing first means one press opens the page once; the player must leave and
        // re-enter the trigger to subscribe again.
        MyInputManager.Instance._Key_Down_交互 -= F_开箱;

        Application.OpenURL("https://www.bilibili.com/video/BV1zZ4y1d7jH");
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_交互键._可见性 = true;
            _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
            MyInputManager.Instance._Key_Down_交互 += F_开箱;
        }
    }
    protected virtual void LateUpdate()
    {
        if (_ItemUI_交互键._可见性)
        {
  
            _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_交互键._可见性 = false;
            MyInputManager.Instance._Key_Down_交互 -= F_开箱;
        }
    }
    void OnDisable()
    {
        // Removing the handler on disable stops a hidden chest from reacting to the key; removing
        // a handler that is not attached does nothing.
        MyInputManager.Instance._Key_Down_交互 -= F_开箱;
    }


    #region 
    public void F_隐藏()
    {
        gameObject.SetActive(false);
    }

    public void F_显示()
    {
        if(_需要同步位置) 
        {
            if(MyDataManager.Instance.F_TryGet空降宝箱位置(_宝箱ID,out var pos))
            {
                transform.position = pos;
            }
        }
        // Enum_Enemy.NULL means no boss requirement; otherwise the enum's integer value is checked
        // against the defeat records.
        if (_BossName == Enum_Enemy.NULL)
        {
            gameObject.SetActive(true);
        }
        else if (MyDataManager.Instance.F_判断Boss是否已经击败((int)_BossName))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


    public void F_空降显示(Vector2 pos)
    {
        if(_需要同步位置)
        {
            transform.position = pos;
            MyDataManager.Instance.F_保存空降宝箱位置(_宝箱ID,pos);
        }
        gameObject.SetActive(true);
        gameObject.GetComponent<Animator>().Play("空降");
    }

    public void F_重置()
    {
    }
    #endregion
}
