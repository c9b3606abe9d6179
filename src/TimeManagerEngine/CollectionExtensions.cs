using System;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
    public static class CollectionExtensions
    {
        // Runs f on a copy of the items, so f may change the collection.
        public static void Do<T>(this IEnumerable<T> src, Action<T> f)
        {
            foreach (T item in src.ToList())
            {
                f(item);
            }
        }

        // Stable sort by a "less than" test; equal items keep their order.
        public static IEnumerable<T> SortBy<T>(this IEnumerable<T> src, Func<T, T, bool> less, bool descending)
        {
            List<T> list = src.ToList();
            for (int i = 1; i < list.Count; i++)
            {
                T item = list[i];
                int j = i - 1;
                while (j >= 0 && (descending ? less(list[j], item) : less(item, list[j])))
                {
                    list[j + 1] = list[j];
                    j--;
                }
                list[j + 1] = item;
            }
            return list;
        }

        public static T RandomElement<T>(this IList<T> src)
        {
            return src[UnityEngine.Random.Range(0, src.Count)];
        }
    }
}
