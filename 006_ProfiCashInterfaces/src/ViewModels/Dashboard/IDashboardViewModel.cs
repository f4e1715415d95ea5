/*
 * Dashboard host contract: it owns the observable collection of dashboard items, stores a Layout
 * string and raises LayoutReset, ItemAdded and Initialized events. Items come in through AddItem,
 * AddDefaultItems and the named Open methods, and leave through RemoveItem.
 */
using System;
using System.Collections.ObjectModel;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDashboardViewModel : IDockingViewModel, ILoadDataViewModel
    {
        ObservableCollection<IDashboardItemViewModel> ItemViewModels { get; }
        string Layout { get; set; }
        bool IsInitialized { get; set; }
        /// <summary>
        /// ForceLayoutReset has only a getter, so callers can read it but never set it.
        /// </summary>
        bool ForceLayoutReset { get; }

        event EventHandler LayoutReset;
        event EventHandler ItemAdded;
        event EventHandler Initialized;

        /// <summary>
        /// Initialize sits beside the IsInitialized flag and the Initialized event; the order
        /// between them is left to the implementation.
        /// </summary>
        void Initialize();

        void Update();

        void AddItem(IDashboardItemViewModel dashboardItemViewModel);
        void RemoveItem(IDashboardItemViewModel dashboardItemViewModel);
        void AddDefaultItems();

        void OpenBankAccountsTableOverviewView();

        void OpenBankAccountsBarChartInDashboardView();

        void OpenDuePaymentOrdersOverviewView();

        void OpenDueForeignPaymentOrdersOverviewView();

        void OpenDueJobsOverviewView();
    }
}
