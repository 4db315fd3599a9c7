/*
 * Adds ForEach to Dictionary. One form calls an action for every entry; the other stops at the
 * first entry for which its function returns true. Both enumerate the dictionary itself, so adding
 * or removing entries inside the callback makes the enumerator throw.
 */
using System;
using System.Collections.Generic;

namespace Common.CommonHelper.ContainerUtils
{
    public class DictionaryOptimised<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public void ForEach(Action<TKey, TValue> action)
        {
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                action(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Stops at the first entry for which func returns true.
        /// </summary>
        public void ForEach(Func<TKey, TValue, bool> func)
        {
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                if (func(pair.Key, pair.Value))
                {
                    return;
                }
            }
        }
    }
}
