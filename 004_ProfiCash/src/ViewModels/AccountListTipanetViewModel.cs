/*
 * Shows and drives backend dialog 169, which edits an address in four text fields. The static
 * factory builds and initializes the view model. Speichern copies a TipanetAdresse into the fields
 * and presses the backend's button 1. Lesen copies the fields back into the address and ends the
 * dialog through button 2. Both paths reach the backend through CallBackend with the DLG number
 * and finish by calling Close.
 */
using DatabaseNative;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(AccountListTipanetViewModel), IoCInstantiationType.Instance)]
    public class AccountListTipanetViewModel : BackendViewModel, IAccountListTipanetViewModel
    {
        private const int DLG = 169;

        /// <summary>
        /// Returns null when construction or InitFromModel throws DlgCreateException; any other
        /// exception reaches the caller.
        /// </summary>
        public static AccountListTipanetViewModel AccountListTipanetViewModelDialog(string data)
        {
            try
            {
                var t = "TIPANET Adresse";
                var viewModel = new AccountListTipanetViewModel(t);
                viewModel.InitFromModel(data);
                return viewModel;
            }
            catch (DlgCreateException) { }

            return null;
        }

        public StringMember DLG_169_TEXT_47 { get; } = new StringMember() { Id = 4 };
        public StringMember DLG_169_EDIT_ADR1 { get; } = new StringMember() { Id = 5 };
        public StringMember DLG_169_EDIT_ADR2 { get; } = new StringMember() { Id = 6 };
        public StringMember DLG_169_TEXT_49 { get; } = new StringMember() { Id = 7 };
        public StringMember DLG_169_EDIT_ADR3 { get; } = new StringMember() { Id = 8 };
        public StringMember DLG_169_TEXT_50 { get; } = new StringMember() { Id = 9 };
        public StringMember DLG_169_EDIT_ADR4 { get; } = new StringMember() { Id = 10 };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2, Default = Captions.Quit };
        public CaptionMember DLG_OK { get; } = new CaptionMember() { Id = 1, Default = Captions.OK };

        public AccountListTipanetViewModel(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// Runs the base initialization before the backend call and forwards t to CallBackend; the
        /// callback itself does nothing.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();

            CallBackend(DLG, (db, win) =>
            {
            }, t);
        }

        /// <summary>
        /// Copies the four edit fields into the given address, then resets Changed, because each
        /// property setter has just set it to true. Afterwards the dialog is ended via DoBeenden.
        /// </summary>
        public void Lesen(TipanetAdresse tipanetAdresse)
        {
            tipanetAdresse.Name = DLG_169_EDIT_ADR1.Value;
            tipanetAdresse.Zusatz = DLG_169_EDIT_ADR2.Value;
            tipanetAdresse.Strasse = DLG_169_EDIT_ADR3.Value;
            tipanetAdresse.Ort = DLG_169_EDIT_ADR4.Value;
            tipanetAdresse.Changed = false;
            DoBeenden();
        }

        /// <summary>
        /// Null address parts become empty strings before they reach the fields. Returns true only
        /// when the backend answered button 1 with 2; any other answer has already ended the dialog
        /// via DoBeenden.
        /// </summary>
        public bool Speichern(TipanetAdresse tipanetAdresse)
        {
            DLG_169_EDIT_ADR1.Value = tipanetAdresse.Name ?? string.Empty;
            DLG_169_EDIT_ADR2.Value = tipanetAdresse.Zusatz ?? string.Empty;
            DLG_169_EDIT_ADR3.Value = tipanetAdresse.Strasse ?? string.Empty;
            DLG_169_EDIT_ADR4.Value = tipanetAdresse.Ort ?? string.Empty;
            int ret = DoSpeichern();

            return ret == 2;
        }

        /// <summary>
        /// Presses button 1, the same number as DLG_OK's Id, inside the backend callback; ret stays
        /// 0 if the callback never runs. A result of 2 just closes, while any other result first
        /// presses button 2 through DoBeenden.
        /// </summary>
        private int DoSpeichern()
        {
            var ret = 0;
            CallBackend(DLG, (db, win) =>
            {
                ret = db.dlg_button(win, 1);
            });
            if (ret == 2)
            {
                Close();
            } else
            {
                DoBeenden();
            }
            return ret;
        }

        private void DoBeenden()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 2);
            });
            Close();
        }

        /// <summary>
        /// Every setter sets Changed to true after Set, so Changed stays true until it is cleared,
        /// as Lesen does.
        /// </summary>
        public class TipanetAdresse : PropertyChangedBase
        {
            public bool Changed;

            private string name;
            public string Name { get { return name; } set { Set(ref name, value); Changed = true; } }

            private string zusatz;
            public string Zusatz { get { return zusatz; } set { Set(ref zusatz, value); Changed = true; } }

            private string strasse;
            public string Strasse { get { return strasse; } set { Set(ref strasse, value); Changed = true; } }

            private string ort;
            public string Ort { get { return ort; } set { Set(ref ort, value); Changed = true; } }
        }
    }
}
