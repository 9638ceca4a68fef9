/*
 * List helpers that append a sequence only when it is non-empty, add an item only when it is
 * absent, pick a random element, and shuffle a list in place using UnityEngine.Random.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 集合/列表的方法扩展/
    /// </summary>
    public static class ListExts
    {
        /// <summary>
        /// 尝试添加多个内容到原始列表里/
        /// </summary>
        public static void TryAddRange<T>(this List<T> lists, IEnumerable<T> list)
        {
            if (list != null && list.Count() != 0)
                lists.AddRange(list);
        }

        /// <summary>
        /// 尝试添加内容到列表里/
        /// </summary>
        public static void TryAdd<T>(this List<T> lists, T item)
        {
            // Contains uses the default equality comparer and scans the whole list, so each call
            // costs time linear in the list's length.
            if (lists.Contains(item) == false)
                lists.Add(item);
        }

        /// <summary>
        /// 按随机顺序获取列表中的内容/
        /// </summary>
        public static T GetRandom<T>(this List<T> lists)
        {
            // The integer Random.Range excludes its maximum, so indices run from 0 to Count-1; an
            // empty list throws.
            return lists[Random.Range(0, lists.Count)];
        }

        /// <summary>
        /// 随机列表顺序/
        /// </summary>
        public static void RandOrder<T>(this List<T> list)
        {
            int size = list.Count;
            for (int i = 0; i < size; i++)
            {
                // Each position i swaps with an index drawn from the whole list, which may be i
                // itself.
                int randIndex = Random.Range(0, size);
                T temp = list[i];
                list[i] = list[randIndex];
                list[randIndex] = temp;
            }
        }
    }
}
