/*
 * Turns dialog-completion callbacks into unlocks and spawns the current companion. F_对话结束回调 casts
 * the IDs to enums, runs the matching unlock and then marks the dialog complete. Unlocks write
 * flags or ID lists into MyDataManager's save data and call F_设置技能CD for the related timer. When a
 * list is empty, the first unlocked ID also becomes the current one. F_生成同伴 instantiates the
 * current companion's prefab near the player, gated by _可以生成同伴, which GameManager's event handlers
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
namespace BELTELIO
{
	/// <summary>
	/// 管理Player相关
	/// </summary>
	public partial class GameManager : BELTELIO_MonoSingleton<GameManager>
	{

		#region 解锁

		/// <summary>
		/// The ints are cast to enums without range checks. A value that matches no case unlocks
		/// nothing, and 解锁_削弱黄风大圣 and 解锁_猪八戒_动态 do nothing here.
		/// </summary>
		public void F_对话结束回调(int 对话类型ID, int 对话回调事件ID)
		{
			Enum_对话 对话类型 = (Enum_对话)对话类型ID;
			Enum_对话回调事件 对话回调事件 = (Enum_对话回调事件)对话回调事件ID;
			Debug.LogError($"对话类型>>{对话类型}----对话回调事件>>{对话回调事件}");

			switch (对话回调事件)
			{
				case Enum_对话回调事件.解锁_定身术: F_解锁_定身术(); break;

				case Enum_对话回调事件.解锁_聚形散气: F_解锁_聚形散气(); break;

				case Enum_对话回调事件.解锁_化形_广智: F_解锁技能_化形(2001); break;

				case Enum_对话回调事件.解锁_身外身法: F_解锁_身外身法(); break;

				case Enum_对话回调事件.解锁_精魄_幽魂: F_解锁技能_精魄(1005); break;

				case Enum_对话回调事件.解锁_出租云: F_解锁_出租云(); break;
				case Enum_对话回调事件.解锁_AK: F_解锁_AK(); break;

				case Enum_对话回调事件.解锁_削弱黄风大圣: break;

				case Enum_对话回调事件.解锁_猪八戒: F_解锁同伴(3001); break;
				case Enum_对话回调事件.解锁_四姐: F_解锁同伴(3002); break;

				case Enum_对话回调事件.解锁_化形_寅虎: F_解锁技能_化形(2002); break;
				case Enum_对话回调事件.解锁_化形_黄龙: F_解锁技能_化形(2003); break;


				//猪八戒动态后设置为对应同伴ID
				case Enum_对话回调事件.解锁_猪八戒_动态: break;

				case Enum_对话回调事件.解锁_萍萍: F_解锁同伴(3003); break;
			}
			// Runs for every callback, including ones that unlocked nothing.
			MyDataManager.Instance.F_完成对话(对话类型ID);
		}
		public void F_解锁_定身术()
		{
			MyDataManager.Instance._Data_SL._解锁_定身术 = true;
			_PC._Data.F_设置技能CD(_PC._Data._定身术TimerID, 1);
		}
		public void F_解锁_聚形散气()
		{
			MyDataManager.Instance._Data_SL._解锁_聚形散气 = true;
			_PC._Data.F_设置技能CD(_PC._Data._聚形散气TimerID, 1);
		}
		/// <summary>
		/// 解锁技能_化形
		/// </summary>
		public void F_解锁技能_化形(int 技能ID)
		{
			// An unknown skill ID logs an error and returns before any save data changes.
			if (MyDataManager.Instance._SOData_Player.F_存在该ID技能(技能ID) == false)
			{
				Debug.LogError($"不存在技能ID>>{技能ID}");
				return;
			}
			var list化形 = MyDataManager.Instance._Data_SL._List_已解锁_变身;
			// The first unlocked form becomes current. For example, unlocking 2001 into an empty
			// list makes 2001 current; unlocking 2002 afterwards adds it but 2001 stays current.
			// Re-unlocking does not add a duplicate, but the timer call still runs.
			if (list化形.Count <= 0)
			{
				MyDataManager.Instance._Data_SL._当前使用变身 = 技能ID;
			}
			if (list化形.Contains(技能ID) == false)
			{
				list化形.Add(技能ID);
			}

			_PC._Data.F_设置技能CD(_PC._Data._化形TimerID, 1);
		}
		public void F_解锁_身外身法()
		{
			MyDataManager.Instance._Data_SL._解锁_身外身法 = true;
			_PC._Data.F_设置技能CD(_PC._Data._身外身法TimerID, 1);
		}

		/// <summary>
		/// 解锁_精魄
		/// </summary>
		public void F_解锁技能_精魄(int 技能ID)
		{

			if (MyDataManager.Instance._SOData_Player.F_存在该ID技能(技能ID) == false)
			{
				Debug.LogError($"不存在技能ID>>{技能ID}");
				return;
			}

			var list精魄 = MyDataManager.Instance._Data_SL._List_已解锁_精魄;
			if (list精魄.Count <= 0)
			{
				MyDataManager.Instance._Data_SL._当前使用精魄 = 技能ID;
			}
			if (list精魄.Contains(技能ID) == false)
			{
				list精魄.Add(技能ID);
			}
			var info = MyDataManager.Instance._SOData_Player.F_Get_Player_技能(技能ID);
			// The tip is raised on every call, even when the spirit was already unlocked.
			EventArgs_Tips_获得精魄.Trigger(info._技能图标, info._技能Name);

			_PC._Data.F_设置技能CD(_PC._Data._精魄TimerID, 1);
		}

		public void F_解锁_出租云()
		{
			MyDataManager.Instance._Data_SL._解锁_出租云 = true;
			var list = MyDataManager.Instance._Data_SL._List_所有上香的地图ID;
			// Adds seven fixed map IDs to _List_所有上香的地图ID in one step.
			list.TryAdd(101);
			list.TryAdd(104);
			list.TryAdd(105);
			list.TryAdd(107);
			list.TryAdd(110);
			list.TryAdd(201);
			list.TryAdd(202);
			// The null-conditional skips the button when its reference is null.
			UIManager.Instance._Data._UI_InGame._InGame_Main._MyBtn_电话?.gameObject.SetActive(true);
		}
		public void F_解锁_AK()
		{
			MyDataManager.Instance._Data_SL._解锁_AK = true;
			UIManager.Instance._Data._UI_InGame._InGame_Main._MyBtn_AK?.gameObject.SetActive(true);
		}
		/// <summary>
		/// 解锁同伴 , 如果存在则不解锁
		/// </summary>
		/// <returns>是否解锁成功 , 如果存在则不解锁</returns>
		public bool F_解锁同伴(int 同伴id)
		{
			// Returns false if the companion is already unlocked, or if its ID is not found by the
			// skill lookup. Only then are the lists left unchanged.
			if (MyDataManager.Instance.F_判断是否解锁同伴(同伴id))
			{
				Debug.LogWarning("已经解锁该同伴>>" + 同伴id);
				return false;
			}
			if (MyDataManager.Instance._SOData_Player.F_存在该ID技能(同伴id) == false)
			{
				Debug.LogWarning("未找到该同伴ID>>" + 同伴id);
				return false;
			}
			var list同伴 = MyDataManager.Instance._Data_SL._List_已解锁_同伴;

			if (list同伴.Count <= 0)
			{
				MyDataManager.Instance._Data_SL._当前使用同伴 = 同伴id;
			}

			if (list同伴.Contains(同伴id) == false)
			{
				list同伴.Add(同伴id);
			}
			return true;
		}



		/// <summary>
		/// 解锁同伴 , 如果存在则不解锁 , 强制生成同伴 , 如果达到3个则不生成
		/// </summary>
		/// <returns>是否解锁成功,强制生成会忽略该返回值 , 如果存在同伴并强制生成 则返回false</returns>
		public bool F_解锁并生成同伴(int 同伴id, Vector2? pos = null, bool 生成烟雾 = false, bool 强制生成 = false, bool 更改朝向 = false, bool 替换成新同伴 = false)
		{

			// The unlock is attempted in every mode, but its result matters only in the default
			// branch.
			bool flag = F_解锁同伴(同伴id);

			//强制生成无视数量 , 且更改为最新解锁的同伴
			if (强制生成)
			{
				// Force mode sets the companion as current and spawns it whatever the count,
				// returning true even if it was already unlocked.
				MyDataManager.Instance._Data_SL._当前使用同伴 = 同伴id;
				F_生成同伴(pos, 生成烟雾, 更改朝向);
			}
			else if (替换成新同伴)
			{
				MyDataManager.Instance._Data_SL._当前使用同伴 = 同伴id;
				// Raises EventArgs_清空同伴(true) before spawning the new companion.
				EventArgs_清空同伴.Trigger(true);
				F_生成同伴(pos, 生成烟雾, 更改朝向);
			}
			else
			{
				if (flag == false) return false;

				// Spawns only when this unlock succeeded and it left fewer than two companions
				// unlocked. The first unlock (count 1) spawns; the second (count 2) returns false
				// without spawning, though it stays unlocked.
				if (MyDataManager.Instance._Data_SL._List_已解锁_同伴.Count >= 2)
				{
					return false;
				}
				F_生成同伴(pos, 生成烟雾, 更改朝向);
			}
			return true;

		}
		/// <summary>
		/// 生成同伴
		/// </summary>
		public void F_生成同伴(Vector2? pos = null, bool 生成烟雾 = false, bool 更改朝向 = false)
		{
			// Returns with no log while a special scene is active.
			if (_可以生成同伴 == false) return;
			if (MyDataManager.Instance.F_判断当前同伴是否解锁())
			{
				// With no position given, the companion appears at the player's position plus a
				// random offset inside a unit circle.
				if (pos == null) pos = (Vector2)_PC.transform.position + UnityEngine.Random.insideUnitCircle;
				int 同伴id = MyDataManager.Instance._Data_SL._当前使用同伴;
				 NPCAI_同伴 同伴 = null;
				//将要销毁,在其他流程中生成,防止这里生成后被销毁 , 因为先订阅对话结束 , 删除 清空同伴事件 , 访问NPC组件也会删除 , 播放一段语音后回到起点,会发现没有生成同伴
				if (同伴id == 3001)//大同伴
				{
					// Only IDs 3001, 3002 and 3003 have prefabs. Any other ID logs a warning and
					// leaves 同伴 null.
					同伴 = (Instantiate(Resources.Load<NPCAI_同伴>("NPCAI_猪八戒"), pos.Value, Quaternion.identity));

				}
				else if (同伴id == 3002)//小同伴
				{
					同伴 = (Instantiate(Resources.Load<NPCAI_同伴>("NPCAI_四姐"), pos.Value, Quaternion.identity));

				}
				else if (同伴id == 3003)//小同伴
				{
					同伴 = (Instantiate(Resources.Load<NPCAI_同伴>("NPCAI_萍萍"), pos.Value, Quaternion.identity));
				}
				else
				{
					Debug.LogWarning($"当前同伴ID<<{同伴id}>>未定义,无法生成同伴");
				}
				if (同伴 != null)
				{
					if (更改朝向)
					{
						// Passes -1 to F_玩家转向 when 更改朝向 is set.
						同伴.F_玩家转向(-1);
					}
					同伴.F_仅强制切换到站立状态();
					if (生成烟雾)
					{
						同伴.F_生成烟雾特效();
					}
				}
				// Raised whenever the current companion is unlocked, even if no prefab matched its
				// ID.
				GameManager.Instance._PC._Data.F_触发玩家三条事件();
				return;
			}
			else
			{
				Debug.LogWarning("当前同伴未解锁,无法生成同伴");
			}
		}

		#endregion
	}

}
