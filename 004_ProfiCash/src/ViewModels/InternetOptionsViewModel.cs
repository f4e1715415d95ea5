/*
 * Edits the proxy settings of an IInternetOptions model in a docked pane. Every property reads
 * DataStore.Model and writes through DataStore.SetData. Three radio-button flags are views onto
 * Provider. The OK command saves through IInternetOptionsService for the current user and closes.
 * When the save fails, the service's validation messages are turned into per-property errors, or a
 * database error message is shown. ConfirmClose offers to save pending changes before closing.
 */
using System;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered against IInternetOptionsViewModel with NewInstanceEveryTime, so each resolution
    /// gets its own view model.
    /// </summary>
    [IoCRegistration(typeof(IInternetOptionsViewModel), IoCInstantiationType.NewInstanceEveryTime)]
    public class InternetOptionsViewModel : DockingViewModel<IInternetOptions>, IInternetOptionsViewModel
    {
        #region Constructor

        /// <summary>
        /// Each instance gets a fresh Guid and uses the internet-options ribbon caption. It docks
        /// in the client area with horizontal orientation.
        /// </summary>
        public InternetOptionsViewModel()
            : base(Guid.NewGuid(), Captions.RibbonButton_InternetOptions, Dock.Client, System.Windows.Controls.Orientation.Horizontal)
        {
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// The base initialisation runs first, then InitializeDataStore. All properties below read
        /// DataStore.Model, so they depend on this call having run.
        /// </summary>
        public override void InitFromModel(IInternetOptions model)
        {
            base.InitFromModel(model);
            InitializeDataStore();
        }

        #region ProxyAuth

        public bool ProxyAuth
        {
            get { return DataStore.Model.ProxyAuth; }
            set
            {
                // An equal value skips SetData, so rebinding the current value does not pass
                // through the store. The same guard is repeated in every setter below.
                if (!Equals(DataStore.Model.ProxyAuth, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ProxyAuth, value);
                }
            }
        }

        #endregion

        #region Proxyadresse

        public string Proxyadresse
        {
            get { return DataStore.Model.Proxyadresse; }
            set
            {
                if (!Equals(DataStore.Model.Proxyadresse, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Proxyadresse, value);
                }
            }
        }

        #endregion

        #region Proxyanschluss

        /// <summary>
        /// The port is kept as a string but validated to the numeric range 0–65535. A null entry is
        /// accepted.
        /// </summary>
        [Range(0,65535, AllowNullInput = true)]
        public string Proxyanschluss
        {
            get { return DataStore.Model.Proxyanschluss; }
            set
            {
                if (!Equals(DataStore.Model.Proxyanschluss, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Proxyanschluss, value);
                }
            }
        }

        #endregion

        #region Proxyadresse_Socks5

        public string Proxyadresse_Socks5
        {
            get { return DataStore.Model.Proxyadresse_Socks5; }
            set
            {
                if (!Equals(DataStore.Model.Proxyadresse_Socks5, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Proxyadresse_Socks5, value);
                }
            }
        }

        #endregion

        #region Proxyanschluss_Socks5

        [Range(0, 65535, AllowNullInput = true)]
        public string Proxyanschluss_Socks5
        {
            get { return DataStore.Model.Proxyanschluss_Socks5; }
            set
            {
                if (!Equals(DataStore.Model.Proxyanschluss_Socks5, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Proxyanschluss_Socks5, value);
                }
            }
        }

        #endregion

        #region Proxy_User

        public string Proxy_User
        {
            get { return DataStore.Model.Proxy_User; }
            set
            {
                if (!Equals(DataStore.Model.Proxy_User, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Proxy_User, value);
                }
            }
        }

        #endregion

        #region Proxy_Pass

        public string Proxy_Pass
        {
            get { return DataStore.Model.Proxy_Pass; }
            set
            {
                if (!Equals(DataStore.Model.Proxy_Pass, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Proxy_Pass, value);
                }
            }
        }

        #endregion

        #region Provider

        public InternetProvider Provider
        {
            get { return DataStore.Model.Provider; }
            set
            {
                if (!Equals(DataStore.Model.Provider, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Provider, value);
                }
            }
        }

        #endregion

        #region rb1Checked

        /// <summary>
        /// The three rbNChecked flags act as radio buttons over Provider. The getter is true only
        /// while Provider equals the matching value. The setter ignores false because unchecking
        /// one button happens when another is checked. For example, checking rb3 sets Provider to
        /// Http_mit_Authentifizierung, so rb1 and rb4 then read false without their setters
        /// clearing anything.
        /// </summary>
        public bool rb1Checked
        {
            get { return Provider == InternetProvider.Keiner; }
            set
            {
                if (value == true) Provider = InternetProvider.Keiner;
            }
        }

        #endregion

        #region rb3Checked

        public bool rb3Checked
        {
            get { return Provider == InternetProvider.Http_mit_Authentifizierung; }
            set
            {
                if (value == true) Provider = InternetProvider.Http_mit_Authentifizierung;
            }
        }

        #endregion

        #region rb4Checked

        public bool rb4Checked
        {
            get { return Provider == InternetProvider.Socks5_mit_Authentifizierung; }
            set
            {
                if (value == true) Provider = InternetProvider.Socks5_mit_Authentifizierung;
            }
        }

        #endregion

        #region Dialog-Problems

        protected override void ExecuteOkCommand()
        {
            // Save is called with its default close = true, so a successful OK also closes the
            // pane.
            Save();
        }

        protected override bool CanExecuteOkCommand()
        {
            // OK stays disabled while any validation error is present, even if the base would
            // allow it.
            return base.CanExecuteOkCommand() && IsValid;
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Returns true, allowing the close, when there is no main window or no unsaved change,
        /// since result stays None. After Yes, a failed Save(false) returns false and keeps the
        /// pane open with its errors shown. No closes and discards the edits, and Cancel returns
        /// false.
        /// </summary>
        public override bool ConfirmClose()
        {
            var mainWindow = IoC.Get<IMainWindowViewModel>();
            MessageBoxResult result = MessageBoxResult.None;
            if (mainWindow != null && HasChanges)
            {
                result = mainWindow.ShowSaveMessage(true);
                if (MessageBoxResult.Yes == result)
                {
                    // Passes close = false because the caller is already deciding whether to
                    // close. Closing here as well would close the pane twice.
                    if (!Save(false))
                    {
                        return false;
                    }
                }
            }
            return result != MessageBoxResult.Cancel;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Writes DataStore.Model under the current user's FrmNr and UserValue. Returns the
        /// service's success flag, so ConfirmClose can block the close on failure.
        /// </summary>
        public bool Save(bool close = true)
        {
            var internetOptionsService = IoC.Get<IInternetOptionsService>();
            var currentUser = IoC.Get<IUserService>().GetCurrentUser();
            
            var result = internetOptionsService.Update(currentUser.FrmNr, currentUser.UserValue, DataStore.Model, out var validation);
            if (result)
            {
                // Clears the dirty flag only after a successful update. A later ConfirmClose then
                // finds no changes and does not ask again.
                DataStore.IsDirty = false;
                if (close)
                {
                    Close();    
                }
            }
            else
            {
                // Old errors are cleared first so fixed fields lose their messages. Each known key
                // adds its message and records the property, and one ErrorsChanged is raised for
                // all collected properties. Keys other than the five listed are skipped and show
                // no message.
                if (validation.Any())
                {
                    notifyValidationErrors.Clear();
                    var propertyCollection = new ViewModelItemBase<IInternetOptions>.PropertyExpressionList();
                    foreach (var error in validation)
                    {
                        switch (error.Key)
                        {
                            case "Proxyadresse":
                                propertyCollection.Add(() => Proxyadresse);
                                notifyValidationErrors.AppendError(nameof(Proxyadresse), error.Value);
                                break;
                            case "Proxyanschluss":
                                propertyCollection.Add(() => Proxyanschluss);
                                notifyValidationErrors.AppendError(nameof(Proxyanschluss), error.Value);
                                break;
                            case "Proxyadresse_Socks5":
                                propertyCollection.Add(() => Proxyadresse_Socks5);
                                notifyValidationErrors.AppendError(nameof(Proxyadresse_Socks5), error.Value);
                                break;
                            case "Proxyanschluss_Socks5":
                                propertyCollection.Add(() => Proxyanschluss_Socks5);
                                notifyValidationErrors.AppendError(nameof(Proxyanschluss_Socks5), error.Value);
                                break;
                            case "Provider":
                                propertyCollection.Add(() => Provider);
                                notifyValidationErrors.AppendError(nameof(Provider), error.Value);
                                break;
                        }
                    }
                    RaiseErrorsChanged(propertyCollection);
                }
                else
                {
                    // A failure without validation entries is treated as a database update problem
                    // and reported through the main window.
                    IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                }
            }

            return result;
        }
        #endregion
    }
}
