using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Caliburn.Micro;
using ProfiCash.Converters;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Backstage tab whose content is one of the RibbonBackstageMenu* view models; the backstage
    /// menu service calls CreateAndInitViewModel when the tab is selected, so each visit builds
    /// fresh content.
    /// </summary>
    public class RibbonBackstageTabViewModel<T> : RibbonBackstageItemViewModel, IRibbonBackstageTabViewModel<T>
        where T : class, IDialogViewModel, IRibbonBackstageTabLockableControlCollection
    {
        private T viewModel;
        private FrameworkElement content;
        private IList<IRibbonBackstageTabLockableControl> lockableControls;

        public RibbonBackstageTabViewModel(string caption, Guid ID)
        {
            Caption = caption;
            this.ID = ID;
        }

        public T ViewModel
        {
            get => viewModel;
            private set
            {
                viewModel = value;
                RaisePropertyChanged(() => ViewModel);
            }
        }

        public FrameworkElement Content
        {
            get => content;
            private set
            {
                content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        public bool HasDynamicContent => true;

        /// <summary>
        /// A tab whose content lists lockable controls is locked control by control; any other tab
        /// is one function of its own.
        /// </summary>
        public bool IsLockable => LockableControls.Count > 0;

        /// <summary>
        /// Read from the content's view model; before the tab was first selected a view model of
        /// the same kind is asked, as the list is the same for every instance.
        /// </summary>
        public IList<IRibbonBackstageTabLockableControl> LockableControls =>
            lockableControls ?? (lockableControls = (ViewModel ?? IoC.Get<T>()).LockableControls);

        public void CreateAndInitViewModel()
        {
            var vm = IoC.Get<T>();
            // Close of a backstage view model closes the backstage menu.
            vm.ViewMode = ViewMode.Backstage;
            ViewModel = vm;
            lockableControls = vm.LockableControls;
            Content = new ViewModelToViewConverter().Convert(vm, typeof(FrameworkElement), null, CultureInfo.CurrentCulture) as FrameworkElement;
        }
    }
}
