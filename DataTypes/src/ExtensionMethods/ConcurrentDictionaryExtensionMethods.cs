using System;
using System.Collections.Concurrent;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    /// <summary>
    /// Extension methods for get/add type operations on the concurrent dictionary that include a lazy component as well
    /// </summary>
    public static class ConcurrentDictionaryExtensionMethods
    {
        /// <summary>
        /// Gets or adds a dictionary element based on the specified lazy value factory method.
        /// 
        /// Use this method when the value of an element in a concurrent dictionary may or may not already exist. Normally when a concurrent dictionary handles
        /// the adding/updating of an element, the valueFactory method can be called more than once. This can cause deadlocks depending on what is being done in
        /// the valueFactory. So, this method ensures that the value factory is calle at most once for the given value.
        /// </summary>
        public static TValue LazyGetOrAdd<TKey, TValue>(
            this ConcurrentDictionary<TKey, Lazy<TValue>> dictionary,
            TKey key,
            Func<TKey, TValue> valueFactory
        )
        {
            if (dictionary == null)
                throw new ArgumentNullException("dictionary");

            // A new Lazy is built on every call, but only the instance stored in the dictionary is
            // ever evaluated. Other instances are dropped unevaluated. The default Lazy mode also
            // caches an exception thrown by valueFactory, so later calls for the key rethrow it.
            var lazyResult = dictionary.GetOrAdd(key, new Lazy<TValue>(() => valueFactory(key)));
            return lazyResult.Value;
        }

        /// <summary>
        /// Adds or updates a dictionary element based on the specified lazy value factory methods.
        /// 
        /// Use this method when the value of an element in a concurrent dictionary may or may not already exist. Normally when a concurrent dictionary handles
        /// the adding/updating of an element, the valueFactory method can be called more than once. This can cause deadlocks depending on what is being done in
        /// the valueFactory. So, this method ensures that the value factory is calle at most once for the given value.
        /// </summary>
        public static TValue LazyAddOrUpdate<TKey, TValue>(
            this ConcurrentDictionary<TKey, Lazy<TValue>> dictionary,
            TKey key,
            Func<TKey, TValue> addValueFactory,
            Func<TKey, TValue, TValue> updateValueFactory
        )
        {
            if (dictionary == null)
                throw new ArgumentNullException("dictionary");

            // Under contention the update delegate may run more than once. It only wraps, and it
            // reads oldValue.Value inside the new Lazy, so the old value is forced when the new
            // one is evaluated.
            var lazyResult = dictionary.AddOrUpdate(
                key,
                new Lazy<TValue>(() => addValueFactory(key)),
                (k, oldValue) => new Lazy<TValue>(() => updateValueFactory(k, oldValue.Value))
            );

            // Evaluation happens here, outside the dictionary's own retry loop.
            return lazyResult.Value;
        }
    }
}
