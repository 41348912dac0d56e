using System.Collections;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class DictionaryExtensionMethods
    {
        /// <summary>
        /// An extension to Dictionary that returns the total number of values,
        /// as opposed to key/value pairs.
        /// 
        /// If the dictionary's K type implements ICollection, then it will sum up
        /// the number of items in each K instead of counting the T keys.
        /// </summary>
        public static int TotalCount<T, K>(this Dictionary<T, K> value)
        {
            // The check uses the declared type K, not the stored values. For example,
            // Dictionary<string, List<int>> holding lists of 2 and 3 items gives 5.
            if (!typeof(ICollection).IsAssignableFrom(typeof(K)))
                return value.Count;

            var count = 0;
            foreach (T key in value.Keys)
            {
                // A null value throws here.
                count += ( (ICollection)value[key] ).Count;
            }

            return count;
        }
    }
}
