/*
 * A firecracker that can be picked up, thrown and exploded. While idle it is a static body that
 * shows a 举起 prompt to a layer-3 collider; the interact key hands it to the player through F_拿起爆竹
 * and deactivates it. F_被丢出 brings it back as a dynamic body with a countdown. It explodes when
 * the countdown reaches zero or its trigger touches layer 6. An attack also arms it with a 0.7 s
 * fuse. F_引爆 raises _Event_引爆, spawns _爆炸特效Prefab and destroys the firecracker, and OnDestroy then
 * destroys both UI items.
 */
using UnityEngine;
using BELTELIO;

public class C_爆竹 : MonoBehaviour, IBeAttack
{
    public Rigidbody2D _Rb2D;
    public Collider2D _Co2D;

    public Collider2D _Co2D_触发器;
    private bool _已经拿起;
    private bool _已经丢出;


    private bool _已经引爆;  //引爆会创建 攻击判断 那个会发出攻击判定 ,然后引爆后立即屏蔽该物体的 其他碰撞和实践 应为触发器会一直存在
    public Transform _Tsf_UI;
    private ItemUI_交互 _ItemUI_交互键;
    [HideInInspector]
    public ItemUI_文本 _ItemUI_倒计时;
    public SpriteRenderer _SR;
    public GameObject _GO_触发特效;

    public C_攻击判断 _爆炸特效Prefab;
    

    public Animator _Ani;

    private Vector2 _Dir;
    private float _倒计时Timer;
    void Awake()
    {

        // Damage and stagger come from enemy base data 10309. They are written to the _爆炸特效Prefab
        // reference before any Instantiate, so each spawned explosion carries them.
        var 爆竹的基础数值 = MyDataManager.Instance._SOData_Enemy.F_基础数值(10309);
        _爆炸特效Prefab._伤害 = 爆竹的基础数值._攻击力;
        _爆炸特效Prefab._僵直伤害= 爆竹的基础数值._僵直数值;
        _爆炸特效Prefab._击退力度 = 10;
        Debug.LogError("我是爆竹");
        _Rb2D.bodyType = RigidbodyType2D.Static;
        _ItemUI_交互键 = UIManager.Instance.F_Get_ItemUI_交互();
        _ItemUI_倒计时 = UIManager.Instance.F_Get_ItemUI_文本();
        _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
        _ItemUI_交互键.F_SetText("举起");
        _已经丢出 = false;
        _已经引爆 = false;
        _已经拿起 = false;

        _ItemUI_交互键._可见性 = false;
        _ItemUI_倒计时._可见性 = false;
        _GO_触发特效.SetActive(false);
    }
    public void F_空降()
    {
        _Ani.Play("空降",0,0);
    }
    void OnEnable()
    {

    }
    void OnDestroy()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_交互;
        _Event_引爆 = null;
       
        if(_ItemUI_交互键!=null)
        {
            Destroy(_ItemUI_交互键.gameObject);
            _ItemUI_交互键 = null;
        }
        if(_ItemUI_倒计时!=null)
        {
            Destroy(_ItemUI_倒计时.gameObject);
            _ItemUI_倒计时= null;
        }
    }
    /// <summary>
    /// Always reports 阵营 2; the setter stores nothing.
    /// </summary>
    public int _阵营 { get
        {
            return 2;
        } set =>Debug.LogError(114514) ;}
    public Vector2 _BeAttack_Pos { get ; set; }
    public float _BeAttack_击退力度 { get; set; }
    #region  被丢出
    /// <summary>
    /// 倒计时 is the fuse length in seconds. The body appears one dir length ahead of startPos.
    /// Velocity is not set here; it comes from F_Ani_Set速度 along _Dir.
    /// </summary>
    public void F_被丢出( float  倒计时, Vector2 startPos,Vector2 dir)
    {
        _倒计时Timer = 倒计时;
        _已经丢出 = true;
        gameObject.SetActive(true);
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;

        _Dir = dir;
        transform.position = startPos + dir;
        _Ani.Play("丢出", 0, 0f);
        _Co2D_触发器.enabled = true;
    }

    public void F_Ani_Set速度 (float 速度)
    {
        _Rb2D.velocity = _Dir * 速度;
    }

    public void F_引爆(Vector2 pos)
    {
        Debug.LogError("爆竹爆炸");
        // Listeners are notified before destruction; the event starts with an empty handler, so
        // Invoke does not throw when nobody has subscribed.
        _Event_引爆.Invoke();


        //开始爆炸,所有东西
        _ItemUI_倒计时._可见性 =false;
        // Destroy takes effect at the end of the frame, and this flag stops trigger and LateUpdate
        // work until then.
        _已经引爆 = true;
        Instantiate(_爆炸特效Prefab, pos, Quaternion.identity);

        Destroy(gameObject);
    }
    #endregion
    public void F_交互()
    {
        // The press is ignored unless the player is moving normally, and the subscription stays in
        // place so a later press can still pick the firecracker up.
        if (!GameManager.Instance._PC._Is_正常移动)
            return;
        MyInputManager.Instance._Key_Down_交互 -= F_交互;

        _已经拿起 = true;
        _ItemUI_交互键._可见性 = false;
        _Co2D_触发器.enabled = false;
        GameManager.Instance._PC.F_拿起爆竹(this);
        gameObject.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (_已经引爆)
            return;
        // Once thrown, contact with layer 6 explodes it where it is, and pickup prompts are no
        // longer offered.
        if (_已经丢出)
        {
            if (collision.gameObject.layer == 6)
            {
                F_引爆(transform.position);
            }
            return;
        }
        if (_已经拿起)
            return;
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_交互键._可见性 = true;
            _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
            MyInputManager.Instance._Key_Down_交互 += F_交互;
        }
    }
    protected virtual void LateUpdate()
    {
        if (_已经引爆)
            return;
        if(_已经丢出)
        {
            _倒计时Timer-=Time.deltaTime; 
            _ItemUI_倒计时.F_SetPos(_Tsf_UI.position);
            // The countdown shows one decimal; for example, 0.73 s left displays as 0.7.
            _ItemUI_倒计时.F_SetText(_倒计时Timer.ToString("0.0"));
            if(_倒计时Timer<=0)
            {

                F_引爆(transform.position);
            }
            return;
        }
        if (_ItemUI_交互键._可见性)
        {
  
            _ItemUI_交互键.F_SetPos(_Tsf_UI.position);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (_已经拿起)
            return;
        if (collision.gameObject.layer == 3)
        {
            _ItemUI_交互键._可见性 = false;
            MyInputManager.Instance._Key_Down_交互 -= F_交互;
        }
    }
    void OnDisable()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_交互;
    }


    //被触发引爆
    public void BeAttack(AttackInfo attackInfo)
    {
        // Only the first hit counts. Setting _已经拿起 and _已经丢出 moves the trigger and LateUpdate into
        // the thrown path, so the countdown runs and layer 6 contact explodes it.
        if (_已经被攻击)
            return;
        _已经被攻击 = true;
        _已经拿起 = true;
        _已经丢出 = true;

        MyInputManager.Instance._Key_Down_交互 -= F_交互;
        Debug.LogError(">>>>>>>>>>>>>>>>>>>>>>>>>");
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;







        _ItemUI_交互键._可见性 = false;
        _ItemUI_倒计时._可见性 = true;
        _倒计时Timer = .7f;

        // The push is horizontal and away from the attacker; an attack from the left, where
        // atk_Pos.x is smaller, sends it right at speed 30.
        _Dir = new Vector2(attackInfo.atk_Pos.x < transform.position.x ? 1 : -1,0);
        F_Ani_Set速度(30);
    }
    private bool _已经被攻击;
    #region 引爆事件
    public event System.Action _Event_引爆 = () => { };

    #endregion

}
