/*
 * Builds the Protocols tab of the ribbon backstage menu, which offers two routes to the same
 * protocols. The older commands close the backstage menu and run the native show_file_ptk call on
 * a thread-pool thread, while the ...New commands close the menu and open a managed view instead.
 * Both routes share the integer IDs 1043, 1298 and 1047, which showProtocolFileNew maps to the
 * logbook, HBCI and EBICS views. RepeatPrint follows the older route with the native ptk_select
 * call, and the two license flags query the access control service on each read.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using DatabaseNative;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Ribbon
{
  #region [rgion: Class RibbonBackstateMenuProtocolsViewModel]

  [IoCRegistration(typeof(IRibbonBackstageMenuProtocolsViewModel), IoCInstantiationType.MultiInstance)]
  public class RibbonBackstageMenuProtocolsViewModel : RibbonBackstageTabContentBaseViewModel, IRibbonBackstageMenuProtocolsViewModel
  {
    #region [rgion: Fields]
    /// <summary>
    /// Used only to read the license for HasEbicsLicense and HasHbciLicense.
    /// </summary>
    private IAccessControlService acs;
    private IMainWindowViewModel mainWindowViewModel;
    private ICommand showHbciProtocolCommand;
    private ICommand showHbciProtocolNewCommand;
    private ICommand showEbicsProtocolCommand;
    private ICommand showEbicsProtocolNewCommand;
    private ICommand showLogsCommand;
    private ICommand showLogsNewCommand;
    private ICommand repeatPrintCommand;
    #endregion

    #region [rgion: Constructor]
    public RibbonBackstageMenuProtocolsViewModel(IAccessControlService acs, IMainWindowViewModel mainWindowViewModel)
      : base(Guid.NewGuid(), Captions.BackstageButton_Protocols, Dock.Client, Orientation.Vertical)
    {
      this.acs = acs;
      this.mainWindowViewModel = mainWindowViewModel;
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowProtocolButton, Captions.BackstageButton_ShowLogbook));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowEbicsProtocolButton, Captions.BackstageButton_ShowEbicsProtocol));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowHbciProtocolButton, Captions.BackstageButton_ShowHbciProtocol));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.RepeatPrintButton, Captions.BackstageButton_RepeatPrint));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowProtocolButton, Captions.BackstageButton_ShowLogbook));
      LockableControls.Add(new RibbonBackstageTabLockableControl(FunctionIDs.ShowHbciProtocolButton, Captions.BackstageButton_ShowHbciProtocol));
    }
    #endregion

    #region [rgion: Properties]

    /// <summary>
    /// Calls acs.GetLicense() on every read, so a binding sees the license as it is when read
    /// rather than one captured at construction.
    /// </summary>
    public bool HasEbicsLicense
    {
      get { return acs.GetLicense().HasEBICS; }
    }

    public bool HasHbciLicense
    {
      get { return acs.GetLicense().HasHBCI; }
    }

    public ICommand ShowHbciProtocolCommand
    {
      get
      {
        // Every command in this class is built with an execute delegate only; no can-execute
        // delegate is passed.
        return showHbciProtocolCommand ?? (showHbciProtocolCommand = new DelegateCommand(ShowHbciProtocol));
      }
    }

    public ICommand ShowHbciProtocolNewCommand
    {
      get
      {
        return showHbciProtocolNewCommand ?? (showHbciProtocolNewCommand = new DelegateCommand(ShowHbciProtocolNew));
      }
    }

    /// <summary>
    /// Declared async void to fit the command's parameterless void action; control returns to the
    /// caller at the await while the native call runs.
    /// </summary>
    private async void ShowHbciProtocol()
    {
      await showProtocolFile(1298);
    }

    private void ShowHbciProtocolNew()
    {
      showProtocolFileNew(1298);
    }

    public ICommand ShowEbicsProtocolCommand
    {
      get
      {
        return showEbicsProtocolCommand ?? (showEbicsProtocolCommand = new DelegateCommand(ShowEbicsProtocol));
      }
    }

    public ICommand ShowEbicsProtocolNewCommand
    {
      get
      {
        return showEbicsProtocolNewCommand ?? (showEbicsProtocolNewCommand = new DelegateCommand(ShowEbicsProtocolNew));
      }
    }

    private async void ShowEbicsProtocol()
    {
      await showProtocolFile(1047);
    }

    private void ShowEbicsProtocolNew()
    {
      showProtocolFileNew(1047);
    }

    public ICommand ShowLogsCommand
    {
      get
      {
        return showLogsCommand ?? (showLogsCommand = new DelegateCommand(ShowLogs));
      }
    }

    public ICommand ShowLogsNewCommand
    {
      get
      {
        return showLogsNewCommand ?? (showLogsNewCommand = new DelegateCommand(ShowLogsNew));
      }
    }

    private async void ShowLogs()
    {
      await showProtocolFile(1043);
    }

    private void ShowLogsNew()
    {
      showProtocolFileNew(1043);
    }

    /// <summary>
    /// Closes the backstage menu on the calling thread before Task.Run. The native show_file_ptk
    /// call then runs on a thread-pool thread with a fresh CDatabaseNative and a first argument of
    /// 1; for example, ShowEbicsProtocol passes id 1047.
    /// </summary>
    private async Task showProtocolFile(int id)
    {
      mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
      await Task.Run(() =>
      {
        CDatabaseNative dbNative = new CDatabaseNative();
        dbNative.show_file_ptk(1, id);
      });
    }

    /// <summary>
    /// Picks the view by id: 1043 opens the logbook view, 1298 the HBCI view and 1047 the EBICS
    /// view. Any other id only closes the backstage menu and opens nothing.
    /// </summary>
    private void showProtocolFileNew(int id)
    {
      mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();

      if (id.Equals(1043))
      {
        mainWindowViewModel.ShowLogbuchView();
      }
      else if (id.Equals(1298))
      {
        mainWindowViewModel.ShowHbciProtokollView();
      }
      else if (id.Equals(1047))
      {
        mainWindowViewModel.ShowEbicsProtokollView();
      }
    }

    public ICommand RepeatPrintCommand
    {
      get
      {
        return repeatPrintCommand ?? (repeatPrintCommand = new DelegateCommand(RepeatPrint));
      }
    }

    /// <summary>
    /// Follows the same pattern as showProtocolFile: the menu closes first, then ptk_select runs on
    /// a thread-pool thread with its own CDatabaseNative instance.
    /// </summary>
    private async void RepeatPrint()
    {
      mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
      await Task.Run(() =>
      {
        CDatabaseNative dbNative = new CDatabaseNative();
        dbNative.ptk_select();
      });
    }
    #endregion

  }
  #endregion
}
