/*
 * Acts as a singleton that holds game-wide static flags, creates the player on first use, and
 * routes player actions (incense, bells, chests, drinking, meditation) to MyDataManager,
 * UIManager, AudioManager and game events. Start subscribes to the start-game, map-switch-end and
 * special-scene events. Together these decide, through _可以生成同伴, whether F_生成同伴 in
 * GameManager_Player.cs may spawn a companion. Update does nothing while _CanPlay is false.
 * Otherwise it adds playtime to the save data and saves on a countdown timer.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace BELTELIO
{
	public partial class GameManager : BELTELIO_MonoSingleton<GameManager>
	{

		/// <summary>
		/// Inspector mirror of the static _暂停游戏. Update copies the value every frame, even while
		/// _CanPlay is false.
		/// </summary>
		public bool _只读_暂停游戏;
		/// <summary>
		/// Starts paused and not playable; other code flips these flags.
		/// </summary>
		public static bool _暂停游戏 { get; set; } = true;
		public static bool _CanPlay { get; set; } = false;
		public static bool _Can上香 = true;
		public static bool _Can传送 = true;
		public static bool _10倍攻击;
		public static bool _10倍移速;
		public static bool _3豆状态;
		public static bool _免疫伤害;

		public bool _只读_CanPlay;

		private PlayerController _mPC;
		/// <summary>
		/// On first access, loads the "Player" prefab from Resources, instantiates it under this
		/// object and calls Init. Later accesses return the cached instance. Unity's == null also
		/// treats a destroyed player as null, so a new player is created after destruction.
		/// </summary>
		public PlayerController _PC
		{
			get
			{
				if (_mPC == null)
				{
					_mPC = Instantiate(Resources.Load<PlayerController>("Player"), transform).Init();
				}
				return _mPC;
			}
			// Setting null makes the next get create a fresh player.
			set => _mPC = value;
		}
		public static bool _传送动画结束 = false;

		public static bool _开启时间积累 = false;

		[Obsolete]
		public NPCAI_同伴 _m_NPCAI_猪八戒;
		[Obsolete]
		public NPCAI_同伴 _m_NPCAI_四姐;

		private void Start()
		{
			Debug.Log("设备模型：" + SystemInfo.deviceModel);
			Debug.Log("设备名称：" + SystemInfo.deviceName);
			Debug.Log("设备类型：" + SystemInfo.deviceType.ToString());

			// These subscriptions happen in Start, so events raised before Start are not received.
			BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_开始游戏._EventID, F_开始游戏Args);
			BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图_结束._EventID, F_EventArgs_切换地图_结束Args);
			BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_特殊场景._EventID, F_特殊场景);

		}
		private void F_EventArgs_切换地图_结束Args(BELTELIO_EventArgs args)
		{
			// Runs after every map switch. F_生成同伴 returns early while _可以生成同伴 is false.
			F_生成同伴();
		}
		public void F_特殊场景(BELTELIO_EventArgs args)
		{
			EventArgs_特殊场景 progressArgs = args as EventArgs_特殊场景;
			// Entering a special scene blocks companion spawning, and leaving it allows spawning
			// again.
			_可以生成同伴 = !progressArgs._是进入;
		}
		private bool _可以生成同伴 = true;
		private void F_开始游戏Args(BELTELIO_EventArgs args)
		{
			// Starting a game always re-enables spawning, whatever the last special-scene event
			// was.
			_可以生成同伴 = true;
		}
		/// <summary>
		/// Seconds left until the next autosave. The first save comes about 10 s into play. After
		/// each save the timer resets to 5, so later saves come about every 5 s plus one frame.
		/// </summary>
		public float _SaveTimeTimer = 10;
		private void Update()
		{
			_只读_暂停游戏 = _暂停游戏;
			_只读_CanPlay = _CanPlay;
			if (_CanPlay == false)
			{
				return;
			}

			if (_开启时间积累)
			{
				// Playtime grows only while both _CanPlay and _开启时间积累 are true.
				MyDataManager.Instance._Data_SL._该存档游玩时间 += Time.deltaTime;
			}
			if (_SaveTimeTimer >= 0)
			{
				_SaveTimeTimer -= Time.deltaTime;
			}
			else
			{
				_SaveTimeTimer = 5;
				MyDataManager.Instance.F_保存数据();
			}
		}
		public Transform F_EnemyGetPlayerPos()
		{
			// Reading _PC creates the player if none exists yet.
			return _PC.transform;
		}
		public PlayerController F_显示玩家()
		{
			return _PC;
		}
		/// <summary>
		/// 还是集中监听后来得到的经验值来升级吧,更好便于管理
		/// </summary>
		/// <param name="val"></param>
		public void F_获得经验(float val)
		{
			_PC._Data.F_增加经验(val);
		}

		/// <summary>
		/// 敲钟
		/// </summary>
		public void F_敲钟(int 铜钟ID)
		{
			Debug.LogError("敲钟");
			MyDataManager.Instance.F_敲钟(铜钟ID);
		}
		/// <summary>
		/// 上香
		/// </summary>
		public void F_上香()
		{
			Debug.LogError($"_Can上香<<{_Can上香}");
			// Requires both _CanPlay and _Can上香, then delegates with the current map's ID.
			if (!_CanPlay) return;
			if (!_Can上香) return;
			//在地图上香
			MapController map = MapManager.Instance.F_得到当前地图();
			F_上香(map._MapID, true);
		}



		/// <summary>
		/// 上香
		/// </summary>
		/// <param name="mapID"></param>
		public void F_上香(int mapID, bool 需要提示 = true)
		{
		
			// Returns only when both flags are false. It then clears _Can上香, so the parameterless
			// overload refuses further calls until something sets the flag true again.
			if (!_CanPlay && !_Can上香) return;
			_Can上香 = false;
			// Order: record the incense in save data, raise the event with the map names, play the
			// sound, then respawn.
			MyDataManager.Instance.F_上香(mapID);
			MapManager.Instance.F_传入地图ID获得大小地图名字(mapID, out string majorName, out string minorName);
			EventArgs_上香.Trigger(majorName, minorName, 需要提示);
			AudioManager.Instance.F_Play_SFX_玩家_上香();
			F_重生();
		}
		/// <summary>
		/// 使用通行卡时调用
		/// </summary>
		public void F_重生()
		{
			//更新界面可用的地图选项 , 通过事件了订阅UI激活
			UIManager.Instance.F_重生();
			// UIManager is updated before the respawn event is raised.
			EventArgs_Player重生.Trigger();

		}
		#region 道具物品效果

		/// <summary>
		/// 开箱
		/// </summary>
		/// <param name="物品ID"></param>
		public void F_开箱(int 物品ID)
		{
			DataInfo_Porp porpInfo = MyDataManager.Instance._SOData_Prop.F_Porp_ID_Get_Info(物品ID);
			// An unknown ID logs an error and returns with no tip, no effect and no save.
			if (porpInfo == null)
			{
				Debug.LogError($"没有找到物品ID<<{物品ID}");
				return;
			}
			Debug.LogError($"获得物品ID<<{物品ID}");
			EventArgs_道具提示.Trigger(porpInfo);

			// Effect 101 grants experience and returns early. It skips the item-ID bookkeeping and
			// the final save.
			if (porpInfo._效果ID == 101)
			{
				F_获得经验(porpInfo._效果Val);
				return;
			}
			// Effects 102 to 105 add _效果Val to one permanent buff stat; for example, effect 102
			// with Val 5 adds 5 to 攻击力. Any other effect ID changes no stat.
			if (porpInfo._效果ID == 102)//攻击力
			{
				MyDataManager.Instance._Data_SL._Player_BuffInfo_永久._攻击力 += porpInfo._效果Val;
			}
			else if (porpInfo._效果ID == 103)//生命值
			{
				MyDataManager.Instance._Data_SL._Player_BuffInfo_永久._生命值 += porpInfo._效果Val;
			}
			else if (porpInfo._效果ID == 104)//法力值
			{
				MyDataManager.Instance._Data_SL._Player_BuffInfo_永久._法力值 += porpInfo._效果Val;
			}
			else if (porpInfo._效果ID == 105)//气力值
			{
				MyDataManager.Instance._Data_SL._Player_BuffInfo_永久._气力值 += porpInfo._效果Val;
			}
			// This chain is keyed on the item ID, not the effect ID, so it runs independently of
			// the stat branch above.
			if (物品ID == 1001) MyDataManager.Instance._Data_SL._获得醒酒石 = true;
			else if (物品ID == 1002) MyDataManager.Instance._Data_SL._获得金片 = true;
			else if (物品ID == 1003) MyDataManager.Instance._Data_SL._获得石之厉 = true;
			else if (物品ID == 102) MyDataManager.Instance._Data_SL._道具_102++;
			else if (物品ID == 103) MyDataManager.Instance._Data_SL._道具_103++;
			else if (物品ID == 104) MyDataManager.Instance._Data_SL._道具_104++;
			else if (物品ID == 105) MyDataManager.Instance._Data_SL._道具_105++;
			//只有包含才能增加套装
			else if (物品ID == 6001)
			{
				MyDataManager.Instance._Data_SL._道具_6001++;
				// Every fifth 6001 item resets the counter to 0 (for example, 4 becomes 5, then
				// 0). It unlocks set 4002, equips it, refreshes the player's set, and starts a
				// dialog unless dialog 6014 is already done.
				if (MyDataManager.Instance._Data_SL._道具_6001 == 5)
				{

					MyDataManager.Instance._Data_SL._道具_6001 = 0;
					MyDataManager.Instance._Data_SL._List_已解锁_套装.TryAdd(4002);
					MyDataManager.Instance._Data_SL._当前使用套装 = 4002;
					GameManager.Instance._PC._Data.F_检查并更新套装();
					if (!MyDataManager.Instance.F_判断对话(6014))
					{
						UIManager.Instance.F_触发对话(Enum_对话.进入水帘洞后_金箍棒后);
					}
				}

			}
			// A single save covers every path that reaches here.
			MyDataManager.Instance.F_保存数据();
		}
		/// <summary>
		/// 喝酒
		/// </summary>
		public void F_喝假酒()
		{
			// Adds 1 to _Curr酒 and 66 to _Curr法力 directly, then runs the controller's drinking
			// behaviour.
			_PC._Data._Curr酒 += 1;//增加专注力
			_PC._Data._Curr法力 += 66;//增加法力值
			_PC.F_喝酒();
		}

		#endregion

		/// <summary>
		/// 打坐
		/// </summary>
		public void F_打坐(int 打坐点ID, Vector2 pos)
		{
			if (!_CanPlay) return;
			// When F_判断并保存该打坐点 returns true, the player gains experience equal to _mMax下一级所需经验.
			if (MyDataManager.Instance.F_判断并保存该打坐点(打坐点ID))
			{
				_PC._Data.F_增加经验(_PC._Data._mMax下一级所需经验);
			}
			// Calls through the backing field, so unlike _PC it does not create the player.
			_mPC.F_打坐(pos);
		}

	}

}
