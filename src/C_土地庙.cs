/*
 * A shrine that shows a "上香" prompt while a layer-3 collider is inside, and wires the interaction
 * key to GameManager.F_上香. It calls that with a fixed map ID or with no arguments, depending on
 * _开启指定ID上香. Awake also turns the box collider into a rectangle that F_得到范围内随机点 samples.
 */
using UnityEngine;
using BELTELIO;

public class C_土地庙 : MonoBehaviour
{
    public Transform _Tsf_UI;
    public BoxCollider2D _BC2D_传送位置;


    ItemUI_交互 _ItemUI_存档点;
    Vector2 _Pos1;
    Vector2 _Pos2;

    public bool _开启指定ID上香;//用来开启指定ID上香的
    public int _当前香_MapID = -1;

    private void Awake()
    {
        // The prompt is created here and destroyed in OnDestroy.
        _ItemUI_存档点 = UIManager.Instance.F_Get_ItemUI_交互();
        _ItemUI_存档点._可见性 = false;
        _ItemUI_存档点.F_SetPos(_Tsf_UI.position);
        _ItemUI_存档点.F_SetText("上香");
        //计算区域大小
        Vector2 pos = _BC2D_传送位置.transform.position;
        var range = _BC2D_传送位置.size / 2f;
        _Pos1 = pos - range;
        _Pos2 = pos + range;
    }
    public Vector2 F_得到范围内随机点()
    {
        // Picks a uniform point in the rectangle; float Random.Range includes both ends.
        return new(Random.Range(_Pos1.x, _Pos2.x), Random.Range(_Pos1.y, _Pos2.y));
    }
    private void OnDestroy()
    {
        if (_ItemUI_存档点 != null)
        {
            Destroy(_ItemUI_存档点.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_存档点._可见性 = true;
            _ItemUI_存档点.F_SetPos(_Tsf_UI.position);
            MyInputManager.Instance._Key_Down_交互 += F_上香;
        }
    }
    
    void F_上香()//土地庙
    {
        if (_开启指定ID上香)
        {
            // With the flag set, it passes _当前香_MapID and true.
            GameManager.Instance.F_上香(_当前香_MapID, true);
        }
        else
        {
            GameManager.Instance.F_上香();
        }
        

    }
    protected virtual void LateUpdate()
    {
        if (_ItemUI_存档点._可见性)
        {
            _ItemUI_存档点.F_SetPos(_Tsf_UI.position);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_存档点._可见性 = false;
            MyInputManager.Instance._Key_Down_交互 -= F_上香;
        }
    }

    private void OnDisable()
    {
        // Also unsubscribes on disable, so a shrine turned off while occupied stops reacting to
        // the key.
        MyInputManager.Instance._Key_Down_交互 -= F_上香;
    }
}
