/*
 * Dialog over a list of string entries. Init supplies the entries, the preselected entry and
 * max_entries, and AllowNewEntry is read-only through the interface.
 */
using System.Collections.Generic;
using ProfiCash.Common.Collections;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    public interface ISelectNewOrExistingEntryDialogViewModel : IDialogViewModel
    {
        ObservableRangeCollection<string> Entries { get; }

        string SelectedEntry { get; set; }
        
        bool AllowNewEntry { get; }

        void Init(IEnumerable<string> entries, string selected_entry, int max_entries);
    }
}
