/*
 * Builds the Administration tab of the ribbon backstage menu. It registers the tab's lockable
 * controls, each pairing a function ID with a caption, and exposes one lazily created command per
 * button. Most commands close the backstage menu through the main window view model's
 * BackstageMenuService and then ask that same view model to open a management view; the matching
 * Can... method on that view model decides whether the command is enabled. The delete and
 * reorganize commands instead call CDatabaseNative directly, and their can-execute lambdas return
 * true.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DatabaseNative;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Ribbon
{
  #region [rgion: Class RibbonBackstageMenuAdministrationViewModel]

  [IoCRegistration(typeof(IRibbonBackstageMenuAdministrationViewModel), IoCInstantiationType.MultiInstance)]
  public class RibbonBackstageMenuAdministrationViewModel : RibbonBackstageTabContentBaseViewModel, IRibbonBackstageMenuAdministrationViewModel
  {
    #region [rgion: Fields]
    /// <summary>
    /// Injected in the constructor; every command's action and can-execute delegate goes through
    /// it, so it is set before any command property can be read.
    /// </summary>
    private IMainWindowViewModel mainWindowViewModel;
    /// <summary>
    /// Backing fields for the commands below; each stays null until its property is first read,
    /// then holds that same command for the object's lifetime.
    /// </summary>
    private ICommand companyManagementCommand;
    private ICommand dataAcquisitionVrnwsCommand;
    private ICommand dataAcquisitionPcInternationalCommand;
    private ICommand editUserCommand;
    private ICommand deleteCompanyCommand;
    private ICommand reorgCompanyCommand;
    private ICommand editFunctionProfileCommand;
    private ICommand editAccountProfileCommand;
    private ICommand editMaitenanceModeCommand;
    #endregion

    #region [region: Constructor]

    public RibbonBackstageMenuAdministrationViewModel(IMainWindowViewModel mainWindowViewModel)
    : base(Guid.NewGuid(), Captions.BackstageButton_Administration, Dock.Client, Orientation.Vertical)
    {
      this.mainWindowViewModel = mainWindowViewModel;
      // The order of the Add calls sets the order of LockableControls; each entry pairs a
      // FunctionIDs value with its backstage caption.
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowCompanyManagementButton, Captions.BackstageButton_CompanyConfiguration));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.DeleteCompanyButton, Captions.BackstageButton_DeleteCompany));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ReorganizeCompanyButton, Captions.BackstageButton_ReorganizeCompany));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ImportVrnwsDataButton, Captions.BackstageButton_ImportVRNWS));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ImportPciDataButton, Captions.BackstageButton_ImportPCI));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ManageUsersButton, Captions.BackstageButton_EditUser));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ManageFunctionProfilesButton, Captions.BackstageButton_EditMenuProfile));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ManageAccountProfilesButton, Captions.BackstageButton_EditAccountProfile));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.MaintenanceModeButton, Captions.BackstageButton_MaintenanceMode));
    }

    #endregion

    #region [rgion: Properties]

    /// <summary>
    /// The CanShowCompanyManagmentView method group is bound when the command is first created, so
    /// the command keeps calling the mainWindowViewModel instance held at that moment.
    /// </summary>
    public ICommand CompanyManagementCommand { get { return companyManagementCommand ?? (companyManagementCommand = new DelegateCommand(() => 
    { 
      mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
      mainWindowViewModel.ShowCompanyManagmentView();
    }, mainWindowViewModel.CanShowCompanyManagmentView)); } }
    /// <summary>
    /// Both data-acquisition commands pass the main window's Show and CanShow methods straight
    /// through, and unlike the other view commands they leave the backstage menu open.
    /// </summary>
    public ICommand DataAcquisitionVrnwsCommand { get { return dataAcquisitionVrnwsCommand ?? (dataAcquisitionVrnwsCommand = new DelegateCommand(mainWindowViewModel.ShowDataAcquisitionVrnwsView, mainWindowViewModel.CanShowDataAcquisitionVrnwsView)); } }
    public ICommand DataAcquisitionPcInternationalCommand { get { return dataAcquisitionPcInternationalCommand ?? (dataAcquisitionPcInternationalCommand = new DelegateCommand(mainWindowViewModel.ShowDataAcquisitionPcInternationalView, mainWindowViewModel.CanShowDataAcquisitionPcInternationalView)); } }

    public ICommand DeleteCompanyCommand
    {
      get
      {
        // Each execution creates a fresh CDatabaseNative, and the integer returned by frm_loeschen
        // decides what happens next. For example, 0 leaves the backstage open and the current view
        // unchanged, while 1 or higher closes the menu and switches to the company login view.
        return deleteCompanyCommand ?? (deleteCompanyCommand = new DelegateCommand(() =>
        {
          CDatabaseNative dbNative = new CDatabaseNative();
          var result = dbNative.frm_loeschen();

          if (result >= 1)
          {
            mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
            mainWindowViewModel.ShowCompanyLoginView();
          }
        }, () => { return true; }));
      }
    }

    public ICommand ReorgCompanyCommand
    {
      get
      {
        // The async lambda awaits frm_reorg on a thread-pool thread, keeping the native call off
        // the UI thread; the backstage menu is not closed and no result is read.
        return reorgCompanyCommand ?? (reorgCompanyCommand = new DelegateCommand(async () =>
        {
          await Task.Run(() =>
          {
            CDatabaseNative dbNative = new CDatabaseNative();
            dbNative.frm_reorg();
          });
        }, () => { return true; }));
      }
    }

    /// <summary>
    /// The user, function-profile, account-profile and maintenance-mode commands share one shape:
    /// they close the backstage first, then open the management view, with enablement delegated to
    /// the matching CanShow... method.
    /// </summary>
    public ICommand EditUserCommand
    {
      get
      {
        return editUserCommand ?? (editUserCommand = new DelegateCommand(() =>
        {
          mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
          mainWindowViewModel.ShowUserManagement();
        }, mainWindowViewModel.CanShowUserManagement));
      }
    }

    public ICommand EditFunctionProfileCommand
    {
      get
      {
        return editFunctionProfileCommand ?? (editFunctionProfileCommand = new DelegateCommand(() =>
        {
          mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
          mainWindowViewModel.ShowFunctionProfileManagement();
        }, mainWindowViewModel.CanShowFunctionProfileManagement));
      }
    }

    public ICommand EditAccountProfileCommand
    {
      get
      {
        return editAccountProfileCommand ?? (editAccountProfileCommand = new DelegateCommand(() =>
        {
          mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
          mainWindowViewModel.ShowAccountProfileManagement();
        }, mainWindowViewModel.CanShowAccountProfileManagement));
      }
    }

    public ICommand MaintenanceModeCommand
    {
      get
      {
        return editMaitenanceModeCommand ?? (editMaitenanceModeCommand = new DelegateCommand(() =>
        {
          mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
          mainWindowViewModel.ShowMaintenanceModeManagement();
        }, mainWindowViewModel.CanShowMaintenanceModeManagement));
      }
    }

    #endregion
  }
  #endregion
}
