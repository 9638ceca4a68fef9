/*
 * Publishes events by integer ID. Subscribe appends a handler to that ID's list, and Trigger calls
 * the list in subscription order, synchronously. A handler added twice runs twice per trigger.
 */
using System;
using System.Collections.Generic;

namespace BELTELIO
{
    /// <summary>
    /// 事件管理器/ 按ID订阅，触发时立即按订阅顺序执行/
    /// </summary>
    public class BELTELIO_EventManager : BELTELIO_MonoSingleton<BELTELIO_EventManager>
    {
        private readonly Dictionary<int, List<Action<BELTELIO_EventArgs>>> _Dict_事件 = new Dictionary<int, List<Action<BELTELIO_EventArgs>>>();

        public void Subscribe(int id, Action<BELTELIO_EventArgs> handler)
        {
            if (!_Dict_事件.TryGetValue(id, out var list))
            {
                list = new List<Action<BELTELIO_EventArgs>>();
                _Dict_事件[id] = list;
            }
            list.Add(handler);
        }

        public void UnSubscribe(int id, Action<BELTELIO_EventArgs> handler)
        {
            // Remove takes out only the first matching delegate. An unknown ID does nothing.
            if (_Dict_事件.TryGetValue(id, out var list)) list.Remove(handler);
        }

        public void Trigger(int id, BELTELIO_EventArgs args)
        {
            if (!_Dict_事件.TryGetValue(id, out var list)) return;
            // 快照：回调中订阅或取消不影响本次触发
            foreach (var handler in list.ToArray()) handler?.Invoke(args);
        }
    }
}
