/*
 * Asks for proxy user name and password, prefilled from the stored internet options, and reports
 * the result to a callback given to Init. OK passes true with the current values and Cancel passes
 * false with nulls. Both then close the dialog. Without a callback, both only close.
 */
using System;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IProxyCredentialsViewModel), IoCInstantiationType.InstancePerDependency)]
    public class ProxyCredentialsViewModel : DockingViewModel, IProxyCredentialsViewModel
    {
        private readonly IInternetOptionsService internetOptionsService;
        /// <summary>
        /// Optional. Both commands check it for null before calling it.
        /// </summary>
        private Action<bool, string, string> credentialsEnteredCallback;
        private string username;
        private string password;

        public ProxyCredentialsViewModel(IInternetOptionsService internetOptionsService)
            : base(Guid.NewGuid(), Captions.ProxyCredentials_DialogTitle, Dock.None, System.Windows.Controls.Orientation.Horizontal)
        {
            this.internetOptionsService = internetOptionsService;
        }

        /// <summary>
        /// Must run before the dialog is shown, because it stores the callback and loads the stored
        /// proxy user and password into the fields.
        /// </summary>
        public void Init(Action<bool, string, string> credentialsEnteredCallback)
        {
            this.credentialsEnteredCallback = credentialsEnteredCallback;

            var rec = internetOptionsService.Get();
            this.Username = rec.Proxy_User;
            this.Password = rec.Proxy_Pass;
        }

        public bool IsUsernameSet
        {
            // Evaluated on each read from the current user name. No change is raised for it when
            // Username changes.
            get { return !string.IsNullOrEmpty(this.Username); }
        }

        public string Username
        {
            get { return this.username; }
            set
            {
                // Change events fire only when the value actually differs, which also applies when
                // Init loads the stored values.
                if (this.username != value)
                {
                    this.username = value;
                    RaisePropertyChanged(() => this.Username);
                }
            }
        }

        public string Password
        {
            get { return this.password; }
            set
            {
                if (this.password != value)
                {
                    this.password = value;
                    RaisePropertyChanged(() => this.Password);
                }
            }
        }

        protected override void ExecuteOkCommand()
        {
            if (this.credentialsEnteredCallback != null)
            {
                // The callback runs before Close, so the caller gets the entered values while the
                // dialog still exists.
                this.credentialsEnteredCallback(true, this.Username, this.Password);
            }

            Close();
        }

        protected override void ExecuteCancelCommand()
        {
            if (this.credentialsEnteredCallback != null)
            {
                // A cancel passes nulls instead of the field values, so the caller cannot mistake
                // it for entered credentials.
                this.credentialsEnteredCallback(false, null, null);
            }

            Close();
        }
    }
}
