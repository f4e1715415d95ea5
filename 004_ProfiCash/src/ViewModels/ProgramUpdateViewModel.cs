/*
 * Runs the program update screen. It looks for an update package already waiting locally or
 * available remotely, downloads it, and applies it after closing the open views, with an optional
 * database backup first. All update work goes through the injected update service, and every
 * message box goes through the main window view model. The isWorking flag is set while a check,
 * download or apply runs, and it feeds the can-execute of the check and apply commands. Init
 * registers the download callback that OnClosed removes, and that callback drives Progress and
 * ShowProgress.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Common.Updater;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;
using System.IO;
using System.Text;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IProgramUpdateViewModel), IoCInstantiationType.Single)]
    public class ProgramUpdateViewModel : DockingViewModel, IProgramUpdateViewModel
    {
        #region member data
        /// <summary>
        /// True while an update operation runs. IsNotWorking returns its inverse as the can-execute
        /// for the check and apply commands.
        /// </summary>
        private bool isWorking;

        private readonly IProgramUpdateService updateService;

        private ICommand checkUpdateCommand;

        private ICommand applyUpdateCommand;

        private ICommand showUpdateLogCommand;

        /// <summary>
        /// Set from CheckForOfflineUpdate results in Init, StartupUpdateCheck and
        /// DownloadOnlineUpdate.
        /// </summary>
        private bool localUpdateAvailable;

        /// <summary>
        /// Read once at construction from Constants.LogFile. It is used both to open the log view
        /// and to decide whether the log command is enabled.
        /// </summary>
        private readonly string logfileName;

        private readonly IMainWindowViewModel mainWindowViewModel;
        #endregion

        #region commands
        public ICommand CheckUpdateCommand => checkUpdateCommand ?? (checkUpdateCommand = new DelegateCommand(UpdateCheck, IsNotWorking));

        public ICommand ApplyUpdateCommand => applyUpdateCommand ?? (applyUpdateCommand = new DelegateCommand(ApplyUpdate, IsNotWorking));

        /// <summary>
        /// Enabled only while the log file exists, as checked by CanShowUpdateLog.
        /// </summary>
        public ICommand ShowUpdateLogCommand => showUpdateLogCommand ?? (showUpdateLogCommand 
            = new DelegateCommand(ShowUpdateLog, CanShowUpdateLog));
        #endregion

        #region public members
        public bool LocalUpdateAvailable
        {
            get => localUpdateAvailable;
            set
            {
                // Raises the notification on every assignment, even when the value is unchanged.
                localUpdateAvailable = value;
                RaisePropertyChanged(() => LocalUpdateAvailable);
            }
        }

        private int progress;

        public int Progress
        {
            get => progress;
            set
            {
                progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        private bool showProgress;

        public bool ShowProgress
        {
            get => showProgress;
            set
            {
                // Unlike Progress, this notifies only on an actual change. Repeated progress
                // events that set it to true raise nothing after the first.
                if (showProgress != value)
                {
                    showProgress = value;
                    RaisePropertyChanged(() => ShowProgress);
                }
            }
        }
        #endregion
        
        public ProgramUpdateViewModel(IProgramUpdateService updateService, IMainWindowViewModel mainWindowViewModel)
            : base(Guid.NewGuid(), Captions.BackstageButton_ProgramUpdate)
        {
            this.mainWindowViewModel = mainWindowViewModel;
            this.updateService = updateService;
            logfileName = Constants.LogFile;
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and LocalUpdateAvailable changes some
        /// time after Init returns. The callback is registered before the offline check, so later
        /// downloads report into Progress.
        /// </summary>
        public async void Init()
        {
            updateService.RegisterDownloadStatusCallback(OnDownloadStatusChanged);
            var status = await updateService.CheckForOfflineUpdate(VersionHelper.InternalApplicationVersion);
            // True only for LocalUpdateWaiting. Every other status clears the flag.
            LocalUpdateAvailable = status == ProgramUpdateStatus.LocalUpdateWaiting;
        }

        public override void OnClosed()
        {
            updateService.UnregisterDownloadStatusCallback(OnDownloadStatusChanged);
            base.OnClosed();
        }

        /// <summary>
        /// A waiting local package takes priority. If one exists, the user is asked to install it,
        /// and the remote check is skipped whatever the answer.
        /// </summary>
        public async void StartupUpdateCheck()
        {
            var status = await updateService.CheckForOfflineUpdate(VersionHelper.InternalApplicationVersion);
            LocalUpdateAvailable = status == ProgramUpdateStatus.LocalUpdateWaiting;
            if (LocalUpdateAvailable)
            {
                if (mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_UpdateAvailableMessage,
                        Captions.ProgramUpdate_UpdateAvailableTitle, MessageBoxButton.YesNo,
                        MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                {
                    ApplyUpdate();
                }
                return;
            }
            // This remote check passes true, whereas the manual UpdateCheck passes false.
            status = await updateService.CheckForRemoteUpdate(VersionHelper.InternalApplicationVersion,true);
            switch (status)
            {
                case ProgramUpdateStatus.RemoteUpdateAvailable:
                    // Here the info file is opened only if it exists, whereas UpdateCheck opens it
                    // without that test.
                    if (File.Exists(updateService.GetUpdateInfoFilename()))
                    {
                        UrlHelper.OpenUrl(updateService.GetUpdateInfoFilename());
                    }
                    if (mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_RemoteUpdateAvailableMessage,
                        Captions.ProgramUpdate_UpdateAvailableTitle, MessageBoxButton.YesNo,
                        MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        DownloadOnlineUpdate();
                    }
                    break;
                // At startup, no update and the error statuses are handled alike. A special
                // message from the service is shown if there is one; otherwise nothing appears.
                // Statuses without a case show nothing.
                case ProgramUpdateStatus.NoUpdate:
                case ProgramUpdateStatus.DownloadError:
                case ProgramUpdateStatus.GeneralError:
                case ProgramUpdateStatus.Unknown:
                    var msg = updateService.GetSpecialMessage();
                    if (!string.IsNullOrEmpty(msg))
                    {
                        mainWindowViewModel.ShowMessageBox(msg,Captions.ApplicationName,MessageBoxButton.OK,MessageBoxImage.Information,MessageBoxResult.OK);
                    }

                    break;
            }
        }

        /// <summary>
        /// Runs the manual check behind CheckUpdateCommand. For example, RemoteUpdateAvailable
        /// answered with Yes hands over to DownloadOnlineUpdate and returns without clearing
        /// isWorking here, because DownloadOnlineUpdate sets and clears it itself. Statuses without
        /// a case, such as DownloadError, show no message and only clear the flag.
        /// </summary>
        private async void UpdateCheck()
        {
            isWorking = true;
            var status = await updateService.CheckForRemoteUpdate(VersionHelper.InternalApplicationVersion, false);
            switch (status)
            {
                case ProgramUpdateStatus.RemoteUpdateAvailable:
                    UrlHelper.OpenUrl(updateService.GetUpdateInfoFilename());
                    if (mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_RemoteUpdateAvailableMessage,
                        Captions.ProgramUpdate_UpdateAvailableTitle, MessageBoxButton.YesNo,
                        MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        DownloadOnlineUpdate();
                        return;
                    }
                    break;
                case ProgramUpdateStatus.NoUpdate:
                    // A special message from the service replaces the standard up-to-date message.
                    var msg = updateService.GetSpecialMessage();
                    if (!string.IsNullOrEmpty(msg))
                    {
                        mainWindowViewModel.ShowMessageBox(msg,Captions.ApplicationName,MessageBoxButton.OK,MessageBoxImage.Information,MessageBoxResult.OK);
                    }
                    else
                    {
                        mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_CheckLatestVersionMessage,
                            Captions.ProgramUpdate_CheckLatestVersionTitle, MessageBoxButton.OK, MessageBoxImage.Information,
                            MessageBoxResult.OK);                        
                    }

                    break;
                case ProgramUpdateStatus.Unknown:
                    mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_CheckDownloadErrorMessage,
                        Captions.ProgramUpdate_CheckDownloadErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error,
                        MessageBoxResult.OK);
                    break;
                case ProgramUpdateStatus.GeneralError:
                    mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_CheckGeneralErrorMessage,
                        Captions.ProgramUpdate_CheckGeneralErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error,
                        MessageBoxResult.OK);
                    break;
            }
            isWorking = false;
        }

        /// <summary>
        /// Maps service download events onto the progress display. Started resets to 0 and shows
        /// it, each Progress event copies the percentage (for example, 40 gives Progress 40), and
        /// Finished hides it. Other messages are ignored, and the byte counts are not used.
        /// </summary>
        private void OnDownloadStatusChanged(DownloadStatusMessage downloadStatusMessage, long bytesReceived, int percentageComplete, long totalBytesToReceive)
        {
            switch (downloadStatusMessage)
            {
                case DownloadStatusMessage.Started:
                    Progress = 0;
                    ShowProgress = true;
                    break;
                case DownloadStatusMessage.Finished:
                    ShowProgress = false;
                    break;
                case DownloadStatusMessage.Progress:
                    ShowProgress = true;
                    Progress = percentageComplete;
                    break;
            }
        }

        /// <summary>
        /// Downloads the update, then reads the offline status again so that LocalUpdateAvailable
        /// reflects the new package. isWorking is cleared before any prompt, so an ApplyUpdate
        /// started from the prompt can set it again.
        /// </summary>
        private async void DownloadOnlineUpdate()
        {
            isWorking = true;
            var result = await updateService.CheckAndDownloadUpdate(VersionHelper.InternalApplicationVersion);
            var status = await updateService.CheckForOfflineUpdate(VersionHelper.InternalApplicationVersion);
            LocalUpdateAvailable = status == ProgramUpdateStatus.LocalUpdateWaiting;
            isWorking = false;
            switch (result)
            {
                case ProgramUpdateStatus.UpdateDownloaded:
                    // A successful download that still does not yield LocalUpdateWaiting is reported as a
                    // mismatch instead of offering to install.
                    if (LocalUpdateAvailable)
                    {
                        if (mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_UpdateAvailableMessage,Captions.ProgramUpdate_UpdateAvailableTitle,MessageBoxButton.YesNo,MessageBoxImage.Question,MessageBoxResult.Yes)==MessageBoxResult.Yes)
                        {
                            ApplyUpdate();
                        }
                    }
                    else
                    {
                        mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_CheckDownloadMismatchError,
                            Captions.ProgramUpdate_CheckDownloadErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error,
                            MessageBoxResult.OK);
                    }
                    break;
                case ProgramUpdateStatus.Unknown:
                    mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_CheckDownloadErrorMessage,
                        Captions.ProgramUpdate_CheckDownloadErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error,
                        MessageBoxResult.OK);
                    break;
                case ProgramUpdateStatus.GeneralError:
                    mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_CheckGeneralErrorMessage,
                        Captions.ProgramUpdate_CheckGeneralErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error,
                        MessageBoxResult.OK);
                    break;
            }
        }

        private async void ApplyUpdate()
        {
            isWorking = true;
            // All views must close first. If CloseAllDockingViews returns false, no backup is made
            // and no update is applied, and only the busy flag is cleared.
            var ret= await mainWindowViewModel.CloseAllDockingViews();
            if (ret)
            {
                if (mainWindowViewModel.ShowMessageBox(Captions.ProgramUpdate_PerformDbBackupMessage,
                        Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) ==
                    MessageBoxResult.Yes)
                {
                    // The backup runs on a worker thread and is awaited before the update starts.
                    // Its return value is discarded.
                    await Task.Run(() =>
                    {
                        var db = new DatabaseNative.CDatabaseNative();
                        return db.daten_sichern(1);
                    });
                }

                // Set just before the service applies the update, whether or not the user chose
                // the backup above.
                mainWindowViewModel.SkipDbBackupCheckOnExit = true;
                updateService.ApplyUpdate();
            }

            isWorking = false;
        }

        private void ShowUpdateLog()
        {
            var mainWindowVM = IoC.Get<IMainWindowViewModel>();
            // Selects the log view if one exists, or adds one. The init action loads the log file
            // as ISO-8859-1 under the update log title, and the last argument is a fixed string.
            mainWindowVM.SelectAndAddViewModelIfNotExists<ILogViewModel>(vm =>
                {
                    vm.OnInit(logfileName, Encoding.GetEncoding("iso-8859-1"), Captions.ProgramUpdate_UpdateLogTitle);
                }, null, "Profi cash Update.Log"
            );
        }

        private bool CanShowUpdateLog()
        {
            // Checked against the file system every time the command queries whether it can
            // execute.
            return File.Exists(logfileName);
        }

        private bool IsNotWorking()
        {
            return !isWorking;
        }
    }
}
