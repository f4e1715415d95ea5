/*
 * Builds the Windows tab of the ribbon backstage menu, whose commands open the dashboard, the
 * applicant accounts, the favorites, or one specific dashboard view. The three simple commands
 * open their view first and then close the backstage menu, using ?. so that a null
 * BackstageMenuService is skipped. DashboardCommand reverses that order: it closes the menu,
 * awaits ShowDashboard and looks up the dashboard view model in DockingViewModelRegistry. It then
 * opens the view named by its string parameter on the UI dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Ribbon
{
  #region [rgion: Class RibbonBackstateMenuDashboardViewModel]

  [IoCRegistration(typeof(IRibbonBackstageMenuDashboardViewModel), IoCInstantiationType.MultiInstance)]
  public class RibbonBackstageMenuDashboardViewModel : RibbonBackstageTabContentBaseViewModel, IRibbonBackstageMenuDashboardViewModel
  {
    #region [rgion: Fields]
    private IMainWindowViewModel mainWindowViewModel;
    private ICommand openDashboardCommand;
    private ICommand openApplicantAccountsCommand;
    private ICommand openFavoritesCommand;
    private ICommand dashboardCommand;
    #endregion

    #region [rgion: Constructor]
    public RibbonBackstageMenuDashboardViewModel(IMainWindowViewModel mainWindowViewModel)
    : base(Guid.NewGuid(), Captions.BackstageButton_Windows, Dock.Client, Orientation.Vertical)
    {
      this.mainWindowViewModel = mainWindowViewModel;
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowDuePaymentOrdersButton, Captions.BackstageButton_ShowDuePaymentOrders));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowDueInternationalPaymentOrdersButton, Captions.BackstageButton_ShowDueForeignPaymentOrders));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.JobExecutionButton, Captions.BackstageButton_ShowDueJobs));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.AccountBalancesButton, Captions.BackstageButton_ShowBankAccountsChartView));
      // AccountBalancesButton is registered twice, once with the chart caption and once with the
      // table caption, so one function ID governs both entries.
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.AccountBalancesButton, Captions.BackstageButton_ShowBankAccountsTableOverview));
    }
    #endregion

    #region [rgion: Properties]
    /// <summary>
    /// Evaluated on every read through LicenseCheckHelper with the AZV module flag; nothing is
    /// cached here.
    /// </summary>
    public bool IsAZVLicensed
    {
      get { return LicenseCheckHelper.IsLicensed(Common.Enums.ModuleLicenseFlag.AZV); }
    }

    public ICommand OpenDashboardCommand
    {
      get { return openDashboardCommand ?? (openDashboardCommand = new DelegateCommand(() => { mainWindowViewModel.ShowDashboard(); mainWindowViewModel.BackstageMenuService?.CloseBackstageMenu(); })); }
    }

    public ICommand OpenApplicantAccountsCommand
    {
      get { return openApplicantAccountsCommand ?? (openApplicantAccountsCommand = new DelegateCommand(() => { mainWindowViewModel.ShowApplicantAccounts(); mainWindowViewModel.BackstageMenuService?.CloseBackstageMenu(); })); }
    }

    public ICommand OpenFavoritesCommand
    {
      get { return openFavoritesCommand ?? (openFavoritesCommand = new DelegateCommand(() => { mainWindowViewModel.ShowFavoriteItems(); mainWindowViewModel.BackstageMenuService?.CloseBackstageMenu(); })); }
    }

    public ICommand DashboardCommand
    {
      get
      {
        // Expects a CommandParameter string. For example, "DueJobs" closes the menu, awaits the
        // dashboard being shown, finds the dashboard view model, then calls
        // OpenDueJobsOverviewView on it.
        return dashboardCommand ?? (dashboardCommand = new DelegateCommand<string>(async command =>
        {
          mainWindowViewModel.BackstageMenuService?.CloseBackstageMenu();
          await mainWindowViewModel.ShowDashboard();

          // A null result from the registry is logged, and the command then returns without
          // opening any view.
          var dashboard = DockingViewModelRegistry.Instance.GetInstance<IDashboardViewModel>(typeof(IDashboardViewModel), string.Empty);
          if (dashboard == null)
          {
            Log.Error("Dashboard could not be opened.");
            return;
          }

          // Queued at DispatcherPriority.Loaded, which WPF processes after pending layout and
          // render work, so the dashboard shown just above is laid out before one of its views is
          // opened.
          await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
          {
            switch (command)
            {
              case "DuePaymentOrders":
                dashboard.OpenDuePaymentOrdersOverviewView();
                break;
              case "DueForeignPaymentOrders":
                dashboard.OpenDueForeignPaymentOrdersOverviewView();
                break;
              case "DueJobs":
                dashboard.OpenDueJobsOverviewView();
                break;
              case "BankAccountsChartView":
                dashboard.OpenBankAccountsBarChartInDashboardView();
                break;
              case "BankAccountsTableOverview":
                dashboard.OpenBankAccountsTableOverviewView();
                break;
              // Any parameter not matched above, including null, reaches this branch and throws
              // inside the dispatched action.
              default:
                throw new Exception("Unknown command used in RibbonBackstageMenuDashboardViewModel.");
            }
          }), DispatcherPriority.Loaded);
        }));
      }
    }
    #endregion
  }
  #endregion
}
