using System.Collections.Generic;

namespace ProfiCash.Common
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under key, or the default of its type when there is none.
        /// </summary>
        public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out TValue value) ? value : default(TValue);
        }
    }
}
