/*
 * Data holder for one printed group: a header, optional item and color lists, and a column count.
 */
using System.Collections.Generic;

namespace ProfiCash.Helpers
{
    public class PrintData
    {
        public string GroupHeader {
            get; set;
        }

        public List<string> Items {
            get; set;
        }

        public List<string> Colors {
            get; set;
        }

        /// <summary>
        /// Not set by the constructor, so it stays 0 until assigned.
        /// </summary>
        public int UsedColumns { get; set; }

        public PrintData(
            string groupHeader,
            List<string> items = null,
            List<string> colors = null)
        {
            GroupHeader = groupHeader;
            Items = items;
            Colors = colors;
        }
    }
}
