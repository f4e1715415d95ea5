using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Controls;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.Dashboard.Charts;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Dashboard
{
    /// <summary>
    /// The dashboard docked after login: it holds the tiles (due payment orders, due foreign
    /// payment orders, due jobs, account balances as chart and as table), keeps which tiles are
    /// open and their layout in the user settings, and opens a tile only for a user with the right
    /// of the function it shows.
    /// </summary>
    [IoCRegistration(typeof(IDashboardViewModel), IoCInstantiationType.MultiInstance)]
    public class DashboardViewModel : DockingViewModel, IDashboardViewModel
    {
        private readonly IAccessControlService accessControlService;
        private bool isInitialized;
        private bool forceLayoutReset;
        private bool showLoadingPanel;

        public DashboardViewModel(IAccessControlService accessControlService)
            : base(Guid.Empty, Captions.Dashboard_Caption, Dock.Client, Orientation.Horizontal)
        {
            this.accessControlService = accessControlService;
            UniqueName = "DashboardView";
            IsPersistable = true;
        }

        public event EventHandler LayoutReset;
        public event EventHandler ItemAdded;
        public event EventHandler Initialized;

        public ObservableCollection<IDashboardItemViewModel> ItemViewModels { get; } = new ObservableCollection<IDashboardItemViewModel>();

        public string Layout
        {
            get => Settings.Default.DashboardLayout;
            set
            {
                Settings.Default.DashboardLayout = value;
                Settings.Default.Save();
                // A stored layout ends a requested reset.
                forceLayoutReset = false;
            }
        }

        public bool IsInitialized
        {
            get => isInitialized;
            set
            {
                isInitialized = value;
                RaisePropertyChanged(() => IsInitialized);
                if (value)
                {
                    Initialized?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Set by a reset until a new layout is stored, so a dashboard view loaded in between
        /// starts from the default layout too.
        /// </summary>
        public bool ForceLayoutReset => forceLayoutReset;

        public bool ShowLoadingPanel
        {
            get => showLoadingPanel;
            set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        /// <summary>
        /// The context menu of the dashboard: reload all tiles, and go back to the default tiles
        /// and layout.
        /// </summary>
        public override void InitializeContextMenu()
        {
            ContextMenuViewModels.Clear();
            ContextMenuViewModels.Add(new ContextMenuCommandViewModel(Captions.Dashboard_UpdateCaption, new DelegateCommand(Update), null));
            ContextMenuViewModels.Add(new ContextMenuCommandViewModel(Captions.Dashboard_ResetCaption, new DelegateCommand(ResetLayout), null));
        }

        /// <summary>
        /// Reopens the tiles that were open last time. With none saved the dashboard stays empty,
        /// and the dashboard view fills it with the default tiles once it sees it initialised.
        /// </summary>
        public void Initialize()
        {
            isInitialized = false;
            RemoveAllItems();

            var itemNames = Settings.Default.DashboardItemNames;
            if (itemNames != null)
            {
                var interfaceAssembly = Assembly.GetAssembly(typeof(IDashboardViewModel));
                foreach (var itemType in itemNames.Values.Select(interfaceAssembly.GetType).Where(x => x != null))
                {
                    AddItem(itemType);
                }
            }

            IsInitialized = true;
        }

        public void Update()
        {
            foreach (var item in ItemViewModels.ToArray())
            {
                item.LoadData();
            }
        }

        public async Task LoadData()
        {
            await Task.WhenAll(ItemViewModels.ToArray().Select(x => x.LoadData()));
        }

        public async Task AbortLoading()
        {
            await Task.WhenAll(ItemViewModels.ToArray().Select(x => x.AbortLoading()));
        }

        /// <summary>
        /// A tile of the same kind is added once only.
        /// </summary>
        public void AddItem(IDashboardItemViewModel dashboardItemViewModel)
        {
            if (ItemViewModels.Any(x => x.Name == dashboardItemViewModel.Name))
            {
                dashboardItemViewModel.OnClosed();
                return;
            }

            ItemViewModels.Add(dashboardItemViewModel);
            SaveItemNames();
            ItemAdded?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveItem(IDashboardItemViewModel dashboardItemViewModel)
        {
            if (ItemViewModels.Remove(dashboardItemViewModel))
            {
                SaveItemNames();
            }
        }

        public void AddDefaultItems()
        {
            OpenDuePaymentOrdersOverviewView();
            OpenDueForeignPaymentOrdersOverviewView();
            OpenDueJobsOverviewView();
            OpenBankAccountsBarChartInDashboardView();
            OpenBankAccountsTableOverviewView();
        }

        public void OpenBankAccountsTableOverviewView()
        {
            OpenItem<IBankAccountsTableOverviewViewModel>(FunctionIDs.AccountBalancesButton);
        }

        public void OpenBankAccountsBarChartInDashboardView()
        {
            OpenItem<IBankAccountsBarChartViewModel>(FunctionIDs.AccountBalancesButton);
        }

        public void OpenDuePaymentOrdersOverviewView()
        {
            OpenItem<IDuePaymentOrderOverviewViewModel>(FunctionIDs.ShowDuePaymentOrdersButton);
        }

        /// <summary>
        /// The foreign payment orders belong to the AZV module, so this tile needs its licence.
        /// </summary>
        public void OpenDueForeignPaymentOrdersOverviewView()
        {
            if (LicenseCheckHelper.IsLicensed(ModuleLicenseFlag.AZV))
            {
                OpenItem<IDueForeignPaymentOrderOverviewViewModel>(FunctionIDs.ShowDueInternationalPaymentOrdersButton);
            }
        }

        public void OpenDueJobsOverviewView()
        {
            OpenItem<IDueJobsOverviewViewModel>(FunctionIDs.JobExecutionButton);
        }

        /// <summary>
        /// A tile shows the data of a ribbon function and opens only for a user with its right.
        /// </summary>
        private void OpenItem<T>(Guid functionId) where T : IDashboardItemViewModel
        {
            if (accessControlService.HasPermission(functionId.ToString()))
            {
                AddItem(typeof(T));
            }
        }

        private void AddItem(Type itemType)
        {
            if (ItemViewModels.Any(x => IoCRegistrationAttribute.GetInstantiationType(x) == itemType))
            {
                return;
            }

            AddItem((IDashboardItemViewModel)IoC.GetInstance(itemType, null));
        }

        private void ResetLayout()
        {
            forceLayoutReset = true;
            Settings.Default.DashboardLayout = string.Empty;
            Settings.Default.DashboardItemNames = null;
            Settings.Default.Save();
            LayoutReset?.Invoke(this, EventArgs.Empty);
        }

        private void RemoveAllItems()
        {
            foreach (var item in ItemViewModels.ToArray())
            {
                item.OnClosed();
                ItemViewModels.Remove(item);
            }
        }

        /// <summary>
        /// The open tiles are kept by name with the interface they are registered under, as the
        /// main window keeps its docked views.
        /// </summary>
        private void SaveItemNames()
        {
            var itemNames = new SerializableStringDictionary();
            foreach (var item in ItemViewModels)
            {
                itemNames[item.Name] = IoCRegistrationAttribute.GetInstantiationType(item).ToString();
            }

            Settings.Default.DashboardItemNames = itemNames;
            Settings.Default.Save();
        }

        public override void OnClosed()
        {
            foreach (var item in ItemViewModels.ToArray())
            {
                item.OnClosed();
            }

            base.OnClosed();
        }
    }
}
