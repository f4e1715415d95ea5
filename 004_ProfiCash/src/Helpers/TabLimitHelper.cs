using Caliburn.Micro;
using ProfiCash.Interfaces.Services;
using System;
using System.Linq;

namespace ProfiCash.Helpers
{
    public static class TabLimitHelper
    {
        /// <summary>
        /// Saves the tabs that can get printed on a LAD(B)-Printer.
        /// We use a array instead of a list, because in this case
        /// an array is faster than a list.
        /// </summary>
        private static object[] tabArray;

        private static readonly object lockObject = new();
        private static int actualTabNumber = -1;
        private static bool actualTabNumberAlreadyUsed = true;

        /// <summary>
        /// Gets the Tab List (Saves the tabs that can get printed on a LAD(B)-Printer)
        /// </summary>
        private static object[] Tabs
        {
            get
            {
                if (tabArray == null)
                {
                    // A later change of AnzahlPrintTabs has no effect once the array exists.
                    tabArray = new object[MaximumNumberPrintableTabs];
                }
                return tabArray;
            }
        }

        public static int MaximumNumberPrintableTabs
        {
            get
            {
                string tabs = IoC.Get<IConfigurationService>().GetValue<string>("AnzahlPrintTabs");
                // A missing, non-numeric or non-positive setting falls back to 15.
                if (!int.TryParse(tabs, out int count) || count <= 0) count = 15;

                return count;
            }
        }

        public static bool CanDisplayTab
        {
            get { return Tabs.Any(x => x == null); }
        }

        /// <summary>
        /// Gets the first free index to support LAD(B) mode.
        /// </summary>
        private static int FirstFreeIndex
        {
            get { return Array.FindIndex<object>(Tabs, x => x == null); }
        }

        /// <summary>
        /// Yields the next number once per registration, then -1 until a tab is registered again.
        /// Example: after registering at index 2, the first call returns 3 and the next returns -1.
        /// </summary>
        private static int GetActualTabnumber()
        {
            int count = actualTabNumber + 1;
            if (actualTabNumberAlreadyUsed) count = -1;
            actualTabNumberAlreadyUsed = true;
            return count;
        }

        /// <summary>
        /// Return the Tabtitle in the format "prologv".
        /// Der voranstehende Teil wird um die lfd. nummer erweitert.
        ///
        /// Example:
        /// Tabtitle = "Sitemmesage", then
        /// return "Systemmeldung (1)" or "Systemmeldung (2)" etc corresponding to the sequence the view will be regworked.
        /// </summary>
        public static string GetTabTitle(string prolog = null, string epilog = null)
        {
            string pro = string.IsNullOrEmpty(prolog) ? string.Empty : prolog + " ";
            string epi = string.IsNullOrEmpty(epilog) ? string.Empty : " " + epilog;
            int count = GetActualTabnumber();
            // Index 0 gives count 1, so numbers are one-based. A count of -1 prints "x".
            string nr = (count > 0) ? string.Format("({0})", count) : "x";
            string title = pro + nr + epi;

            return title;
        }

        /// <summary>
        /// Adds a tab to the LAD(B) tab list.
        /// Returns -1 if there exists already this tab in the list.
        /// Returns the index (zero based!) if this tab was added into the tab-list.
        /// </summary>
        public static int RegisterTab(object tab)
        {
            // The lookup runs in its own lock before the registration lock, so two threads can
            // both see the tab as absent.
            int index = GetTabNumber(tab);
            lock (lockObject)
            {
                if (index < 0)
                {
                    if (!CanDisplayTab)
                    {
                        // Thrown when all slots are taken. Callers should check CanDisplayTab
                        // first.
                        throw new ArgumentException();
                    }
                    else
                    {
                        int freeIndex = FirstFreeIndex;
                        Tabs[freeIndex] = tab;
                        index = freeIndex;
                    }
                }
                actualTabNumber = index;
                actualTabNumberAlreadyUsed = false;
            }
            return index;
        }

        /// <summary>
        /// Registers the tab at the given index (1 .. number of tabs - 1).
        /// Returns true if the slot was free or already holds this tab, otherwise false.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="index"></param>
        public static bool RegisterTabAt(object tab, int index)
        {
            // Index 0 is rejected here, so slot 0 can only be filled through RegisterTab.
            if (index <= 0 || index >= Tabs.Length) throw new ArgumentOutOfRangeException(nameof(index));

            bool ret = false;
            lock (lockObject)
            {
                if (Tabs[index] == null || Tabs[index] == tab)
                {
                    Tabs[index] = tab;
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the number of the given tab passed to the LAD(B) tab list.
        /// Returns -1 if there doesn't exists such a tab in the list.
        /// Returns the index (zero based!) if the tab exists.
        /// </summary>
        private static int GetTabNumber(object tab)
        {
            int index = -1;
            lock (lockObject)
            {
                index = Array.IndexOf<object>(Tabs, tab);
            }
            return index;
        }

        /// <summary>
        /// If the tab exists, then the tab will get unregistered.
        /// </summary>
        /// <param name="tab"></param>
        public static void UnregisterTab(object tab)
        {
            lock (lockObject)
            {
                var index = Array.IndexOf<object>(Tabs, tab);
                if (index >= 0)
                {
                    Tabs[index] = null;
                }
            }
        }
    }
}
