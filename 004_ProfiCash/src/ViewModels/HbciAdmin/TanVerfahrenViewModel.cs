/*
 * Wraps a DLG188 for choosing the TAN procedure in a dialog. The DLG188 is built either from a raw
 * data string or by asking a DLG119. Save calls SPEICHERN and then the base close. Cancel goes
 * through the overridden Close, which calls BEENDEN first.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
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
    [IoCRegistration(typeof(ITanVerfahrenViewModel), IoCInstantiationType.InstancePerDependancy)]
    public class TanVerfahrenViewModel : DockingViewModel, ITanVerfahrenViewModel
    {
        private string dialogMessage;
        public string DialogMessage
        {
            get => dialogMessage;
            set => Set(ref dialogMessage, value);
        }

        public DLG188 DLG188 { get; set; }

        public static TanVerfahrenViewModel TanVerfahrenDialog(string data)
        {
            string dialog = "TAN Verfahren";
            var vm = new TanVerfahrenViewModel(dialog);
            vm.DLG188 = new DLG188(data);
            if (vm.DLG188 == null)
            {
                vm.Close();
                return null;
            }
            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);
            return vm;
        }

        /// <summary>
        /// DLG119.TanVerfahren may return null; in that case the instance is closed and null is
        /// returned without a dialog.
        /// </summary>
        public static TanVerfahrenViewModel TanVerfahrenDialog(DLG119 dlg119)
        {
            string dialog = "TAN Verfahren";
            var vm = new TanVerfahrenViewModel(dialog);
            vm.DLG188 = dlg119.TanVerfahren();
            if (vm.DLG188 == null)
            {
                vm.Close();
                return null;
            }
            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);
            return vm;
        }

        public TanVerfahrenViewModel(string displayName) : base(Guid.NewGuid(), displayName, Dock.Client, Orientation.Horizontal)
        {
        }

        /// <summary>
        /// The delegate is called once, and its result is stored without a null check.
        /// </summary>
        public TanVerfahrenViewModel(Func<DLG188> tanverfahren) : base(Guid.NewGuid(), "", Dock.Client, Orientation.Horizontal)
        {
            DLG188 = tanverfahren();
        }

        public ICommand SaveCommand => new DelegateCommand(speichern, () => true);
        /// <summary>
        /// Calls base.Close directly and so bypasses the override, which means BEENDEN does not run
        /// after SPEICHERN.
        /// </summary>
        private void speichern()
        {
            DLG188.SPEICHERN();
            base.Close();
        }


        /// <summary>
        /// Bound to the overridden Close, so cancelling ends DLG188 through BEENDEN.
        /// </summary>
        public ICommand CancelCommand => new DelegateCommand(Close, () => true);

        /// <summary>
        /// BEENDEN is called only when a DLG188 is set, then the view closes.
        /// </summary>
        public override void Close()
        {
            if (DLG188 != null)
            {
                DLG188.BEENDEN();
            }
            base.Close();
        }
    }
}
