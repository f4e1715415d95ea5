/*
 * Builds the Backup tab of the ribbon backstage menu. It registers two lockable controls, one for
 * creating and one for restoring a database backup, and exposes two lazily created commands that
 * forward to the main window view model's BackupDatabase and RestoreDatabase. Whether each command
 * is enabled is decided by CanBackupDatabase and CanRestoreDatabase.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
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
  #region [rgion: Class RibbonBackstateMenuBackupViewModel]

  [IoCRegistration(typeof(IRibbonBackstageMenuBackupViewModel), IoCInstantiationType.MultiInstance)]
  public class RibbonBackstageMenuBackupViewModel : RibbonBackstageTabContentBaseViewModel, IRibbonBackstageMenuBackupViewModel
  {
    #region [rgion: Fields]
    private IMainWindowViewModel mainWindowViewModel;
    private ICommand backupDatabaseCommand;
    private ICommand restoreDatabaseCommand;
    #endregion

    #region [rgion: Constructor]
    public RibbonBackstageMenuBackupViewModel(IMainWindowViewModel mainWindowViewModel)
      : base(Guid.NewGuid(), Captions.BackstageButton_Backup, Dock.Client, Orientation.Vertical)
    {
      this.mainWindowViewModel = mainWindowViewModel;
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.CreateDatabaseBackupButton, Captions.BackstageButton_BackupDatabase));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.RestoreDatabaseBackupButton, Captions.BackstageButton_RestoreDatabase));
    }
    #endregion

    #region [rgion: Properties]
    public ICommand BackupDatabaseCommand
    {
      get
      {
        // The method groups are bound on the first read of the property, so later reads reuse the
        // same command and the same mainWindowViewModel target.
        return backupDatabaseCommand ?? (backupDatabaseCommand = new DelegateCommand(mainWindowViewModel.BackupDatabase, mainWindowViewModel.CanBackupDatabase));
      }
    }

    public ICommand RestoreDatabaseCommand
    {
      get
      {
        return restoreDatabaseCommand ?? (restoreDatabaseCommand = new DelegateCommand(() =>
        {
          // A lambda is needed because RestoreDatabase takes a string argument while the command's
          // action takes none; string.Empty is passed as that argument.
          mainWindowViewModel.RestoreDatabase(string.Empty);
        }, mainWindowViewModel.CanRestoreDatabase));
      }
    }
    #endregion
  }
  #endregion
}
