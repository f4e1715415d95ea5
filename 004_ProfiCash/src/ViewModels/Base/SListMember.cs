/*
 * Binds a DatabaseWrapper.CSList to a list control that may allow one choice or several. It keeps
 * the view's selection (SelectedItem or SelectedItems) in step with the selected flags stored per
 * entry inside the list. Writes from the view go into the list through select. When the backend
 * sends "nl" or "ns", updateList and updateSel schedule reads back through Parent.InvokeDelayed.
 * The volatile selectionPending flag makes select do nothing during such a read, so bindings that
 * react to it cannot overwrite the flags being read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Resources;

namespace ProfiCash.ViewModels.Base
{
    public class SListMember : TMember<string>
    {
        private string selectedItem;
        private volatile bool selectionPending;
        public DatabaseWrapper.CSList List = new DatabaseWrapper.CSList();

        public bool IsSingleSelection = true;
        private List<object> selectedItems = new List<object>();
        public List<object> SelectedItems
        {
            // An empty selection is reported as null, never as an empty list.
            get
            {
                var rx = selectedItems;
                if (rx.Count == 0)
                {
                    rx = null;
                }
                return rx;
            }
            set
            {
                // The comparison goes through the getter, so an empty stored list counts as null.
                // A null value clears the stored list in place. Any other list is kept by
                // reference, not copied, and its keys are then marked as selected in the list.
                if (SelectedItems != value)
                {
                    if (value == null)
                    {
                        selectedItems.Clear();
                    }
                    else
                    {
                        selectedItems = value;
                    }
                    select(value);
                    RaisePropertyChanged(() => SelectedItems);
                }
            }
        }
        public string SelectedItem
        {
            get => selectedItem;
            set
            {
                // On a real change the new key is marked in the list and copied into v, which
                // AsString returns, before the backing field is set.
                if (selectedItem != value)
                {
                    select(value);
                    v = value;
                }
                SetX(ref selectedItem, value);
            }
        }

        public void DebugMultiSelect()
        {
            Debug("SelectedItems: [");
            foreach (var d in SelectedItems ?? Enumerable.Empty<object>())
            {
                Debug(d.ToString());
                Debug(",");
            }
            Debug("] SList(selected):[");
            // Walking the list here moves its shared cursor, as every loop over List does.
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

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                List.Dispose();
                base.Dispose(disposing);
            }
        }

        public override void FromString(string value)
        {
            // The list is marked only when the text differs, so loading an unchanged value leaves
            // the flags alone.
            if (!Equals(Value, value))
            {
                Value = value;
                select(value);
            }
        }

        public override string AsString()
        {
            if (!string.IsNullOrEmpty(v))
            {
                return v;
            }
            return "";
        }

        private volatile bool mustUpdateList;

        private void updateList()
        {
            // Each call queues a delayed action, but the flag means only the first action to run
            // does the work. Actions queued before it find the flag cleared and return, so a burst
            // of "nl" commands causes one refresh.
            mustUpdateList = true;
            Parent.InvokeDelayed(() =>
            {
                if (!mustUpdateList)
                {
                    return;
                }
                mustUpdateList = false;
                selectionPending = true;
                RaisePropertyChanged(() => AsEnumerable);
                selectionPending = false;
            });
        }

        private volatile bool mustUpdateSel;

        private void updateSel()
        {
            mustUpdateSel = true;
            Parent.InvokeDelayed(() =>
            {
                if (!mustUpdateSel)
                {
                    return;
                }
                mustUpdateSel = false;
                var sel = selection().ToArray();
                // Single selection takes the first selected key, or "" when there is none.
                // SelectedItem's setter then writes that key back into the list flags, because
                // selection() has finished and selectionPending is clear again.
                if (IsSingleSelection)
                {
                    SelectedItem = sel.Count() > 0 ? (string)sel[0] : "";
                    return;
                }
                // In multi-select mode the backing list is replaced directly, bypassing the
                // SelectedItems setter, so the keys are not written back into the list.
                selectedItems = new List<object>(sel);
                selectionPending = true;
                RaisePropertyChanged(() => SelectedItems);
                selectionPending = false;
            });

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
                    {
                        updateList();
                        updateSel();
                        return "0:";
                    }
                case "rm":
                    {
                        var retVal = "0:";
                        // Reports the selection mode: "0:0" for single and "0:1" for multiple.
                        retVal += IsSingleSelection ? "0" : "1";
                        return retVal;
                    }
                case "ns":
                    updateSel();
                    return "0:";
                default:
                    return base.Callback(dt, command, parameter);
            }
        }

        public IEnumerable<string> AsEnumerable
        {
            get
            {
                if (List.First())
                {
                    do
                    {
                        yield return List.GetKey();
                    }
                    while (List.Next());
                }
            }
        }

        public void select(List<object> sel)
        {
            if (selectionPending)
            {
                return;
            }
            if (List.First())
            {
                do
                {
                    // Every entry is visited: keys contained in sel are marked and all others
                    // cleared, so a null list clears every flag.
                    if (sel != null && sel.Contains(List.GetKey()))
                    {
                        List.SetIsSelected(1);
                    }
                    else
                    {
                        List.SetIsSelected(0);
                    }
                } while (List.Next());
            }
        }

        public void select(string sel)
        {
            if (selectionPending)
            {
                return;
            }
            if (List.First())
            {
                do
                {
                    // Keys equal to sel are marked and every other entry is cleared, so a key that
                    // is not in the list leaves nothing selected.
                    if (List.GetKey() == sel)
                    {
                        List.SetIsSelected(1);
                    }
                    else
                    {
                        List.SetIsSelected(0);
                    }
                } while (List.Next());
            }
        }

        public IEnumerable<object> selection()
        {
            // Iterator code runs only as it is enumerated, so selectionPending is set at the first
            // MoveNext and cleared only after the last entry. Callers must enumerate to the end,
            // as updateSel does with ToArray; otherwise the flag stays set and select keeps
            // ignoring calls.
            selectionPending = true;
            bool hasSelection = false;
            if (List.First())
            {
                do
                {
                    if (List.IsSelected() != 0)
                    {
                        hasSelection = true;
                        yield return List.GetKey();
                    }
                } while (List.Next());

                // With single selection and no flagged entry, the first key is yielded: keys A, B,
                // C with none flagged yield A. An empty list yields nothing in either mode.
                if (!hasSelection && IsSingleSelection)
                {
                    List.First();
                    yield return List.GetKey();
                }
            }
            selectionPending = false;
        }

        public override void Init()
        {
            List = new DatabaseWrapper.CSList();
        }
    }
}
