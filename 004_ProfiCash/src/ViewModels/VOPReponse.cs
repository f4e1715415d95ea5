/*
 * Holds the table state of a payee check response list for binding: column definitions, entry
 * rows, one selected value and a multi-selection. Columns and SelectedValues are created on first
 * read and never replaced, while Values and SelectedValue raise change notification through Set
 * when they are reassigned.
 */
using ProfiCash.ViewModels.Base;
using System.Collections.ObjectModel;

namespace ProfiCash.ViewModels
{
    public class VoPReponse : PropertyChangedBase
    {
        private ObservableCollection<Interfaces.Common.IColumnInfo> columns;
        public ObservableCollection<Interfaces.Common.IColumnInfo> Columns => columns ?? (columns = new ObservableCollection<Interfaces.Common.IColumnInfo>());

        /// <summary>
        /// Starts as an empty collection, so Values is not null unless a caller assigns null
        /// through the setter.
        /// </summary>
        private Common.Collections.ObservableRangeCollection<VoPReponseEntry> values = new Common.Collections.ObservableRangeCollection<VoPReponseEntry>();

        public Common.Collections.ObservableRangeCollection<VoPReponseEntry> Values
        {
            get => values;
            set => this.Set(ref values, value);
        }

        private OrderAuswahlOrder selectedValue;

        public OrderAuswahlOrder SelectedValue
        {
            get => selectedValue;
            set => this.Set(ref selectedValue, value);
        }

        private ObservableCollection<VoPReponseEntry> selectedValues;
        public ObservableCollection<VoPReponseEntry> SelectedValues => selectedValues ?? (selectedValues = new ObservableCollection<VoPReponseEntry>());
    }
}
