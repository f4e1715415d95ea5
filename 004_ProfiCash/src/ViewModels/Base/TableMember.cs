/*
 * Fills the inherited grid from backend callbacks on the WPF dispatcher thread. "th" sets
 * headings, "td" adds or replaces a row given as "lnum:sel:text", "tr" empties the rows, and "ti"
 * walks the selected rows. Selection changes go back through Parent.Helper.CallBackend with
 * xtb_user code 101 for a single row and 102 to clear all.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;

namespace ProfiCash.ViewModels.Base
{
    public class TableMember : GenericTableMember
    {
        protected override void NotifySelect(GenericGridRowData rowInfo, bool select)
        {
            if (rowInfo != null)
            {
                var helper = Parent.Helper;
                // Sends the row's line number with 1 for selected or 0 for deselected. The null
                // case sends -1 and 0 with code 102.
                helper.CallBackend(helper.DlgNr, (db, win) => db.xtb_user(win, 101, rowInfo.LNum, select ? 1: 0), "", false);
            }
            else
            {
                var helper = Parent.Helper;
                helper.CallBackend(helper.DlgNr, (db, win) => db.xtb_user(win, 102, -1, 0), "", false);
            }
        }

        public string IsSelected(string t)
        {
            // "f" restarts at the first selected row and "n" moves on; any other parameter repeats
            // the current row. With two selected rows, "f", "n", "n" return the first text, the
            // second text, then "0:".
            if (t == "f") { selectedIdx = 0; }
            if (t == "n") { selectedIdx++; }
            if (SelectedValues.Count > selectedIdx)
            {
                var sv = SelectedValues[selectedIdx];
                return $"0:{sv.Text}";
            }
            else
            {
                return "0:";
            }
        }

        public override string Callback(DatabaseWrapper.CDataTransfer dt, String command, String parameter)
        {
            Func<string> action = () =>
            {
                switch (command)
                {
                    case "ti":
                        {
                            return IsSelected(parameter);
                        }
                    case "td":
                        {
                            SetRow(parameter);
                            // The data commands fall through to "ts" to share its reply.
                            goto case "ts";
                        }
                    case "th":
                        {
                            SetHeadings(parameter);
                            goto case "ts";
                        }
                    case "tr":
                        {
                            // Clears the rows and the lookup dictionary but leaves SelectedValues
                            // as it is.
                            Values.Clear();
                            dict.Clear();
                            goto case "ts";
                        }
                    case "rm":
                        {
                            var retVal = "0:";
                            retVal += MultiSelect ? "1" : "0";
                            return retVal;
                        }
                    case "ts":
                        return "0:";    // no error
                    default:
                        return base.Callback(dt, command, parameter);
                }
            };
            // Commands run on the dispatcher thread: directly when already on it, otherwise
            // through a blocking Dispatcher.Invoke whose result is returned.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                return action();
            }
            return Application.Current.Dispatcher.Invoke(action);
        }
    }
}
