/*
 * Runs the player's spirit skill: entering the state reads the equipped spirit id, starts its
 * cooldown and launches one coroutine for that spirit. Init caches skill and move data and gives
 * each spirit's hitbox or projectile prefab the player's faction and stun value. Most coroutines
 * hide the player sprite, show a spirit form or spawn projectiles with damage of attack × the
 * skill's multiplier, wait through the animation, then spawn smoke and switch to 正常移动. _Cor_精魄 is
 * the shared handle that lets OnEnter and OnExit stop a running coroutine, and OnExit restores
 * alpha, forms, layer collision, drag and mass.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class PlayerState_精魄 : Player_StateBase
{
	/// <summary>
	/// Base damage for 不能, attack × skill multiplier, stored when Cor_不能 starts and scaled there by
	/// the chosen move's coefficient.
	/// </summary>
	private float _不能基础伤害;

	/// <summary>
	/// Skill records cached once in Init; each coroutine reads its multiplier from the 法力消耗 field.
	/// </summary>
	private DataInfo_Player技能 _技能_幽魂;
	private DataInfo_Player技能 _技能_小呱呱;
	private DataInfo_Player技能 _技能_鼠弩手;
	private DataInfo_Player技能 _技能_沙二郎;
	private DataInfo_Player技能 _技能_寻山鬼;
	private DataInfo_Player技能 _技能_不能;
	private DataInfo_Player技能 _技能_二姐;
	private DataInfo_Player技能 _技能_毒敌大王;
	private DataInfo_Player技能 _技能_大铁球;
	private DataInfo_Player技能 _技能_大呱呱;

	/// <summary>
	/// Enemy move data whose 伤害系数 and 击退力度 fields are used only as the min and max of random
	/// ranges, not as damage or knockback.
	/// </summary>
	protected DataInfo_Enemy招式数值 毒液其他参数;
	protected DataInfo_Enemy招式数值 毒液其他参数2;
	/// <summary>
	/// Coefficients for each poison blast spawned by Cor_毒敌大王.
	/// </summary>
	protected DataInfo_Player招式 毒敌毒爆;

	/// <summary>
	/// Damage coefficients for the four moves 不能 can perform, read from enemy move data in Init.
	/// </summary>
	private float _不能招式_攻击架势;
	private float _不能招式_普通拳;
	private float _不能招式_跳砸;
	private float _不能招式_掌波;
	/// <summary>
	/// Handle of the running skill coroutine; null when none is tracked.
	/// </summary>
	protected Coroutine _Cor_精魄;
	public PlayerState_精魄()
	{

	}
	/// <summary>
	/// Must run before OnEnter, since every coroutine reads the fields cached here.
	/// </summary>
	public override Player_StateBase Init(Player_StateData data)
	{
		base.Init(data);

		_技能_幽魂 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1005);
		// Puts the spirit hitbox on the player's faction, with its stun value taken from the
		// skill's duration field.
		_Mono组件._Mono组件_幽魂._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_幽魂._C_攻击判断._僵直伤害 = _技能_幽魂._持续时间;
		_Mono组件._Mono组件_幽魂._C_攻击判断._是强破坏力 = true;

		_技能_小呱呱 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1006);
		_Mono组件._C_攻击判断_小呱呱爆炸Prefab._阵营 = _Mono._阵营;
		_Mono组件._C_攻击判断_小呱呱爆炸Prefab._僵直伤害 = _技能_小呱呱._持续时间;

		_技能_鼠弩手 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1007);
		_Mono组件._C_弹道_弓箭_精魄鼠弩手Prefab._阵营 = _Mono._阵营;
		_Mono组件._C_弹道_弓箭_精魄鼠弩手Prefab._僵直伤害 = _技能_鼠弩手._持续时间;

		_技能_沙二郎 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1008);
		_Mono组件._Mono组件_沙二郎._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_沙二郎._C_攻击判断._僵直伤害 = _技能_沙二郎._持续时间;
		_Mono组件._Mono组件_沙二郎._C_攻击判断._是强破坏力 = true;

		_技能_寻山鬼 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1009);
		_Mono组件._Mono组件_巡山鬼._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_巡山鬼._C_攻击判断._僵直伤害 = _技能_寻山鬼._持续时间;

		_技能_不能 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1010);
		_Mono组件._Mono组件_不能._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_不能._C_攻击判断._僵直伤害 = _技能_不能._持续时间;

		// Enemy move coefficients looked up by id, later multiplied by _不能基础伤害 in Cor_不能.
		_不能招式_攻击架势 = MyDataManager.Instance._SOData_Enemy.F_招式数值(9011)._伤害系数;
		_不能招式_普通拳 = MyDataManager.Instance._SOData_Enemy.F_招式数值(9001)._伤害系数;
		_不能招式_跳砸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(9010)._伤害系数;
		_不能招式_掌波 = MyDataManager.Instance._SOData_Enemy.F_招式数值(9004)._伤害系数;

		_技能_二姐 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1011);
		_Mono组件._Mono组件_二姐._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_二姐._C_攻击判断._僵直伤害 = _技能_二姐._持续时间;

		// Two random ranges for the poison flasks: the first for each flask's value passed to
		// F_Init, the second for the extra flask count.
		毒液其他参数 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13008);
		毒液其他参数2 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13009);

		_技能_毒敌大王 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1012);
		毒敌毒爆 = MyDataManager.Instance._SOData_Player.F_Get_Player_招式系数(2017);
		_Mono组件._Mono组件_毒敌._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_毒敌._C_攻击判断._僵直伤害 = _技能_毒敌大王._持续时间;

		_技能_大铁球 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1013);
		_Mono组件._Mono组件_沙二郎._C_攻击判断._阵营 = _Mono._阵营;
		_Mono组件._Mono组件_沙二郎._C_攻击判断._僵直伤害 = _技能_沙二郎._持续时间;
		_Mono组件._Mono组件_幽魂._C_攻击判断._是强破坏力 = true;

		_技能_大呱呱 = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(1005);
		_Mono组件._大呱呱5_火焰弹爆炸伤害_Prefab._阵营 = _Mono._阵营;

		return this;
	}

	/// <summary>
	/// Picks and starts the spirit coroutine; the state then runs by itself until that coroutine
	/// calls ChangeState.
	/// </summary>
	public override void OnEnter()
	{
		// The equipped spirit comes from save data, so the same state serves every spirit.
		int _技能UID = MyDataManager.Instance._Data_SL._当前使用精魄;

		_Data_Player_技能 = MyDataManager.F_Get_Player_技能(_技能UID);

		// Cooldown starts as the skill starts, using the equipped skill's cooldown time.
		_Data.F_设置技能CD(
			id: _Data._精魄TimerID,
			time: _Data_Player_技能._冷却时间
		);

		// Flag for the duration of the skill; OnExit clears it.
		_Data._释放蓄力状态 = true;

		// Stops any still-tracked coroutine so two skill coroutines never move the player at once.
		if (_Cor_精魄 != null)
		{
			_Mono.StopCoroutine(_Cor_精魄);
		}

		if (_技能UID == 1005)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_幽魂_磕头());
		}
		else if (_技能UID == 1006)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_小呱呱_自爆());
		}
		else if (_技能UID == 1007)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_鼠弩手());
		}
		else if (_技能UID == 1008)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_沙二郎());
		}
		else if (_技能UID == 1009)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_巡山鬼());
		}
		else if (_技能UID == 1010)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_不能());
		}
		else if (_技能UID == 1011)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_二姐_吐毒());
		}
		else if (_技能UID == 1012)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_毒敌大王());
		}
		else if (_技能UID == 1013)
		{
			_Cor_精魄 = _Mono.StartCoroutine(Cor_大铁球());
		}
		else if (_技能UID == 1014)
		{
			// The int overload excludes the upper bound, so this yields 2 to 6 with equal odds.
			switch(UnityEngine.Random.Range(2, 7))
			{
				case 2:
					_Cor_精魄 = _Mono.StartCoroutine(Cor_大呱呱_2());
					break;
				case 3:
					_Cor_精魄 = _Mono.StartCoroutine(Cor_大呱呱_3());
					break;
				case 4:
					_Cor_精魄 = _Mono.StartCoroutine(Cor_大呱呱_4());
					break;
				case 5:
					_Cor_精魄 = _Mono.StartCoroutine(Cor_大呱呱_5());
					break;
				case 6:
					_Cor_精魄 = _Mono.StartCoroutine(Cor_大呱呱_6());
					break;
				default:
					_Cor_精魄 = _Mono.StartCoroutine(Cor_大呱呱_6());
					break;
			}
		}
		else
		{
			// Ids outside 1005–1014 fall back to the 幽魂 skill.
			_Cor_精魄 = _Mono.StartCoroutine(Cor_幽魂_磕头());
		}
	}


	/// <summary>
	/// Undoes what the coroutines change, so leaving the state early restores the player the same
	/// way as finishing normally.
	/// </summary>
	public override void OnExit()
	{
		// Nulling after stopping keeps the next OnEnter from stopping a finished handle.
		if (_Cor_精魄 != null)
		{
			_Mono.StopCoroutine(_Cor_精魄);
			_Cor_精魄 = null;
		}
		_Data._释放蓄力状态 = false;

		_Mono组件._SR_Model.SetAlpha(1f);
		_Mono组件.F_影藏所有化形和精魄();

		// Turns collision between layers 6 and 3 back on.
		Physics2D.IgnoreLayerCollision(6, 3, false);
		// Drag and mass 5 match what Cor_沙二郎 restores itself; coroutines raise mass to 999 so the
		// player is hard to push mid-skill.
		_Rb2D.drag = 5;
		_Rb2D.mass = 5;
	}

	/// <summary>
	/// Electric frog form: after a 0.35 s wind-up, fires 24 bolts straight ahead 0.06 s apart,
	/// about 1.44 s of fire.
	/// </summary>
	protected IEnumerator Cor_大呱呱_2()
	{
		_Rb2D.mass = 999;

		// Damage is attack × multiplier, e.g. 20 × 1.5 = 30, shared by the form's hitbox and every
		// bolt.
		float _手腕伤害 = _Data._攻击力 * _技能_幽魂._法力消耗;
		_Mono组件._Mono组件_大呱呱2._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		// Player sprite hidden while the spirit form shows; OnExit sets alpha back to 1.
		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_大呱呱2.gameObject.SetActive(true);
		_Mono组件._Mono组件_大呱呱2._Ani.Play("引导_类型_2", 0, 0f);

		yield return new WaitForSeconds(0.35f);

		for (int i = 0; i < 24; i++)
		{
			// Sound on every third bolt: i = 0, 3, …, 21 gives 8 plays for 24 bolts.
			if (i % 3 == 0)
			{
				BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱释放电球();
			}
			C_弹道_弓箭 圈圈 = GameObject.Instantiate(_Mono组件._大呱呱2_小闪电Prefab, _Mono组件._Tsf_精魄_大呱呱2_嘴巴.position, Quaternion.identity);
			// Facing is read per bolt, so turning mid-volley changes later bolts.
			Vector2 发射方向 = new Vector2((_Data._朝向右边 ? 1 : -1), 0f);
			圈圈.F_Init(发射方向, _手腕伤害);

			yield return new WaitForSeconds(0.06f);
		}

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		// Cleared before ChangeState so that, if OnExit runs from that call, it finds null and
		// does not stop this coroutine mid-call.
		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Ice frog form: 24 shards 0.04 s apart, each turned by a random angle within ±15° of facing.
	/// </summary>
	protected IEnumerator Cor_大呱呱_3()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_幽魂._法力消耗;
		_Mono组件._Mono组件_大呱呱3._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_大呱呱3.gameObject.SetActive(true);
		_Mono组件._Mono组件_大呱呱3._Ani.Play("引导_类型_2", 0, 0f);

		yield return new WaitForSeconds(0.35f);

		for (int i = 0; i < 24; i++)
		{
			if (i % 3 == 0)
			{
				BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱释放电球();
			}
			C_弹道_弓箭 冰锥 = GameObject.Instantiate(_Mono组件._大呱呱3_小冰锥Prefab, _Mono组件._Tsf_精魄_大呱呱3_嘴巴.position, Quaternion.identity);
			Vector2 中心方向 = new Vector2((_Data._朝向右边 ? 1 : -1), 0f);
			Vector2 天空方向 = BELTELIO.VectorExts.Rotate(中心方向, UnityEngine.Random.Range(-15f, 15f));

			冰锥.F_Init(天空方向, _手腕伤害);

			yield return new WaitForSeconds(0.04f);
		}

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Poison frog form: after 0.35 s, spits flasks through F_生成一个毒液_大呱呱4.
	/// </summary>
	protected IEnumerator Cor_大呱呱_4()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_二姐._法力消耗;
		_Mono组件._Mono组件_大呱呱4._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_大呱呱4.gameObject.SetActive(true);
		_Mono组件._Mono组件_大呱呱4._Ani.Play("引导_类型_1", 0, 0f);

		yield return new WaitForSeconds(0.35f);

		// Count is 2 plus the rounded-up random value; e.g. range 1–3 giving 2.2 becomes 2 + 3 = 5
		// flasks.
		int 生成数量 = 2 + Mathf.CeilToInt(UnityEngine.Random.Range(毒液其他参数2._伤害系数, 毒液其他参数2._击退力度));

		for (int i = 0; i < 生成数量; i++)
		{
			F_生成一个毒液_大呱呱4();
			yield return new WaitForSeconds(0.08f);
		}

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Fire frog form: lobs 4 or 5 fireballs that each leave an explosion hitbox where they land.
	/// </summary>
	protected IEnumerator Cor_大呱呱_5()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_幽魂._法力消耗;
		_Mono组件._Mono组件_大呱呱5._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_大呱呱5.gameObject.SetActive(true);
		_Mono组件._Mono组件_大呱呱5._Ani.Play("引导_类型_1", 0, 0f);

		yield return new WaitForSeconds(0.25f);

		int ranCount = UnityEngine.Random.Range(4, 6);
		for (int i = 0; i < ranCount; i++)
		{
			// Aim point is 8.5 units ahead of the player, at the player's height.
			Vector2 目标位置 = _Mono组件.transform.position + new Vector3((_Data._朝向右边 ? 1 : -1) * 8.5f, 0f);
			// Random offset within the form's radius (at least 0.5 times a unit vector), with
			// height squashed to 60 %.
			Vector2 随机偏移 = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(0.5f, _Mono组件._Mono_大呱呱5._定位半径);
			随机偏移.y *= 0.6f;
			目标位置 += 随机偏移;

			Vector2 _Tsf_发射点 = _Mono组件._Mono_大呱呱5._Tsf_发射点.position;
			Enemy_火焰山_天降火球特效 天降火焰弹 = GameObject.Instantiate(_Mono组件._大呱呱5_火焰弹_Prefab, 目标位置, Quaternion.identity);

			// Targets within 0.5 vertically of the launch point are pushed to exactly 0.5 away,
			// e.g. launch y 2.0, target 2.3 becomes 2.5, so the arc never starts near flat.
			if (Mathf.Abs(目标位置.y - _Tsf_发射点.y) < 0.5f)
			{
				if (目标位置.y < _Tsf_发射点.y)
				{
					目标位置.y = _Tsf_发射点.y - 0.5f;
				}
				else
				{
					目标位置.y = _Tsf_发射点.y + 0.5f;
				}
			}

			// Targets at or above the launch point use the high curve, lower ones the normal
			// curve.
			if (目标位置.y >= _Tsf_发射点.y)
			{
				天降火焰弹.F_Init_生成(目标位置, _Tsf_发射点, _Mono组件._Mono_大呱呱5._Ani_运动曲线_高位);
			}
			else
			{
				天降火焰弹.F_Init_生成(目标位置, _Tsf_发射点, _Mono组件._Mono_大呱呱5._Ani_运动曲线);
			}

			// The callback captures 目标位置 after the adjustment above, so the blast lands where the
			// fireball was aimed. Damage is read from the 大呱呱5 hitbox, knockback from 大呱呱6, when the
			// callback fires, not when the fireball is spawned.
			天降火焰弹.F_发射_结束后销毁(() =>
			{
				if (天降火焰弹 != null && 天降火焰弹.gameObject != null)
				{
					C_攻击判断 weapon = GameObject.Instantiate(_Mono组件._大呱呱5_火焰弹爆炸伤害_Prefab, 目标位置, Quaternion.identity);
					weapon._伤害 = _Mono组件._Mono组件_大呱呱5._C_攻击判断._伤害;
					weapon._击退力度 = _Mono组件._Mono组件_大呱呱6._C_攻击判断._击退力度;
				}
			});

			// Random gap of 0.05–0.15 s between fireballs.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.15f));
		}

		yield return new WaitForSeconds(0.25f);

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Tongue frog form: plays the tongue strike with the animator float 阶段2 set first, then waits
	/// 1.05 s.
	/// </summary>
	protected IEnumerator Cor_大呱呱_6()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_幽魂._法力消耗;
		_Mono组件._Mono组件_大呱呱6._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_大呱呱6.gameObject.SetActive(true);
		_Mono组件._Mono组件_大呱呱6._Ani.SetFloat("阶段2",1f);
		_Mono组件._Mono组件_大呱呱6._Ani.Play("舌头突击", 0, 0f);

		yield return new WaitForSeconds(1.05f);

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Iron-ball dash uses the player's own animation and hitbox, not a spirit form, so the sprite
	/// stays visible.
	/// </summary>
	protected IEnumerator Cor_大铁球()
	{
		_Ani.Play("精魄_大铁球");

		float _手腕伤害 = _Data._攻击力 * _技能_大铁球._法力消耗;
		_Mono组件._C_攻击判断._伤害 = _手腕伤害;
		
		_Mono组件._C_攻击判断._是强破坏力 = true;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		// Uses the input direction, or facing when there is no input.
		Vector2 方向 = _Data._Dir == Vector2.zero ? (new Vector2((_Data._朝向右边 ? 1 : -1), 0f)) : _Data._Dir;

		// Speed 16 for 0.85 s, so at most about 13.6 units before drag.
		_Rb2D.velocity = 方向 * 16f;

		yield return new WaitForSeconds(0.85f);

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}




	/// <summary>
	/// Ghost form: one kowtow animation of 1.15 s with its hitbox marked strong-breaking in Init.
	/// </summary>
	protected IEnumerator Cor_幽魂_磕头()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_幽魂._法力消耗;
		_Mono组件._Mono组件_幽魂._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		(_Mono组件._Mono组件_幽魂 as Enemy_MonoBase_单区域).gameObject.SetActive(true);
		_Mono组件._Mono组件_幽魂._Ani.Play("磕头", 0, 0f);

		yield return new WaitForSeconds(1.15f);

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Poison-king form: after 0.25 s, four blasts march forward, then 0.45 s of recovery.
	/// </summary>
	protected IEnumerator Cor_毒敌大王()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_毒敌大王._法力消耗;
		_Mono组件._Mono组件_毒敌._C_攻击判断._伤害 = _手腕伤害;

		// Sound plays on about 80 % of casts.
		if(UnityEngine.Random.value<0.8f)
		{
			BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_尾后针();
		}

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		(_Mono组件._Mono组件_毒敌 as Enemy_MonoBase_单区域).gameObject.SetActive(true);
		_Mono组件._Mono组件_毒敌._Ani.Play("攻击_尾后针", 0, 0f);

		// Facing captured once so the blast line keeps its direction even if the player turns.
		bool 当前朝右 = _Data._朝向右边;

		yield return new WaitForSeconds(0.25f);

		// i = 0..3 inclusive: blasts at 3, 6, 9 and 12 units ahead, 0.1 s apart.
		for (int i = 0; i <= 3; i++)
		{
			Vector2 近距离毒爆位置 = _Mono组件.transform.position + new Vector3((当前朝右 ? 1 : -1) * (3 + 3 * i), 0f);
			F_生成毒爆(近距离毒爆位置);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.45f);

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}
	private void F_生成毒爆(Vector2 pos)
	{
		C_攻击判断 毒液实例 = GameObject.Instantiate(_Mono组件._C_毒液_Prefab, pos, Quaternion.identity);
		// Damage is the blast coefficient × current attack, e.g. 1.5 × 20 = 30.
		毒液实例._伤害 = 毒敌毒爆._伤害系数 * _Data._攻击力;
		毒液实例._击退力度 = 毒敌毒爆._击退力度;
	}

	/// <summary>
	/// Spawns one 二姐 flask at the form's hand and aims it near a point 12.5 units ahead.
	/// </summary>
	protected void F_生成一个毒液()
	{
		C_蛇司药毒瓶 毒液实例 = GameObject.Instantiate(
			_Mono组件._精魄二姐_毒液_Prefab,
			_Mono组件._Tsf_精魄_二姐_手.position,
			Quaternion.identity
		);

		// Offset within radius 5 with height halved: facing right, x lands in 7.5–17.5 ahead and y
		// within ±2.5.
		Vector2 目标位置 = _Mono组件.transform.position + new Vector3((_Data._朝向右边 ? 1 : -1) * 12.5f, 0f);

		Vector2 随机偏移 = UnityEngine.Random.insideUnitCircle * 5f;
		随机偏移.y *= 0.5f;
		目标位置 += 随机偏移;

		// Damage and stun are read from the 二姐 hitbox, so Cor_二姐_吐毒 must set its damage before
		// calling this.
		毒液实例.F_Init(
			目标位置,
			_Mono组件._Mono组件_二姐._C_攻击判断._伤害,
			_Mono组件._Mono组件_二姐._C_攻击判断._僵直伤害,
			UnityEngine.Random.Range(毒液其他参数._伤害系数, 毒液其他参数._击退力度),
			1
		);
	}

	protected void F_生成一个毒液_大呱呱4()
	{
		C_蛇司药毒瓶 毒液实例 = GameObject.Instantiate(
			_Mono组件._大呱呱4_蛇司药毒瓶,
			_Mono组件._Tsf_精魄_大呱呱4_嘴巴.position,
			Quaternion.identity
		);

		// Same spread as the 二姐 flasks, but centred 9.5 units ahead. The damage comes from the 大呱呱4
		// hitbox, the stun value from 二姐's.
		Vector2 目标位置 = _Mono组件.transform.position + new Vector3((_Data._朝向右边 ? 1 : -1) * 9.5f, 0f);

		Vector2 随机偏移 = UnityEngine.Random.insideUnitCircle * 5f;
		随机偏移.y *= 0.5f;
		目标位置 += 随机偏移;

		毒液实例.F_Init(
			目标位置,
			_Mono组件._Mono组件_大呱呱4._C_攻击判断._伤害,
			_Mono组件._Mono组件_二姐._C_攻击判断._僵直伤害,
			UnityEngine.Random.Range(毒液其他参数._伤害系数, 毒液其他参数._击退力度),
			1
		);
	}

	/// <summary>
	/// Second-sister form: after 0.62 s spits 2 plus a random number of flasks, 0.08 s apart.
	/// </summary>
	protected IEnumerator Cor_二姐_吐毒()
	{
		_Rb2D.mass = 999;

		float _手腕伤害 = _Data._攻击力 * _技能_二姐._法力消耗;
		_Mono组件._Mono组件_二姐._C_攻击判断._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_二姐.gameObject.SetActive(true);
		_Mono组件._Mono组件_二姐._Ani.Play("攻击_吐毒", 0, 0f);

		yield return new WaitForSeconds(0.62f);

		// Same count rule as 大呱呱4: 2 + rounded-up random value from the second range.
		int 生成数量 = 2 + Mathf.CeilToInt(UnityEngine.Random.Range(毒液其他参数2._伤害系数, 毒液其他参数2._击退力度));

		for (int i = 0; i < 生成数量; i++)
		{
			F_生成一个毒液();
			yield return new WaitForSeconds(0.08f);
		}

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}


	/// <summary>
	/// Small frog: the player's own animation dashes forward, then one explosion is spawned.
	/// </summary>
	protected IEnumerator Cor_小呱呱_自爆()
	{
		float _手腕伤害 = _Data._攻击力 * _技能_小呱呱._法力消耗;
		// Damage is written onto the prefab before cloning so each explosion starts with it.
		_Mono组件._C_攻击判断_小呱呱爆炸Prefab._伤害 = _手腕伤害;

		_Ani.Play("精魄_小呱呱");

		yield return new WaitForSeconds(0.33f);

		// Velocity 25 is set three times 0.06 s apart so drag cannot slow the dash during those
		// frames.
		for (int i = 0; i < 3; i++)
		{
			_Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 25, 0);

			yield return new WaitForSeconds(0.06f);
		}

		yield return new WaitForSeconds(0.18f);

		Vector2 effPos = _Mono组件.transform.position;
		// Explosion spawned 1.15 units above where the dash ended.
		GameObject.Instantiate(_Mono组件._C_攻击判断_小呱呱爆炸Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}
	/// <summary>
	/// Rat-crossbow: after 0.75 s, six arrows 0.1 s apart from the player's position.
	/// </summary>
	protected IEnumerator Cor_鼠弩手()
	{
		_Ani.Play("精魄_鼠弩手");
		float _手腕伤害 = _Data._攻击力 * _技能_鼠弩手._法力消耗;
		_Mono组件._C_弹道_弓箭_精魄鼠弩手Prefab._伤害 = _手腕伤害;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return new WaitForSeconds(0.75f);

		for (int i = 0; i < 6; i++)
		{
			F_发射弓箭();

			yield return new WaitForSeconds(0.1f);
		}

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}
	/// <summary>
	/// Each arrow is cloned from the prefab whose damage Cor_鼠弩手 set, and flies horizontally along
	/// facing.
	/// </summary>
	private void F_发射弓箭()
	{
		BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
		GameObject.Instantiate(
							_Mono组件._C_弹道_弓箭_精魄鼠弩手Prefab,
							_Mono.transform.position,
							Quaternion.identity
							).F_Init(_Data._朝向右边 ? Vector2.right : -Vector2.right);
	}

	/// <summary>
	/// Mountain-patrol form: one 1.42 s attack animation; the player does not move.
	/// </summary>
	protected IEnumerator Cor_巡山鬼()
	{
		float _手腕伤害 = _Data._攻击力 * _技能_寻山鬼._法力消耗;
		_Mono组件._Mono组件_巡山鬼._C_攻击判断._伤害 = _手腕伤害;
		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		(_Mono组件._Mono组件_巡山鬼 as Enemy_MonoBase_单区域).gameObject.SetActive(true);
		_Mono组件._Mono组件_巡山鬼._Ani.Play("攻击_3", 0, 0f);

		yield return new WaitForSeconds(1.42f);

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Sand form: 0.6 s wind-up, then a charge along input or facing.
	/// </summary>
	protected IEnumerator Cor_沙二郎()
	{
		float _手腕伤害 = _Data._攻击力 * _技能_沙二郎._法力消耗;
		_Mono组件._Mono组件_沙二郎._C_攻击判断._伤害 = _手腕伤害;

		// Lower drag and high mass keep the charge carrying through contacts.
		_Rb2D.drag = 1.8f;
		_Rb2D.mass = 999;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		(_Mono组件._Mono组件_沙二郎 as Enemy_MonoBase_单区域).gameObject.SetActive(true);
		_Mono组件._Mono组件_沙二郎._Ani.Play("冲撞_0", 0, 0f);

		yield return new WaitForSeconds(0.6f);

		_Mono组件._Mono组件_沙二郎._Ani.Play("冲撞_1", 0, 0f);

		Vector2 currDir = _Data._Dir == Vector2.zero ? (new Vector2((_Data._朝向右边 ? 1 : -1), 0f)) : _Data._Dir;

		// 42 for 0.15 s, then 38 for 0.4 s, roughly 6.3 + 15.2 units before drag.
		_Rb2D.velocity = currDir * 42f;

		yield return new WaitForSeconds(0.15f);
		_Rb2D.velocity = currDir * 38f;

		yield return new WaitForSeconds(0.4f);

		// Restores the same drag and mass OnExit uses.
		_Rb2D.drag = 5;
		_Rb2D.mass = 5;

		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Chooses one of four moves from the current combo step, each with its own coefficient, e.g.
	/// base 40 × 0.8 = 32.
	/// </summary>
	protected IEnumerator Cor_不能()
	{
		
		_Rb2D.mass = 999;

		_不能基础伤害 = _Data._攻击力 * _技能_不能._法力消耗;

		Vector2 effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		_Mono组件._SR_Model.SetAlpha(0f);

		_Mono组件._Mono组件_不能.gameObject.SetActive(true);


		// The combo step decides the move: 轻棍2 a forward punch, 轻棍3 a jump slam, 轻棍4 a palm wave,
		// anything else the stance.
		if (_Data._State_攻击连段_判定 == Player_StateName_Type.轻棍2)
		{
			_Mono组件._Mono组件_不能._C_攻击判断._伤害 = _不能基础伤害 * _不能招式_普通拳;
			_Mono组件._Mono组件_不能._Ani.Play("攻击_三连拳_2",0, 0f);

			yield return new WaitForSeconds(0.2f);

			_Rb2D.velocity = new Vector2((_Data._朝向右边 ? 25 : -25), 0);

			yield return new WaitForSeconds(0.6f);

			// Writes the same step back with a 0.5 s timer, so another cast soon after repeats
			// this move.
			_Data._State_攻击连段_判定Timer = 0.5f;
			_Data._State_攻击连段_判定 = Player_StateName_Type.轻棍2;
		}
		else if (_Data._State_攻击连段_判定 == Player_StateName_Type.轻棍3)
		{
			_Mono组件._Mono组件_不能._C_攻击判断._伤害 = _不能基础伤害 * _不能招式_跳砸;
			_Mono组件._Mono组件_不能._Ani.Play("攻击_跳砸_Player", 0, 0f);

			yield return new WaitForSeconds(0.2f);

			_Rb2D.velocity = new Vector2((_Data._朝向右边 ? 50 : -50), 0);

			yield return new WaitForSeconds(0.6f);

			_Data._State_攻击连段_判定Timer = 0.5f;
			_Data._State_攻击连段_判定 = Player_StateName_Type.轻棍3;
		}
		else if (_Data._State_攻击连段_判定 == Player_StateName_Type.轻棍4)
		{
			_Mono组件._Mono组件_不能._C_攻击判断._伤害 = _不能基础伤害 * _不能招式_掌波;
			_Mono组件._Mono组件_不能._Ani.Play("攻击_三连拳_4", 0, 0f);

			yield return new WaitForSeconds(0.1f);

			// Velocity is opposite to facing, so the palm wave pushes the player backward.
			_Rb2D.velocity = new Vector2((_Data._朝向右边 ? -18 : 18), 0);

			yield return new WaitForSeconds(0.8f);

		}
		else
		{
			// Default stance move with no movement, lasting 0.9 s.
			_Mono组件._Mono组件_不能._C_攻击判断._伤害 = _不能基础伤害 * _不能招式_攻击架势;
			_Mono组件._Mono组件_不能._Ani.Play("攻击架势", 0, 0f);

			yield return new WaitForSeconds(0.9f);
		}


		effPos = _Mono组件.transform.position;
		GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, effPos + new Vector2(0f, 1.15f), Quaternion.identity);

		yield return null;

		_Cor_精魄 = null;
		ChangeState(Player_StateName_Type.正常移动);
	}

	/// <summary>
	/// Empty: timing and the exit to 正常移动 are driven by the coroutines.
	/// </summary>
	public override void OnUpdate()
	{

	}
}
