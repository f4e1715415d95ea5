/*
 * Holds one ribbon page: an observable list of groups, filled by RibbonViewModel.Group, and a
 * selection flag.
 */
using System;
using System.Collections.ObjectModel;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Ribbon page; IsSelected is bound two-way to the page of the ribbon control.
    /// </summary>
    public class RibbonPageViewModel : RibbonBaseItemViewModel, IRibbonPageViewModel
    {
        private bool isSelected;

        public RibbonPageViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, string tooltip = null)
            : base(parent, caption, ID, tooltip)
        {
        }

        /// <summary>
        /// RibbonViewModel.Initialize sets this on the first page of the standard category, so that
        /// page starts selected.
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set => Set(ref isSelected, value);
        }

        public ObservableCollection<IRibbonPageGroupViewModel> Groups { get; } = new ObservableCollection<IRibbonPageGroupViewModel>();
    }
}
