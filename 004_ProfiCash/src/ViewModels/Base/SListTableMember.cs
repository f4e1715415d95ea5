/*
 * Shows the keys of a DatabaseWrapper.CSList as rows of the inherited grid, one row per entry,
 * with the key as row text. On "nl" or "ns", updateList rebuilds every row from the list and takes
 * each entry's selected flag into the grid selection. In the other direction, NotifySelect writes
 * grid selection changes back into the flags by row position. "rm" reports whether multi-selection
 * is on.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Interfaces.Common;

namespace ProfiCash.ViewModels.Base
{
    public class SListTableMember : GenericTableMember
    {
        public DatabaseWrapper.CSList List = new DatabaseWrapper.CSList();

        private volatile bool mustUpdateList;

        protected override void NotifySelect(GenericGridRowData rowInfo, bool select)
        {
            if (selectionPending)
            {
                return;
            }
            if (rowInfo != null)
            {
                // Rows are matched to entries by position. The post-increment compares the count
                // before adding one, so LNum 0 is the first entry and LNum 2 the third. An LNum
                // past the end changes nothing, and a null row clears every flag.
                var ci = 0;
                if (List.First())
                {
                    do
                    {
                        if (ci++ == rowInfo.LNum)
                        {
                            List.SetIsSelected(select ? 1 : 0);
                            return;
                        }
                    } while (List.Next());
                }
            }
            else
            {
                if (List.First())
                {
                    do
                    {
                        List.SetIsSelected(0);
                    } while (List.Next());
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                List.Dispose();
                base.Dispose(disposing);
            }
        }

        private void updateList()
        {
            // Several calls made before the delayed action runs lead to one rebuild: the first
            // action clears the flag and the rest return.
            mustUpdateList = true;
            Parent.InvokeDelayed(() =>
            {
                if (!mustUpdateList)
                {
                    return;
                }
                mustUpdateList = false;
                var spending = selectionPending;
                // Clearing raises Reset, which HandleCollectionChanged would pass on as
                // NotifySelect(null, false), wiping every flag before the loop reads them. Setting
                // selectionPending keeps the flags intact.
                selectionPending = true;
                Values.Clear();
                SelectedValues.Clear();
                selectionPending = spending;
                // Values holds back its change notices while the rows are added one at a time.
                Values.SuspendCollectionChangedEvent = true;
                var ci = 0;
                if (List.First())
                {
                    do
                    {
                        // Each entry's selected flag goes to SetRow, which adds flagged rows to
                        // SelectedValues. Because selectionPending is back to its earlier value,
                        // this can call NotifySelect, which sets the same flag again.
                        SetRow(ci++, List.IsSelected(), List.GetKey());
                    } while (List.Next());
                }
                Values.SuspendCollectionChangedEvent = false;
                selectionPending = true;
                // The notice is raised with selectionPending set, so reactions to it do not reach
                // the list flags.
                RaisePropertyChanged(() => SelectedValues);
                selectionPending = spending;
            });
        }

        public void DebugMultiSelect()
        {
            Debug("SelectedValues: [");
            foreach (var d in SelectedValues)
            {
                Debug(d.ToString());
                Debug(",");
            }
            Debug("] SListTable(selected):[");
            if (List.First())
            {
                do
                {
                    if (List.IsSelected() != 0)
                    {
                        Debug(List.GetKey());
                        Debug(",");
                    }
                } while (List.Next());
            };
            Debug("]\n\n");
        }

        public override string Callback(DatabaseWrapper.CDataTransfer dt, string command, string parameter)
        {
            switch (command)
            {
                case "rp":
                    {
                        dt.WritePointer(List.GetSList());
                        return "0:";
                    }
                case "nl":
                    updateList();
                    return "0:";
                case "rm":
                    {
                        var retVal = "0:";
                        retVal += MultiSelect ? "1" : "0";
                        return retVal;
                    }
                case "ns":
                    updateList();
                    return "0:";
                default:
                    return base.Callback(dt, command, parameter);
            }
        }

        public override void Init()
        {
            List = new DatabaseWrapper.CSList();
        }
    }
}
