/*
 * Holds the player's scene references, collider presets and tuning values that the player states
 * read through _Mono组件. Start prepares the visuals, hides every form object listed in F_影藏所有化形和精魄,
 * and moves several of those objects' attack checks to the 友方NPC camp. The F_Ani_ methods each
 * forward one call to the AudioManager singleton and keep no state.
 */
using System;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Serialization;
using Sequence = DG.Tweening.Sequence;

public class PlayerMono组件 : MonoBehaviour
{
    public Transform _Tsf_Model;
    public Transform _Tsf_影子;
    public GameObject _GO_完美闪避残影Prefab;
    public Player_蓄力特效 _Player_蓄力特效;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public SpriteRenderer _SR_名刀;
    public ParticleSystem _PS_识破特效;
    public C_攻击判断 _C_攻击判断;
    public GameObject _GO_CO_攻击判断触发器;
    public Rigidbody2D _Rb2D;
    public Animator _Ani;
    public GameObject _GO_拖尾;
    public GameObject _GO_拖尾2;
    /// <summary>
    /// These offset and size pairs are presets for _Co_自身碰撞器; PlayerState_下地狱100层 applies the 下地狱
    /// pair. Being readonly, Unity does not serialize them, so the Inspector cannot override them.
    /// </summary>
    public readonly Vector2 _碰撞器_默认偏移 = new Vector2(0.05f, 0.05f);

    public readonly Vector2 _碰撞器_默认大小 = new Vector2(0.85f, 0.375f);
    public readonly Vector2 _碰撞器_下地狱偏移 = new Vector2(0.05f, 0.7f);

    public readonly Vector2 _碰撞器_下地狱大小 = new Vector2(1.12f, 1.5f);
    public readonly Vector2 _碰撞器_凤翅将军偏移 = new Vector2(0f, 0f);

    public readonly Vector2 _碰撞器_凤翅将军大小 = new Vector2(4.5f, 0.5f);
    public readonly Vector2 _碰撞器_老猴子划船偏移 = new Vector2(0f, 0.2f);

    public readonly Vector2 _碰撞器_老猴子划船大小 = new Vector2(6f, 0.85f);
    public CapsuleCollider2D _Co_自身碰撞器;
    public Material _Mat_阴阳;
    public Material _Mat_默认;
    /// <summary>
    /// Seconds between AK shots. PlayerState_AK resets its countdown to this value after each shot.
    /// </summary>
    public float _子弹间隔CD = 0.03f;
    public PlayerState_马楼跳跳跳_凤翅将军 _GO_凤翅将军;
    public PlayerState_马楼划龙舟_老猴子换船 _GO_老猴子换船;

    [Header("Player")] public EnemyAI_猴子猴孙 _PlayerAI_猴子猴孙;
    public EnemyAI_猴子猴孙_聚形散气 _PlayerAI_猴子猴孙_聚形散气;
    public GameObject _GO_烟雾特效Prefab;
    public Transform _TipsUI;

    public C_特效_火花 _特效_火花Prefab;

    public C_出租云 _C_出租云Prefab;
    public GameObject _打飞机云;

    [Header("精魄/化形")] public EnemyMono组件 _Mono组件_幽魂;
    public EnemyMono组件 _Mono组件_广智;
    public EnemyMono组件 _Mono组件_巡山鬼;
    public EnemyMono组件 _Mono组件_沙二郎;
    public EnemyMono组件 _Mono组件_不能;
    public EnemyMono组件 _Mono组件_二姐;
    public EnemyMono组件 _Mono组件_寅虎;
    public EnemyMono组件 _Mono组件_黄龙;
    public EnemyMono组件 _Mono组件_毒敌;
    [Header("精魄_大呱呱")] public EnemyMono组件 _Mono组件_大呱呱2;
    public EnemyMono组件 _Mono组件_大呱呱3;
    public EnemyMono组件 _Mono组件_大呱呱4;
    public EnemyMono组件 _Mono组件_大呱呱5;
    public EnemyAI_大呱呱5 _Mono_大呱呱5;
    public EnemyMono组件 _Mono组件_大呱呱6;
    [Header("大呱呱_相关预制件(或者组件)")] public Transform _Tsf_精魄_大呱呱2_嘴巴;
    public C_弹道_弓箭 _大呱呱2_小闪电Prefab;
    public Transform _Tsf_精魄_大呱呱3_嘴巴;
    public C_弹道_弓箭 _大呱呱3_小冰锥Prefab;
    public Transform _Tsf_精魄_大呱呱4_嘴巴;
    public C_蛇司药毒瓶 _大呱呱4_蛇司药毒瓶;
    public Enemy_火焰山_天降火球特效 _大呱呱5_火焰弹_Prefab;
    public C_攻击判断 _大呱呱5_火焰弹爆炸伤害_Prefab;
    [Header("相关预制件(或者组件)")] public C_蛇司药毒瓶 _精魄二姐_毒液_Prefab;
    public C_攻击判断 _C_攻击判断_小呱呱爆炸Prefab;
    public C_弹道_弓箭 _C_弹道_弓箭_精魄鼠弩手Prefab;

    public GameObject _GO_黄龙ModelCPro;
    public C_特效_残影残留_小黄龙Pro _GO_黄龙_特效_残影残留;

    public ParticleSystem _PS_黄龙_识破特效;
    public C_攻击判断 _C_毒液_Prefab;
    public Transform _Tsf_精魄_二姐_手;

    [Header("AK")] public GameObject _GO_枪焰;
    public C_弹道 _GO_子弹;

    public Transform _Tsf_枪焰;
    public Transform _Tsf_子弹;

    #region 饶舌

    public RuntimeAnimatorController _AniC_天命人;
    public RuntimeAnimatorController _AniC_大圣;

    #endregion

    /// <summary>
    /// Both 识破 particle objects are switched on here, and the 名刀 sprite is made active but fully
    /// transparent.
    /// </summary>
    private void Start()
    {
        _PS_识破特效.gameObject.SetActive(true);
        _PS_黄龙_识破特效.gameObject.SetActive(true);

        // 设置Model的透明度为1
        _SR_Model.SetAlpha(1f);

        // 设置名刀的预制活跃状态为激活
        _SR_名刀.gameObject.SetActive(true);
        //设置名刀的透明度为0
        _SR_名刀.SetAlpha(0f);

        // 其他初始化操作
        F_影藏所有化形和精魄();

        // 广智, 寅虎 and 黄龙 get the friendly camp plus a fixed damage of 20, 30 and 40.
        _Mono组件_广智._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_广智._C_攻击判断._伤害 = 20f;

        _Mono组件_寅虎._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_寅虎._C_攻击判断._伤害 = 30f;

        _Mono组件_黄龙._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_黄龙._C_攻击判断._伤害 = 40f;
        // 大呱呱2 to 大呱呱6 only get the camp, so they keep whatever damage they already have. 幽魂, 巡山鬼,
        // 沙二郎, 不能, 二姐 and 毒敌 are not touched here.
        _Mono组件_大呱呱2._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_大呱呱3._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_大呱呱4._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_大呱呱5._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
        _Mono组件_大呱呱6._C_攻击判断._阵营 = (Int32)E_战斗阵营.友方NPC;
    }

    /// <summary>
    /// Deactivates all fourteen EnemyMono组件 objects under the 精魄 headers, 大呱呱2 to 大呱呱6 included. It
    /// is public, so other code can call it to reset the forms.
    /// </summary>
    public void F_影藏所有化形和精魄()
    {
        _Mono组件_幽魂.gameObject.SetActive(false);

        _Mono组件_广智.gameObject.SetActive(false);

        _Mono组件_巡山鬼.gameObject.SetActive(false);

        _Mono组件_沙二郎.gameObject.SetActive(false);

        _Mono组件_不能.gameObject.SetActive(false);
        _Mono组件_二姐.gameObject.SetActive(false);
        _Mono组件_寅虎.gameObject.SetActive(false);

        _Mono组件_黄龙.gameObject.SetActive(false);
        _Mono组件_毒敌.gameObject.SetActive(false);

        _Mono组件_大呱呱2.gameObject.SetActive(false);
        _Mono组件_大呱呱3.gameObject.SetActive(false);
        _Mono组件_大呱呱4.gameObject.SetActive(false);
        _Mono组件_大呱呱5.gameObject.SetActive(false);
        _Mono组件_大呱呱6.gameObject.SetActive(false);
    }

    /// <summary>
    /// 所有和动画同名的播放的音效，都挂在这个脚本
    /// </summary>
    public void F_Ani_Paly_AudioC_轻击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_轻攻击();
    }

    public void F_Ani_Paly_AudioC_重击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_重攻击();
    }

    public void F_Ani_Play_SFX_重砸()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_重砸();
    }

    public void F_Ani_Play_SFX_砸地()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_砸地();
    }
}
