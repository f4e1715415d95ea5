using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;

namespace ProfiCash.Common.Extensions
{
    public static class ICollectionExtension
    {
        /// <summary>
        /// Sorts the collection in place by moving its items, so that bound views follow.
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection, Comparison<T> comparison)
        {
            var sorted = collection.ToList();
            sorted.Sort(comparison);
            for (int i = 0; i < sorted.Count; i++)
            {
                int index = IndexFrom(collection, sorted[i], i);
                if (index != i)
                {
                    collection.Move(index, i);
                }
            }
        }

        /// <summary>
        /// The strings of a StringCollection; none when it is null.
        /// </summary>
        public static IEnumerable<string> AsEnumerable(this StringCollection strings)
        {
            return strings?.Cast<string>() ?? Enumerable.Empty<string>();
        }

        /// <summary>
        /// Orders by the text of keySelector, comparing runs of digits by their number
        /// ("Feld 2" before "Feld 10") and the other parts without regard to case.
        /// </summary>
        public static IOrderedEnumerable<T> OrderByAlphaNumeric<T>(this IEnumerable<T> source, Func<T, string> keySelector)
        {
            return source.OrderBy(keySelector, AlphaNumericComparer.Instance);
        }

        /// <summary>
        /// The index of the first item that matches predicate, or -1 when none does.
        /// </summary>
        public static int IndexOf<T>(this IList<T> list, Func<T, bool> predicate)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (predicate(list[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        private static int IndexFrom<T>(ObservableCollection<T> collection, T item, int start)
        {
            var comparer = EqualityComparer<T>.Default;
            for (int i = start; i < collection.Count; i++)
            {
                if (comparer.Equals(collection[i], item))
                {
                    return i;
                }
            }

            return -1;
        }

        private sealed class AlphaNumericComparer : IComparer<string>
        {
            public static readonly AlphaNumericComparer Instance = new AlphaNumericComparer();

            private static readonly Regex Parts = new Regex(@"\d+|\D+");

            public int Compare(string x, string y)
            {
                var xs = Parts.Matches(x ?? string.Empty);
                var ys = Parts.Matches(y ?? string.Empty);
                for (int i = 0; i < xs.Count && i < ys.Count; i++)
                {
                    string a = xs[i].Value, b = ys[i].Value;
                    int result = char.IsDigit(a[0]) && char.IsDigit(b[0])
                        ? CompareNumbers(a, b)
                        : string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                return xs.Count.CompareTo(ys.Count);
            }

            private static int CompareNumbers(string a, string b)
            {
                a = a.TrimStart('0');
                b = b.TrimStart('0');
                return a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
            }
        }
    }
}
