using System.Collections.Generic;

namespace ProfiCash.Common
{
    public static class GlobalConstants
    {
        /// <summary>
        /// The change notices (ChangeArgs.PropertyName) that mean the data of a table changed:
        /// the whole list, one item, or an item added, changed or deleted.
        /// </summary>
        public static readonly ISet<string> S_NOTIFY_ALL = new HashSet<string> { "list", "item", "sadditem", "schgitem", "sdelitem" };
    }
}
