/*
 * Tornado hazard that drifts at a random speed and turns every 3 to 5 seconds. It bounces off what
 * it hits, then winds down after a random lifetime and is destroyed 5 seconds later.
 */
using UnityEngine;
using BELTELIO;

/// <summary>
/// 黄风带圣_龙卷风_AI
/// </summary>
public class EnemyAI_黄风带圣_龙卷风 : MonoBehaviour
{

    public Collider2D _自身碰撞器;
    public Collider2D _伤害触发器;
    public Rigidbody2D _Rb2D;


    public float _移动速度1 = 4f;
    public float _移动速度2 = 7f;
    public float _伤害判定频率;

    public float _生命时间1 = 10f;
    public float _生命时间2 = 20f;


    private float _Speed;
    private Vector2 _MoveDir;
    public C_攻击判断 _C_攻击判断;
    private float _Timer;




    public void F_Init(float 伤害)
    {
        _C_攻击判断._伤害 = 伤害;
    }

    private void Start()
    {
        var _PC碰撞器 = GameManager.Instance._PC.GetComponent<Collider2D>();
        // Only the solid collider ignores the player, so the player passes through while the
        // separate trigger still deals damage.
        Physics2D.IgnoreCollision(_自身碰撞器, _PC碰撞器,true);
        this._Speed = Random.Range(this._移动速度1,this._移动速度2);
        // insideUnitCircle can return a vector shorter than 1, which makes the actual speed lower
        // than _Speed.
        this._MoveDir = Random.insideUnitCircle;
        this._Timer = Random.Range(3f, 5f);

        Invoke(nameof(this.F_停止龙卷风), Random.Range(_生命时间1, _生命时间2));
    }

    private void F_停止龙卷风()
    {
        // Turning off the colliders and emission ends damage and lets existing particles fade
        // before F_销毁 runs.
        this._自身碰撞器.enabled = false;
        this._伤害触发器.enabled = false;
        foreach (var _es in this.GetComponentsInChildren<ParticleSystem>())
        {
            var _e = _es.emission;
            _e.enabled = false;
        }
        Invoke(nameof(this.F_销毁), 5f);
    }
    private void F_销毁()
    {
        Destroy(this.gameObject);
    }
    private void FixedUpdate()
    {
        // At the default 0.02 s step, velocity closes 20% of the gap to the target each step.
        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDir * _Speed, Time.fixedDeltaTime * 10);

        if (_Timer > 0)
        {
            _Timer -= Time.fixedDeltaTime;
        }
        else
        {
            _Timer = Random.Range(3f, 5f);
            _Speed = Random.Range(_移动速度1, _移动速度2);
            _MoveDir = _MoveDir.Rotate(Random.Range(20f, 70f) * (Random.value < 0.5f ? 1 : -1));
        }
    }

    protected void OnCollisionEnter2D(Collision2D collision)
    {
        var _norlmal = collision.contacts[0].normal;

        // The direction is reflected about the first contact normal, so it bounces off walls.
        this._MoveDir = Vector2.Reflect(this._MoveDir, _norlmal);

        _Speed = Random.Range(_移动速度1, _移动速度2);
    }

}
