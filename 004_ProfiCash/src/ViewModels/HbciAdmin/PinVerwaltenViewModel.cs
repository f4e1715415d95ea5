/*
 * Drives one PIN dialog used in four modes: forced PIN change, voluntary PIN change, PIN lock and
 * lifting a PIN lock. Each static factory builds an instance, sets the Show flags, and stores a
 * DLG119 operation in pinFunction, which takes the new PIN and the old PIN. Only the two change
 * factories read PINmin and PINmax from the bank parameters, looked up by DLG119's bank code, and
 * both return null when the bank does not offer PIN change. The dialog is then opened through the
 * navigation service, and the Change and Lock commands pass the entered values to pinFunction
 * before closing.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using INavigationService = ProfiCash.Interfaces.Services.Base.INavigationService;

namespace ProfiCash.ViewModels.HbciAdmin
{
    [IoCRegistration(typeof(IPinVerwaltenViewModel), IoCInstantiationType.InstancePerDependancy)]
    public class PinVerwaltenViewModel : DockingViewModel, IPinVerwaltenViewModel
    {
        /// <summary>
        /// Called as pinFunction(newPin, oldPin). It is assigned only by the static factories, so
        /// an instance built any other way has none to call.
        /// </summary>
        private Func<string, string, int> pinFunction;
        /// <summary>
        /// pinmin and pinmax are filled only by the two change factories; in the lock dialogs they
        /// stay 0.
        /// </summary>
        private int pinmin;
        private int pinmax;

        private string pinOld;

        public string PinOld
        {
            get => pinOld;
            set => Set(ref pinOld, value);
        }

        /// <summary>
        /// The factories set this to true when DLG119 reports that it holds no HBCI PIN, because
        /// the user must then type the old PIN.
        /// </summary>
        private bool enablePinOld;
        public bool EnablePinOld
        {
            get => enablePinOld;
            set => Set(ref enablePinOld, value);
        }

        private string pin1;
        public string Pin1
        {
            get => pin1;
            set => Set(ref pin1, value);
        }

        private string pin2;
        public string Pin2
        {
            get => pin2;
            set => Set(ref pin2, value);
        }

        /// <summary>
        /// Set to Pin2 only after every check passes, and set back to null on cancel.
        /// </summary>
        public string NeuePin { get; set; }

        private bool enableInfoMessage;
        public bool EnableInfoMessage
        {
            get => enableInfoMessage;
            set => Set(ref enableInfoMessage, value);
        }

        private string infoMessage;
        public string InfoMessage
        {
            get => infoMessage;
            set => Set(ref infoMessage, value);
        }

        private string dialogMessage;
        public string DialogMessage
        {
            get => dialogMessage;
            set => Set(ref dialogMessage, value);
        }


        /// <summary>
        /// These are plain auto-properties with no change notification, so they must be set before
        /// the dialog is shown.
        /// </summary>
        public bool ShowAll { get; set; }

        public bool ShowChange { get; set; }

        public bool ShowDelete { get; set; }

        /// <summary>
        /// data is split on '\n' into a code, an error text and a bank message. For example,
        /// "C\nE\nM" gives octet C, errtext E and msg M. With fewer than three parts, an error box
        /// is shown and null is returned; parts after the third are ignored.
        /// </summary>
        public static PinVerwaltenViewModel ZwangsPinAendernDialog(string data, DLG119 dlg119 = null)
        {
            var darr = data.Split('\n');
            var octet = "";
            var errtext = "";
            var msg = "";
            if (darr.Length > 2)
            {
                octet = darr[0];
                errtext = darr[1];
                msg = darr[2];
            }
            else
            {
                var vm = IoC.Get<IMainWindowViewModel>();
                vm.ShowMessageBoxError("Ihre Bank fordert Sie zur Änderung Ihrer PIN auf.\n Aufgrund eines Fehlers kann diese jedoch nicht ausgeführt werden", "PIN Änderung");
                return null;
            }
            // With no DLG119 given, one is taken from a new HbciAdmin2ViewModel built with the
            // bank message.
            if (dlg119 == null)
            {
                var userService = IoC.Get<IHbciUserService>();
                var hbciAdmin = new HbciAdmin2ViewModel(userService, msg);
                dlg119 = hbciAdmin.DLG_119;
            }
            var bankParameterService = IoC.Get<IBankParameterService>();
            var pinadmin = bankParameterService.ReadPINadmin(dlg119.getHbciBlz());
            // If the bank parameters do not allow PIN change, no dialog is opened and null is
            // returned.
            if (pinadmin.HasPINchange)
            {
                var dialog = "Zwangs-PIN-Änderung";
                // The info text combines the code and the error text. pinmin and pinmax come from
                // the bank parameters, and only the change controls are shown.
                var vm = new PinVerwaltenViewModel(dialog)
                {
                    InfoMessage = "Ihre Bank fordert Sie zur Änderung Ihrer PIN auf:\n\n" + octet + ": " + errtext,
                    EnableInfoMessage = true,
                    EnablePinOld = !dlg119.hasHbciPin(),
                    pinmin = pinadmin.PINmin,
                    pinmax = pinadmin.PINmax,
                    pinFunction = dlg119.PinAendernDurchfuehren,
                    ShowAll = false,
                    ShowChange = true,
                    ShowDelete = false
                };
                var navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(dialog, vm);
                return vm;
            }
            return null;
        }

        /// <summary>
        /// Same as the forced change, but without an info message and with DLG119 always supplied
        /// by the caller.
        /// </summary>
        public static PinVerwaltenViewModel PinAendernDialog(DLG119 dlg119)
        {
            var bankParameterService = IoC.Get<IBankParameterService>();
            var pinadmin = bankParameterService.ReadPINadmin(dlg119.getHbciBlz());
            if (pinadmin.HasPINchange)
            {
                string dialog = "PIN ändern";
                var vm = new PinVerwaltenViewModel(dialog)
                {
                    InfoMessage = "",
                    ShowAll = false,
                    ShowChange = true,
                    ShowDelete = false,
                    pinmin = pinadmin.PINmin,
                    pinmax = pinadmin.PINmax,
                    pinFunction = dlg119.PinAendernDurchfuehren,
                    EnableInfoMessage = false,
                    EnablePinOld = !dlg119.hasHbciPin()
                };
                var navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(dialog, vm);
                return vm;
            }
            return null;
        }

        /// <summary>
        /// Shows only the lock controls. The PIN limits are not read, because lockPin does no
        /// length checks.
        /// </summary>
        public static PinVerwaltenViewModel PinSperrenDialog(DLG119 dlg119)
        {
            string dialog = "PIN sperren";
            var vm = new PinVerwaltenViewModel(dialog);
            vm.ShowAll = false;
            vm.ShowChange = false;
            vm.ShowDelete = true;
            vm.pinFunction = dlg119.PinSperren;
            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);
            return vm;
        }


        /// <summary>
        /// Never opens a dialog. It calls PinSperreAufheben right away with two empty strings,
        /// closes the new instance and always returns null.
        /// </summary>
        public static PinVerwaltenViewModel PinSperrenAufhebenDialog(DLG119 dlg119)
        {
            string dialog = "PIN-Sperre aufheben";
            var vm = new PinVerwaltenViewModel(dialog);
            vm.ShowAll = false;
            vm.ShowChange = false;
            vm.ShowDelete = false;
            vm.pinFunction = dlg119.PinSperreAufheben;
            vm.pinFunction("", "");
            vm.Close();
            return null;
        }

        /// <summary>
        /// Every instance gets a fresh Guid and is docked in the client area with horizontal
        /// orientation.
        /// </summary>
        public PinVerwaltenViewModel(string displayName) : base(Guid.NewGuid(), displayName, Dock.Client, Orientation.Horizontal)
        {
        }

        /// <summary>
        /// A new DelegateCommand is built on each read, and it can always execute.
        /// </summary>
        public ICommand ChangeCommand => new DelegateCommand(changePin, () => true);
        /// <summary>
        /// The checks run in this order and stop at the first failure: missing or too short, too
        /// long, repeat mismatch. For example, with pinmin 5 and pinmax 8, "1234" gives the minimum
        /// message, "123456789" gives the maximum message, and "12345" with Pin2 "12346" gives the
        /// repeat message.
        /// </summary>
        private void changePin()
        {
            if (Pin1 == null || Pin1.Length < pinmin)
            {
                DialogMessage = String.Format("Die neue PIN muss mindestens {0} Zeichen lang sein!", pinmin);
                return;
            }
            if (Pin1.Length > pinmax)
            {
                DialogMessage = String.Format("Die neue PIN darf maximal {0} Zeichen lang sein!", pinmax);
                return;
            }
            if (!Pin1.Equals(Pin2))
            {
                DialogMessage = "Die PIN wurde falsch wiederholt!";
                return;
            }
            // The old message is cleared only once every check has passed. pinFunction then gets
            // Pin2, which equals Pin1 here, along with PinOld, which may still be null if it was
            // never entered.
            DialogMessage = "";
            NeuePin = Pin2;
            pinFunction(NeuePin, PinOld);
            // The dialog closes only after pinFunction returns.
            Close();
        }


        public ICommand LockCommand => new DelegateCommand(lockPin, () => true);
        /// <summary>
        /// Passes an empty new PIN and the current PinOld without any checks, then closes.
        /// </summary>
        private void lockPin()
        {
            pinFunction("", PinOld);
            Close();
        }

        public ICommand CancelCommand => new DelegateCommand(cancel, () => true);
        /// <summary>
        /// Clears the entered values without calling pinFunction. PinOld is left unchanged.
        /// </summary>
        private void cancel()
        {
            NeuePin = null;
            Pin1 = null;
            Pin2 = null;
            Close();
        }


    }
}
