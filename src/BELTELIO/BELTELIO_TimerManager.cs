/*
 * Keeps a list of timers and advances each one every frame with the scaled and unscaled frame
 * time. When a timer fires with no loops left, it is marked done and removed, and then its
 * callback runs. IDs count up from int.MinValue; the overload with an ID replaces any timer that
 * already has that ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 计时器管理器/ 每帧按各自的时间模式更新BELTELIO_Timer/
    /// </summary>
    public class BELTELIO_TimerManager : BELTELIO_MonoSingleton<BELTELIO_TimerManager>
    {
        private readonly List<BELTELIO_Timer> _List_Timer = new List<BELTELIO_Timer>();
        private int _mNextID = int.MinValue;

        /// <summary>
        /// 添加计时器，返回新ID/
        /// </summary>
        public int AddTimer(object owner, float 时间, Action cb, float 延时 = 0, BELTELIO_UpdateTimeMode mode = BELTELIO_UpdateTimeMode.默认, int 循环次数 = 1)
        {
            int id = _mNextID++;
            _List_Timer.Add(new BELTELIO_Timer(owner, id, 时间, cb, 延时, mode, 循环次数));
            return id;
        }

        /// <summary>
        /// 用指定ID添加计时器，替换同ID的计时器/
        /// </summary>
        public int AddTimer(object owner, int id, float 时间, Action cb, float 延时 = 0, BELTELIO_UpdateTimeMode mode = BELTELIO_UpdateTimeMode.默认, int 循环次数 = 1)
        {
            RemoveTimer(id);
            _List_Timer.Add(new BELTELIO_Timer(owner, id, 时间, cb, 延时, mode, 循环次数));
            return id;
        }

        /// <summary>
        /// 取消计时器，不执行回调/
        /// </summary>
        public void RemoveTimer(int id)
        {
            _List_Timer.RemoveAll(t => t._ID == id);
        }

        private void Update()
        {
            // The loop walks a copy, so callbacks can add or remove timers. The Contains check
            // skips timers removed earlier in the same pass.
            foreach (var timer in _List_Timer.ToArray())
            {
                if (timer._Is完成 || !_List_Timer.Contains(timer)) continue;
                // 所属的Unity物体已销毁则丢弃
                if (timer._Owner is UnityEngine.Object owner && owner == null)
                {
                    _List_Timer.Remove(timer);
                    continue;
                }
                if (timer.UpdateTime(Time.deltaTime, Time.unscaledDeltaTime, 1))
                {
                    // A timer that fires with loops left stays in the list and fires again later.
                    if (timer._循环次数 <= 0)
                    {
                        timer._Is完成 = true;
                        _List_Timer.Remove(timer);
                    }
                    timer._OnComplete?.Invoke();
                }
            }
        }
    }
}
