using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ProfiCash.Common.Collections
{
    /// <summary>
    /// An observable collection (the entries of a selection list) with the entry selected in it.
    /// </summary>
    public class SelectableCollection<T> : ObservableCollection<T>
    {
        private T selectedItem;

        public T SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedItem)));
            }
        }
    }
}
