/*
 * Runs the two-step re-registration (Ummelden) or synchronisation of a TAN generator through a
 * DLG119. First the matching Einleiten call on DLG119 returns a code, and setVisibleInputs turns
 * that code into the visibility of two input groups. The user's entries are then passed by OK to
 * the matching Durchfuehren call, chosen by tanGenFunc. The static factories set all of this up
 * and open the dialog themselves. The DLG119 constructor, together with Synchronisieren and
 * Ummelden, does the same setup without opening anything.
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
    [IoCRegistration(typeof(ITanGeneratorViewModel), IoCInstantiationType.InstancePerDependancy)]
    public class TanGeneratorViewModel : DockingViewModel, ITanGeneratorViewModel
    {
        /// <summary>
        /// Visible1 and Visible2 are written only by setVisibleInputs and decide which of the two
        /// input groups the view shows.
        /// </summary>
        private bool visible1;
        public bool Visible1
        {
            get => visible1;
            set => Set(ref visible1, value);
        }

        private bool visible2;
        public bool Visible2
        {
            get => visible2;
            set => Set(ref visible2, value);
        }

        /// <summary>
        /// These plain auto-properties raise no change notification. ok reads them as they are, so
        /// any of them may still be null.
        /// </summary>
        public string Kartennummer { get; set; }
        public string Kartenfolgenummer { get; set; }
        public string Atc { get; set; }
        public string Tan { get; set; }

        /// <summary>
        /// The label texts are set per mode by the factories and by Synchronisieren and Ummelden.
        /// </summary>
        public string TextKartennummer { get; set; }
        public string TextTan { get; set; }

        /// <summary>
        /// Chooses which Durchfuehren call ok makes; it keeps the enum default Ummelden until a
        /// setup step assigns it.
        /// </summary>
        private TanGenFunc tanGenFunc;
        private DLG119 dlg119;

        private string dialogMessage;
        public string DialogMessage
        {
            get => dialogMessage;
            set => Set(ref dialogMessage, value);
        }

        private enum TanGenFunc { Ummelden, Synchronisieren }
        /// <summary>
        /// If the Einleiten call returns a negative code, the instance is closed and still
        /// returned, not null, so callers get a closed view model with no dialog shown.
        /// </summary>
        public static TanGeneratorViewModel TanGeneratorUmmeldenDialog(DLG119 dlg119)
        {
            string dialog = "TAN-Generator ummelden";
            var vm = new TanGeneratorViewModel(dialog);
            vm.tanGenFunc = TanGenFunc.Ummelden;
            vm.TextKartennummer = "Kartennummer neu";
            vm.TextTan = "TAN aus neuem Generator";
            vm.dlg119 = dlg119;
            var codeInputRequired = dlg119.TanGeneratorUmmeldenEinleiten();
            if (codeInputRequired < 0)
            {
                vm.Close();
                return vm;
            }
            vm.setVisibleInputs(codeInputRequired);
            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);
            return vm;
        }


        /// <summary>
        /// This is the synchronisation counterpart of the Ummelden factory, with the same
        /// negative-code handling.
        /// </summary>
        public static TanGeneratorViewModel TanGeneratorSynchronisieren(DLG119 dlg119)
        {
            string dialog = "TAN-Generator synchronisieren";
            var vm = new TanGeneratorViewModel(dialog);
            vm.tanGenFunc = TanGenFunc.Synchronisieren;
            vm.TextKartennummer = "Kartennummer";
            vm.TextTan = "TAN";
            vm.dlg119 = dlg119;
            var codeInputRequired = dlg119.TanGeneratorSynchronisierenEinleiten();
            if (codeInputRequired < 0)
            {
                vm.Close();
                return vm;
            }
            vm.setVisibleInputs(codeInputRequired);
            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);
            return vm;
        }

        public TanGeneratorViewModel(string displaynme) : base(Guid.NewGuid(), displaynme, Dock.Client, Orientation.Horizontal)
        {
        }

        /// <summary>
        /// Stores only the DLG119. Synchronisieren or Ummelden must run before OK for the mode and
        /// the visible inputs to match.
        /// </summary>
        public TanGeneratorViewModel(DLG119 dlg119) : base(Guid.NewGuid(), "", Dock.Client, Orientation.Horizontal)
        {
            this.dlg119 = dlg119;
        }

        /// <summary>
        /// Unlike the factory, there is no negative-code check here; a negative code falls into the
        /// default case and hides both input groups.
        /// </summary>
        public void Synchronisieren()
        {
            tanGenFunc = TanGenFunc.Synchronisieren;
            TextKartennummer = "Kartennummer";
            TextTan = "TAN";
            setVisibleInputs(dlg119.TanGeneratorSynchronisierenEinleiten());
        }

        public void Ummelden()
        {
            tanGenFunc = TanGenFunc.Ummelden;
            TextKartennummer = "Kartennummer neu";
            TextTan = "TAN aus neuem Generator";
            setVisibleInputs(dlg119.TanGeneratorUmmeldenEinleiten());
        }

        /// <summary>
        /// Only the codes 1 to 3 show inputs: 1 shows the first group, 2 the second and 3 both. Any
        /// other value, including 0, 4 or a negative one, hides both.
        /// </summary>
        private void setVisibleInputs(int codeInputRequired)
        {
            switch (codeInputRequired)
            {
                case 1:
                    Visible1 = true;
                    Visible2 = false;
                    break;
                case 2:
                    Visible1 = false;
                    Visible2 = true;
                    break;
                case 3:
                    Visible1 = true;
                    Visible2 = true;
                    break;
                default:
                    Visible1 = false;
                    Visible2 = false;
                    break;
            }
        }


        public ICommand OkCommand => new DelegateCommand(ok, () => true);
        /// <summary>
        /// There is no input check here. Whatever the fields hold goes to DLG119, and the dialog
        /// always closes afterwards.
        /// </summary>
        private void ok()
        {
            DialogMessage = "";
            switch (tanGenFunc)
            {
                case TanGenFunc.Ummelden:
                    dlg119.TanGeneratorUmmeldenDurchfuehren(Kartennummer, Kartenfolgenummer, Atc, Tan);
                    break;
                case TanGenFunc.Synchronisieren:
                    dlg119.TanGeneratorSynchronisierenDurchfuehren(Kartennummer, Kartenfolgenummer, Atc, Tan);
                    break;
            }
            Close();
        }


        public ICommand CancelCommand => new DelegateCommand(cancel, () => true);
        /// <summary>
        /// Closes without calling DLG119.
        /// </summary>
        private void cancel()
        {
            DialogMessage = "";
            Close();
        }

    }
}
