/*
 * Holds an enemy's scene references, per-enemy prefabs and three events. It also provides
 * projectile spawning, a timed death sequence, and short methods that play sounds or spawn
 * effects. EnemyAI_Base raises the events and reaches the rigidbody, animator, sprites and
 * attack-check object through this class. EnemyAni招式 writes damage and knockback onto the
 * attack-check object. The death coroutine is tracked in _Cor_死亡, so a new death call replaces a
 * running one.
 */
using System.Collections;
using BELTELIO;
using UnityEngine;

public class EnemyMono组件 : MonoBehaviour
{
    [Header("精魄附带的相关功能")]

    public bool _死亡后跳 = true;

    /// <summary>
    /// Events start as empty delegates, so raising them with no subscribers needs no null check.
    /// </summary>
    public System.Action _Event_Evemy隐藏 = () => { };
    /// <summary>
    /// Listeners receive a callback. EnemyAI_Base passes one that marks the enemy dead.
    /// </summary>
    public System.Action<System.Action> _Event_Evemy显示 = (System.Action a) => { };
    public System.Action _Event_Evemy死亡 = () => { };

    public Rigidbody2D _Rb2D;
    public Animator _Ani;
    public Enemy出招控制器 _Enemy出招控制器;
    public EnemyAni招式 _EnemyAni招式;
    public C_攻击判断 _C_攻击判断;
    public C_AI_范围检测 _视野范围;
    public C_AI_范围检测 _攻击范围;

    public GameObject _GO_定身术特效;
    public SpriteRenderer _SR_Model;

    public SpriteRenderer _SR_影子;

    public Collider2D _Co2D_自身碰撞器;

    public Transform _Tsf_移动目标;
    public Transform _Tsf_HP;
    public Enum_Enemy _EnemyID;

    [Header("多用于持盾角色")]
    public Enum_Enemy _EnemyID2;

    [Header("可有可无，用于限制活动范围")]
    public C_活动范围 _C_活动范围;

    [Header("狼弓手用于射击")]
    public C_弹道_弓箭 _弓箭Prefab;

    /// <summary>
    /// <br>弹道发射函数<br>
    /// <br>创建预制体并调用初始化函数<br>
    /// </summary>
    public void F_发射弹道(C_弹道 prefab, Vector2 startPos, Vector2 endPos, float atk, IBeAttack 排除对象)
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();

        // The direction is the normalized vector from start to end. Equal points give a zero
        // direction.
        var newED = Instantiate(prefab, startPos, Quaternion.identity);
        newED.F_Init((endPos - startPos).normalized, atk, 排除对象);
    }

    [Header("--幽魂(金池)")]
    public GameObject _拍地板特效Prefab;

    [Header("--虎先锋")]
    public C_弹道_剑气 _C_弹道_剑气Prefab;

    #region 受击死亡
    public Coroutine _Cor_死亡;
    /// <summary>
    /// Restarts the sequence if one is running, using the newest hit position.
    /// </summary>
    public void F_死亡(Vector2 beAttack_Pos)
    {
        if (_Cor_死亡 != null) StopCoroutine(_Cor_死亡);
        _Cor_死亡 = StartCoroutine(Cor_死亡(beAttack_Pos));
    }

    protected IEnumerator Cor_死亡(Vector2 beAttack_Pos)
    {
        // There are two paths. The jump path takes about 2.5 s (0.5 + 1 + 1 of blinking) before
        // deactivation, and the other takes about 2.2 s.
        if (_死亡后跳)
        {
            _Ani.Play("死亡前跳跃");

            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小妖死亡();

            // Launches horizontally at 18 units/s away from the attack point. The speed is zero
            // when both share the same x.
            _Rb2D.velocity = 18 * new Vector2(transform.position.x - beAttack_Pos.x, 0).normalized;

            var asbX = Mathf.Abs(transform.localScale.x);
            // Scale x is positive when the attack point is to the right. Y and z are also set to
            // the absolute x scale.
            transform.localScale = new(beAttack_Pos.x > transform.position.x ? asbX : -asbX, asbX, asbX);

            yield return new WaitForSeconds(0.5f);

            // Collision is turned off only after the jump, so the body still collides while
            // airborne.
            _Co2D_自身碰撞器.enabled = false;
            _Rb2D.velocity = Vector2.zero;

            _Ani.Play("倒地");

            yield return new WaitForSeconds(1f);

            WaitForSeconds wait = new (0.1f);

            // Five off-on blinks at 0.1 s each take 1 s, reusing one WaitForSeconds.
            for (int i = 0; i < 5; i++)
            {
                _SR_Model.SetAlpha(0);
                _SR_影子.SetAlpha(0);
                yield return wait;
                _SR_Model.SetAlpha(1);
                _SR_影子.SetAlpha(1);
                yield return wait;
            }

            // The handle is cleared one frame before deactivation.
            _Cor_死亡 = null;

            yield return null;

            gameObject.SetActive(false);
        }
        else
        {
            // On this path collision is turned off immediately.
            _Co2D_自身碰撞器.enabled = false;

            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小妖死亡();

            _Rb2D.velocity = Vector2.zero;
            _Ani.Play("受击");

            var asbX = Mathf.Abs(transform.localScale.x);
            transform.localScale = new (beAttack_Pos.x > transform.position.x ? asbX : -asbX, asbX, asbX);

            yield return new WaitForSeconds(0.35f);

            _Ani.Play("倒地");

            yield return new WaitForSeconds(0.85f);

            WaitForSeconds wait = new (0.1f);

            for (int i = 0; i < 5; i++)
            {
                _SR_Model.SetAlpha(0);
                _SR_影子.SetAlpha(0);
                yield return wait;
                _SR_Model.SetAlpha(1);
                _SR_影子.SetAlpha(1);
                yield return wait;
            }

            _Cor_死亡 = null;

            yield return null;

            gameObject.SetActive(false);
        }
    }
    #endregion

    #region 动画事件

    #region 普攻
    /// <summary>
    /// Each sound method here and in the regions below only forwards one call to the audio manager.
    /// </summary>
    public void F_Ani_Paly_AudioC_轻击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_轻攻击();
    }

    public void F_Ani_Paly_AudioC_重击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_重攻击();
    }
    #endregion

    #region 幽魂(金池)
    public void F_Ani_Paly_AudioC_砸地()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_砸地();
    }

    public void F_Ani_生成拍地板特效(float size)
    {
        // Sets the x and y scale to size.
        Instantiate(_拍地板特效Prefab, transform.position, Quaternion.identity).transform.localScale = new(size, size);
    }

    public void F_Ani_屏幕震动(float 持续时间)
    {
        // Only the duration varies. The other two arguments are fixed.
        BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(持续时间, 0.25f, 13);
    }
    #endregion

    #region 大角鼠
    public void F_Ani_Play_攻击音效1()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_Boss攻击();
    }

    public void F_Ani_Play_大风车()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_大风车();
    }
    #endregion

    #region 青玉蟾蜍
    public void F_Ani_Play_呱呱跳砸()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱跳砸();
    }

    public void F_Ani_Play_呱呱跳()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Ani_Play_呱呱跳();
    }
    #endregion

    #region 呱呱死后召唤的跳跳怪
    public void F_Ani_生成地裂(float 偏移距离)
    {
        var myLocalScaleX = transform.localScale.x;
        // Reuses _拍地板特效Prefab, offset and flipped toward the facing. With scale x of -1 and an
        // offset of 2, it spawns 2 units left with x scale -1.
        Instantiate(_拍地板特效Prefab, transform.position + new Vector3(myLocalScaleX > 0 ? 偏移距离 : -偏移距离, 0, 0), Quaternion.identity).transform.localScale = new(myLocalScaleX > 0 ? 1 : -1, 1, 1);
    }
    #endregion

    #region 禁军侍卫
    public void F_Ani_Play_挥砍()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_挥砍();
    }

    public void F_Ani_Play_拔刀()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_拔刀();
    }
    #endregion

    #region 呱金吾
    public void F_Ani_Play_AudioC_小呱呱死亡()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小呱呱死亡();
    }

    public void F_Ani_Play_AudioC_撞击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_撞击();
    }

    public void F_Ani_Play_AudioC_撞击_音量(float 音量)
    {
        // The volume is passed through unchanged.
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_撞击_音量(音量);
    }
    #endregion

    #region 虎先锋
    public void F_Ani_Play_虎先锋直拳()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_虎先锋直拳();
    }

    /// <summary>
    /// Lacks the F_Ani_ prefix but works like the other sound methods.
    /// </summary>
    public void F_Play_SFX_虎先锋咆哮()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_虎先锋咆哮();
    }
    #endregion

    #region 兔飞猛进
    public void F_Ani_Play_SFX_投掷()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_投掷();
    }

    public void F_Ani_Play_SFX_重砸()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_重砸();
    }

    public void F_Ani_Play_SFX_大落雷()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_大落雷();
    }
    #endregion

    #region 琴仙&&麻将幽灵
    public void F_Ani_Play_SFX_小电流()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小电流();
    }

    public void F_Ani_Play_SFX_打铁_1()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_打铁_1();
    }
    #endregion

    #region 同伴
    [Header("同伴相关,放这应该没问题")]
    public Transform _Tsf_烟雾;
    public Transform _Tsf_血包;
    public GameObject _烟雾_Prefab;
    public C_Test_血包 _C_Test_血包;
    #endregion

    #endregion
}
