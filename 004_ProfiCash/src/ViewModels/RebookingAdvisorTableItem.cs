/*
 * Bindable row types for a rebooking advisor table. RebookingAdvisorTableItem carries five string
 * collections and a Highlight flag, and RebookingAdvisorTupleItem holds three typed values. The
 * setters of the scalar properties raise PropertyChanged through PropertyChangedBase, so bound
 * views refresh on assignment.
 */
using ProfiCash.Common.Collections;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    public class RebookingAdvisorTableItem : PropertyChangedBase
    {
        private bool highlight;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool Highlight
        {
            get => highlight;
            set 
            { 
                highlight = value; 
                RaisePropertyChanged(() => Highlight);
            }
        }
        /// <summary>
        /// Unlike Highlight, assigning a new collection to any of these properties raises no
        /// PropertyChanged.
        /// </summary>
        public ExtObservableCollection<string> ColA { get; set; } = new ExtObservableCollection<string>();
        public ExtObservableCollection<string> ColB { get; set; } = new ExtObservableCollection<string>();
        public ExtObservableCollection<string> ColC { get; set; } = new ExtObservableCollection<string>();
        public ExtObservableCollection<string> ColD { get; set; } = new ExtObservableCollection<string>();
        public ExtObservableCollection<string> ColE { get; set; } = new ExtObservableCollection<string>();
    }

    /// <summary>
    /// Each setter notifies only for its own property, with no equality check.
    /// </summary>
    public class RebookingAdvisorTupleItem<T1,T2,T3> : PropertyChangedBase
    {
        private T1 item1;
        private T2 item2;
        private T3 item3;

        public T1 Item1
        {
            get => item1;
            set
            {
                item1 = value;
                RaisePropertyChanged(() => Item1);
            }
        }

        public T2 Item2
        {
            get => item2;
            set
            {
                item2 = value;
                RaisePropertyChanged(() => Item2);
            }
        }

        public T3 Item3
        {
            get => item3;
            set
            {
                item3 = value;
                RaisePropertyChanged(() => Item3);
            }
        }
    }
}
