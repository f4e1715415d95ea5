/*
 * A docked editing panel that collects the settings for a data acquisition: a password, a
 * from-server switch, and the server's database name, user, password, URL and port. Each property
 * reads from DataStore.Model and writes through DataStore.SetData only when the new value differs.
 * The validation attributes feed IsValid, and IsValid together with HasChanges decides whether OK
 * is enabled. On OK, the panel closes and the ribbon is disabled. The dashboard is closed, and the
 * acquisition service runs on a worker thread. Success then shows a message and the login dialog,
 * while failure restores the ribbon and the dashboard and reports the error.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using IoC = Caliburn.Micro.IoC;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IDataAcquisitionVrnwsViewModel), IoCInstantiationType.Transient)]
    public class DataAcquisitionVrnwsViewModel : DockingViewModel<Interfaces.Models.IDataAcquisitionVrnws>, IDataAcquisitionVrnwsViewModel
    {
        /// <summary>
        /// Each instance gets a fresh Guid and docks in the client area with horizontal
        /// orientation.
        /// </summary>
        public DataAcquisitionVrnwsViewModel() : base(System.Guid.NewGuid(), Common.Resources.Captions.DataAcquisitionVrnws_Caption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal) { }

        [Required]
        public string Password
        {
            get
            {
                return DataStore.Model.Password;
            }
            set
            {
                // The equality check avoids calling SetData when the new value equals the stored
                // one.
                if (DataStore.Model.Password != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.Password, value);
                }
            }
        }
        public bool IsFromServer
        {
            get
            {
                return DataStore.Model.IsFromServer;
            }
            set
            {
                if (DataStore.Model.IsFromServer != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.IsFromServer, value);
                    // Password is notified again when IsFromServer changes, so bindings and
                    // validation on Password are re-evaluated after the switch.
                    RaisePropertyChanged(() => Password);
                }
            }
        }

        [MaxLength(64)]
        public string ServerDbName
        {
            get
            {
                return DataStore.Model.ServerDbName;
            }
            set
            {
                if (DataStore.Model.ServerDbName != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.ServerDbName, value);
                }
            }
        }

        [MaxLength(64)]
        public string ServerUsername
        {
            get
            {
                return DataStore.Model.ServerUsername;
            }
            set
            {
                if (DataStore.Model.ServerUsername != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.ServerUsername, value);
                }
            }
        }

        [MaxLength(64)]
        public string ServerPassword
        {
            get
            {
                return DataStore.Model.ServerPassword;
            }
            set
            {
                if (DataStore.Model.ServerPassword != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.ServerPassword, value);
                }
            }
        }
        public string ServerUrl
        {
            get
            {
                return DataStore.Model.ServerUrl;
            }
            set
            {
                if (DataStore.Model.ServerUrl != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.ServerUrl, value);
                }
            }
        }
        /// <summary>
        /// The port is kept as a string; Required and Range limit it to 0 through 65535 and reject
        /// null input.
        /// </summary>
        [Required]
        [Range(0, 65535, AllowNullInput = false)]
        public string ServerPort
        {
            get
            {
                return DataStore.Model.ServerPort;
            }
            set
            {
                if (DataStore.Model.ServerPort != value)
                {
                    DataStore.SetData(this, () => DataStore.Model.ServerPort, value);
                }
            }
        }

        /// <summary>
        /// This is async void, so the caller is not told about completion or exceptions. The panel
        /// closes before any work starts.
        /// </summary>
        protected override async void ExecuteOkCommand()
        {
            Close();
            var parent = IoC.Get<IMainWindowViewModel>();
            var service = IoC.Get<IDataAcquisitionVrnwsService>();
            var openDashboard = false;
            var success = false;

            parent.DisableRibbon();
            // CloseDashboard reports whether a dashboard was open, and the result is kept so the
            // dashboard can be reopened on failure.
            openDashboard = await parent.CloseDashboard();
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1);
                // success is set inside the closure on the worker thread and read only after the
                // await.
                success = service.AcquireVrnwsData(DataStore.Model);
            });
            // On success the ribbon stays disabled and the login dialog follows. Only the failure
            // branch re-enables the ribbon.
            if (success)
            {
                parent.ShowMessageBox(Captions.Dav_Success_Message, Captions.Dav_Success_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                parent.ShowLoginDialog();
            }
            else
            {
                parent.EnableRibbon();
                if (openDashboard)
                {
                    await parent.ShowDashboard();
                }

                parent.ShowMessageBox(Captions.Dav_Fail_Message, Captions.Dav_Fail_Caption, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
            }
        }

        /// <summary>
        /// OK is enabled only when the base condition holds, all validation attributes pass and at
        /// least one value has changed.
        /// </summary>
        protected override bool CanExecuteOkCommand()
        {
            return base.CanExecuteOkCommand() && IsValid && HasChanges;
        }
        protected override void ExecuteCancelCommand()
        {
            Close();
        }
    }
}
