/*
 * Lets the user pick accounts from lines of tab-separated fields. UpdKontenDialog reads the lines
 * from a DLG158 list box and, after ShowDialog returns, writes the chosen lines back into that
 * list box's SelectedItems. UpdKontenDialog2 reads newline-separated lines from a string instead
 * and returns the chosen lines joined by "\n". Anlegen closes the dialog and keeps the selection,
 * while Beenden clears it first, so the caller then receives no accounts.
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
    [IoCRegistration(typeof(IUpdKontenViewModel), IoCInstantiationType.InstancePerDependancy)]
    public class UpdKontenViewModel : DockingViewModel, IUpdKontenViewModel
    {
        /// <summary>
        /// One parsed line. AllIn keeps the whole unsplit line so it can be handed back exactly as
        /// read.
        /// </summary>
        public class NewUpdKonto
        {
            public string Blz { get; set; }
            public string Kto { get; set; }
            public string WKZ { get; set; }
            public string Name { get; set; }
            public string Bezeichnung { get; set; }
            public string AllIn { get; set; }
        }

        public List<NewUpdKonto> NewUpdKontoList { get; set; }
        public List<NewUpdKonto> SelectedUpdKontoList { get; set; }

        private string dialogMessage;
        public string DialogMessage
        {
            get => dialogMessage;
            set => Set(ref dialogMessage, value);
        }

        public DLG158 DLG158 { get; set; }


        /// <summary>
        /// Each list entry is split on '\t' and needs at least five fields. The first entry whose
        /// first field is empty stops parsing with break, so later entries are dropped. Always
        /// returns 0.
        /// </summary>
        public static int UpdKontenDialog(string data)
        {
            string dialog = "UPD Konten";
            var vm = new UpdKontenViewModel(dialog);
            vm.DLG158 = new DLG158(data);
            vm.NewUpdKontoList = new List<NewUpdKonto>();
            vm.SelectedUpdKontoList = new List<NewUpdKonto>();
            foreach (var konto in vm.DLG158.DLG_158_LBOX_MULTIPLE.AsEnumerable)
            {
                var arr = konto.Split('\t');
                if (arr[0].Length < 1)
                    break;
                vm.NewUpdKontoList.Add(new NewUpdKonto() { Blz = arr[0], Kto = arr[1], WKZ = arr[2], Name = arr[3], Bezeichnung = arr[4], AllIn = konto });
            }

            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);

            // The list box selection is replaced by the AllIn text of each chosen account.
            vm.DLG158.DLG_158_LBOX_MULTIPLE.SelectedItems.Clear();
            foreach (var newkonto in vm.SelectedUpdKontoList)
            {
                vm.DLG158.DLG_158_LBOX_MULTIPLE.SelectedItems.Add(newkonto.AllIn);
            }
            return 0;
        }

        public static string UpdKontenDialog2(string data)
        {
            string dialog = "UPD Konten";
            var vm = new UpdKontenViewModel(dialog);
            vm.NewUpdKontoList = new List<NewUpdKonto>();
            vm.SelectedUpdKontoList = new List<NewUpdKonto>();
            // Lines are split on '\n', so a trailing newline leaves a final empty line that ends
            // the loop. For example, "A\tB\tC\tD\tE\n" gives two parts: one account and an empty
            // part that stops parsing.
            var konten = data.Split('\n');
            foreach (var konto in konten)
            {
                var arr = konto.Split('\t');
                if (arr[0].Length < 1)
                    break;
                vm.NewUpdKontoList.Add(new NewUpdKonto() { Blz = arr[0], Kto = arr[1], WKZ = arr[2], Name = arr[3], Bezeichnung = arr[4], AllIn = konto });
            }

            var navigationService = IoC.Get<INavigationService>();
            navigationService.ShowDialog(dialog, vm);

            // Each chosen line is followed by "\n". With one pick "L" the result is "L\n", and
            // with no picks it is "".
            string retdata = "";
            foreach (var newkonto in vm.SelectedUpdKontoList)
            {
                retdata = retdata + newkonto.AllIn + "\n";
            }
            return retdata;
        }

        public UpdKontenViewModel(string displayName) : base(Guid.NewGuid(), displayName, Dock.Client, Orientation.Horizontal)
        {
        }

        public ICommand AnlegenCommand => new DelegateCommand(anlegen, () => true);

        /// <summary>
        /// Closes and keeps SelectedUpdKontoList, so the calling factory hands the selection on.
        /// </summary>
        private void anlegen()
        {
            Close();
        }

        public ICommand BeendenCommand => new DelegateCommand(beenden, () => true);
        /// <summary>
        /// Clears the selection before closing so the factory returns nothing. The ?. skips
        /// clearing when the list was never created.
        /// </summary>
        public void beenden()
        {
            SelectedUpdKontoList?.Clear();
            Close();
        }



    }
}
