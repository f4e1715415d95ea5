using System.ComponentModel;
using ProfiCash.Common.Collections;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Radio button shown as entry ListIndex of a selection list: it is checked while that entry
    /// is the list's selected item, and checking it selects the entry.
    /// </summary>
    public class CheckbuttonAsListEntryMember<T> : CheckbuttonMember
    {
        private SelectableCollection<T> relatedList;

        public int ListIndex { get; set; }

        public SelectableCollection<T> RelatedList
        {
            get => relatedList;
            set
            {
                if (relatedList != null)
                {
                    ((INotifyPropertyChanged)relatedList).PropertyChanged -= RelatedList_PropertyChanged;
                }
                relatedList = value;
                if (relatedList != null)
                {
                    ((INotifyPropertyChanged)relatedList).PropertyChanged += RelatedList_PropertyChanged;
                }
            }
        }

        public override bool Checked
        {
            get => HasEntry && Equals(relatedList.SelectedItem, relatedList[ListIndex]);
            set
            {
                // Unchecking leaves the list alone: another entry gets checked instead.
                if (value && HasEntry && !Checked)
                {
                    relatedList.SelectedItem = relatedList[ListIndex];
                }
            }
        }

        private bool HasEntry => relatedList != null && ListIndex >= 0 && ListIndex < relatedList.Count;

        private void RelatedList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectableCollection<T>.SelectedItem))
            {
                RaisePropertyChanged(nameof(Checked));
            }
        }
    }
}
