// Stand-in for DevExpress helper extensions that the project calls on framework types
// (DevExpress.Data.Extensions, DevExpress.Xpf.CodeView), written from the project's callers. They
// do what their names say. WPF does not run here.
using System;
using System.Collections.Generic;

namespace DevExpress.Data.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>The index of the first item that matches, or -1.</summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The item at index, if the index is inside the list.</summary>
        public static bool TryGetValue<T>(this IList<T> list, int index, out T value)
        {
            if (index >= 0 && index < list.Count)
            {
                value = list[index];
                return true;
            }
            value = default(T);
            return false;
        }
    }
}

namespace DevExpress.Xpf.CodeView
{
    public static class Extensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>True where the text is empty or only white space.</summary>
        public static bool IsWhitespace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }
    }
}
