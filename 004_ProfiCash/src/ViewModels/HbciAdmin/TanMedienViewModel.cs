/*
 * Shows the TAN media that a DLG125 holds, where the DLG125 is obtained from a DLG119. When DLG125
 * raises TanMedienBestandAbgeholt, the list is reloaded from DLG125 and its first entry is
 * selected. Every non-null selection is passed back to DLG125.SelectTanMedium. The action commands
 * call DLG125 directly and take their can-execute state from the Enabled flag of the matching
 * DLG125 button. Close ends the DLG125 with BEENDEN before closing the view.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using INavigationService = ProfiCash.Interfaces.Services.Base.INavigationService;

namespace ProfiCash.ViewModels.HbciAdmin
{
    [IoCRegistration(typeof(ITanMedienViewModel), IoCInstantiationType.InstancePerDependancy)]
    public class TanMedienViewModel : DockingViewModel, ITanMedienViewModel
    {
        private string dialogMessage;
        public string DialogMessage
        {
            get => dialogMessage;
            set => Set(ref dialogMessage, value);
        }

        public DLG125 DLG125 { get; set; }
        private TanMedium selectedTanMedium;

        private List<TanMedium> listTanMedien = new List<TanMedium>();
        public List<TanMedium> ListTanMedien
        {
            get => listTanMedien;
            set => Set(ref listTanMedien, value);
        }

        /// <summary>
        /// A null value is ignored, so the previous selection stays. SelectTanMedium is called on
        /// every non-null assignment, even when the value is unchanged.
        /// </summary>
        public TanMedium SelectedTanMedium
        {
            get => selectedTanMedium;
            set
            {
                if (value != null)
                {
                    Set(ref selectedTanMedium, value);
                    DLG125.SelectTanMedium(selectedTanMedium);
                }
            }
        }

        /// <summary>
        /// A single static field shared by all instances; each TanMedienDialog call overwrites it
        /// with the newest instance.
        /// </summary>
        private static TanMedienViewModel vm;

        /// <summary>
        /// If DLG119 returns no DLG125, the instance is closed, which skips BEENDEN since there is
        /// nothing to end, and null is returned.
        /// </summary>
        public static TanMedienViewModel TanMedienDialog(DLG119 dlg119)
        {
            string dialog = "TAN Medien";
            vm = new TanMedienViewModel(dialog);
            vm.DLG125 = dlg119.TanMedien();

            if (vm.DLG125 == null)
            {
                vm.Close();
                return null;
            }
            // The handler is attached before the dialog opens so that fetch results reach this
            // instance.
            vm.DLG125.TanMedienBestandAbgeholt += vm.DLG125_TanMedienBestandAbgeholt;
            
            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);
            return vm;
        }

        public TanMedienViewModel(string displayName) : base(Guid.NewGuid(), displayName, Dock.Client, Orientation.Horizontal)
        {
        }

        /// <summary>
        /// Calls the factory delegate once and subscribes at once; the delegate must not return
        /// null, because the subscription would then fail.
        /// </summary>
        public TanMedienViewModel(Func<DLG125> tanmedien) : base(Guid.NewGuid(), "", Dock.Client, Orientation.Horizontal)
        {
            DLG125 = tanmedien();
            DLG125.TanMedienBestandAbgeholt += DLG125_TanMedienBestandAbgeholt;
        }

        /// <summary>
        /// Replaces the whole list. If it comes back empty, the old selection is kept, because
        /// nothing is assigned.
        /// </summary>
        private void DLG125_TanMedienBestandAbgeholt(object sender, EventArgs e)
        {
            ListTanMedien = DLG125.TanMedienList();
            if (ListTanMedien.Count > 0)
            {
                SelectedTanMedium = ListTanMedien[0];
            }
        }

        /// <summary>
        /// BEENDEN is called before the base close whenever a DLG125 exists.
        /// </summary>
        public override void Close()
        {
            if (DLG125 != null)
            {
                DLG125.BEENDEN();
            }
            base.Close();
        }

        /// <summary>
        /// Each getter reads DLG125 when the command is requested, so DLG125 must already be set by
        /// then.
        /// </summary>
        public ICommand BestandAbholenCommand => new DelegateCommand(DLG125.BestandAbholen, () => DLG125.DLG_125_PUSHBUTTON_HOLEN.Enabled);
        public ICommand DeaktivierenCommand => new DelegateCommand(DLG125.Deaktivieren, () => DLG125.DLG_125_PUSHBUTTON_LOE.Enabled);
        public ICommand UmmeldenCommand => new DelegateCommand(DLG125.Ummelden, () => DLG125.DLG_125_PUSHBUTTON_UMMELDEN.Enabled);
        public ICommand SynchronisierenCommand => new DelegateCommand(DLG125.Synchronisieren, () => DLG125.DLG_125_PUSHBUTTON_SYN.Enabled);
        public ICommand BezeichnungAendernCommand => new DelegateCommand(DLG125.BezeichnungAendern, () => DLG125.DLG_125_PUSHBUTTON_MTA.Enabled);
        public ICommand BeendenCommand => new DelegateCommand(Close, () => true);
    }
}
