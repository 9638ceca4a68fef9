/*
 * A Dictionary that Unity can serialize. Before serialization, every entry is copied into a
 * serialized list of key-value pairs. After deserialization, the dictionary is cleared and rebuilt
 * from that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 可以不Init直接赋值初始化的字典/
    /// </summary>
    [Serializable]
    public class MyDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        [Serializable]
        public struct Pair
        {
            public TKey key;
            public TValue value;
        }

        [SerializeField]
        private List<Pair> pairs = new List<Pair>();

        public void OnBeforeSerialize()
        {
            pairs.Clear();

            foreach (var kv in this)
            {
                pairs.Add(new Pair
                {
                    key = kv.Key,
                    value = kv.Value
                });
            }
        }

        public void OnAfterDeserialize()
        {
            this.Clear();
            foreach (var pair in pairs)
            {
                // Add throws on a duplicate key, so the pairs list edited in the Inspector must
                // keep its keys unique.
                this.Add(pair.key, pair.value);
            }
        }
    }
}
