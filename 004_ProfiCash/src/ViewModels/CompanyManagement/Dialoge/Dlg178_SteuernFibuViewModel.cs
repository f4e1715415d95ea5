/*
 * Mirrors backend dialog 178 and copies its tax settings to or from CompanyManagementViewModel.
 * The settings are one checkbox, Skonto income and expense accounts, three tax rates each with an
 * input and an output tax account, and an invoice number template. DatenUebertragen creates a
 * short-lived instance and opens the backend dialog via InitFromModel. It then either writes the
 * company values into the members and presses OK, or reads the members into the company model and
 * presses Cancel, with Close following in both cases. The company view model is not kept in a
 * field but passed to each transfer method.
 */
using ProfiCash.ViewModels.Base;
using System.ComponentModel.DataAnnotations;

namespace ProfiCash.ViewModels.CompanyManagement.Dialoge
{
    //	Steuer (FIBU)
    public class Dlg178_SteuernFibuViewModel : BackendViewModel
    {
        /// <summary>
        /// Dialog number used both when creating the dialog and for every button press, so all
        /// calls reach the same backend dialog.
        /// </summary>
        private const int DIALOG_NUMBER = 178;

        public CheckbuttonMember DLG_178_CHECKBOX_2 { get; } = new CheckbuttonMember() { Id = 3 };              //  Kontenmerken in FIBU nachbuchen
        /// <summary>
        /// TEXT members are labels and are not copied; only the CHECKBOX and EDIT members take part
        /// in the transfers.
        /// </summary>
        public StringMember DLG_178_TEXT_3 { get; } = new StringMember() { Id = 4 };                              //  Anzeige Skontoertragskonto:
        public StringMember DLG_178_EDIT_SKONTOERTRAGKTO { get; } = new StringMember() { Id = 5 };               //  Edit Skontoertragskonto
        public StringMember DLG_178_TEXT_4 { get; } = new StringMember() { Id = 6 };                              //  Anzeige Skontoaufwandskonto:
        public StringMember DLG_178_EDIT_SKONTOAUFWANDKTO { get; } = new StringMember() { Id = 7 };               //  Edit Skontoaufwandskonto
        public StringMember DLG_178_TEXT_5 { get; } = new StringMember() { Id = 8 };                              //  Anzeige Steuersatz 1:
        public StringMember DLG_178_EDIT_STEUERSATZ1 { get; } = new StringMember() { Id = 9 };                    //  Edit Steuersatz 1
        public StringMember DLG_178_TEXT_6 { get; } = new StringMember() { Id = 10 };                             //  Anzeige ohne Steuer, Vorsteuer und Umsatzsteuer:
        public StringMember DLG_178_EDIT_VSTKONTO1 { get; } = new StringMember() { Id = 11 };                     //  Edit Vorsteuerkonto 1
        public StringMember DLG_178_TEXT_7 { get; } = new StringMember() { Id = 12 };                             //  Anzeige Normalsteuervorgang (Voller Steuersatz):
        public StringMember DLG_178_EDIT_USTKONTO1 { get; } = new StringMember() { Id = 13 };                    //  Edit Umsatzsteuerkonto 1
        /// <summary>
        /// Slots 2 and 3 follow slot 1's pattern of rate, input tax account and output tax account,
        /// but have no label members of their own.
        /// </summary>
        public StringMember DLG_178_EDIT_STEUERSATZ2 { get; } = new StringMember() { Id = 14 };                   //	 Edit Steuersatz 2
        public StringMember DLG_178_EDIT_VSTKONTO2 { get; } = new StringMember() { Id = 15 };                     //  Edit Vorsteuerkonto 2
        public StringMember DLG_178_EDIT_USTKONTO2 { get; } = new StringMember() { Id = 16 };                     //  Edit Umsatzsteuerkonto 2
        public StringMember DLG_178_EDIT_STEUERSATZ3 { get; } = new StringMember() { Id = 17 };                   //	 Edit Steuersatz 3
        public StringMember DLG_178_EDIT_VSTKONTO3 { get; } = new StringMember() { Id = 18 };                     //  Edit Vorsteuerkonto 3
        public StringMember DLG_178_EDIT_USTKONTO3 { get; } = new StringMember() { Id = 19 };                     //  Edit Umsatzsteuerkonto 3
        public StringMember DLG_178_TEXT_100 { get; } = new StringMember() { Id = 20 };                           //  Anzeige Vorlage Rechnungsnummer (MT940)
        public StringMember DLG_178_EDIT_RECHNUNGSNUMMER { get; } = new StringMember() { Id = 21 };               //  Edit Rechnungsnummer

        /// <summary>
        /// Parameterless; the company view model arrives only as an argument of the transfer
        /// methods.
        /// </summary>
        public Dlg178_SteuernFibuViewModel() : base("DLG178") { }

        public override void InitFromModel(string data = "")
        {
            // The base gets an empty string, and the caller's data goes only to CreateDialog.
            base.InitFromModel("");
            CreateDialog(data);
        }

        private void CreateDialog(string data)
        {
            // The empty callback leaves all work to CallBackend for dialog 178 with data; button
            // presses use the same call with an empty string.
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
            }, data);
        }

        public void CancelDialog()
        {
            // The return code of Cancel is discarded.
            PressBackendButton((int)BackendButtons.BUTTON_CANCEL);
        }

        private int SaveDialog()
        {
            // Returns the dlg_button result for OK, which DatenUebertragen stores in
            // DLG_178_SAVE_RC.
            var rc = PressBackendButton((int)BackendButtons.BUTTON_OK);
            return rc;
        }

        private void UebertrageDatenAusBackend(CompanyManagementViewModel companyManagementViewModel)
        {
            // Reading path: each member's current Checked or Value is copied to the company
            // property of the same name.
            companyManagementViewModel.DLG_178_CHECKBOX_2 = this.DLG_178_CHECKBOX_2.Checked;
            companyManagementViewModel.DLG_178_EDIT_SKONTOERTRAGKTO = this.DLG_178_EDIT_SKONTOERTRAGKTO.Value;
            companyManagementViewModel.DLG_178_EDIT_SKONTOAUFWANDKTO = this.DLG_178_EDIT_SKONTOAUFWANDKTO.Value;
            companyManagementViewModel.DLG_178_EDIT_STEUERSATZ1 = this.DLG_178_EDIT_STEUERSATZ1.Value;
            companyManagementViewModel.DLG_178_EDIT_VSTKONTO1 = this.DLG_178_EDIT_VSTKONTO1.Value;
            companyManagementViewModel.DLG_178_EDIT_USTKONTO1 = this.DLG_178_EDIT_USTKONTO1.Value;
            companyManagementViewModel.DLG_178_EDIT_STEUERSATZ2 = this.DLG_178_EDIT_STEUERSATZ2.Value;
            companyManagementViewModel.DLG_178_EDIT_VSTKONTO2 = this.DLG_178_EDIT_VSTKONTO2.Value;
            companyManagementViewModel.DLG_178_EDIT_USTKONTO2 = this.DLG_178_EDIT_USTKONTO2.Value;
            companyManagementViewModel.DLG_178_EDIT_STEUERSATZ3 = this.DLG_178_EDIT_STEUERSATZ3.Value;
            companyManagementViewModel.DLG_178_EDIT_VSTKONTO3 = this.DLG_178_EDIT_VSTKONTO3.Value;
            companyManagementViewModel.DLG_178_EDIT_USTKONTO3 = this.DLG_178_EDIT_USTKONTO3.Value;
            companyManagementViewModel.DLG_178_EDIT_RECHNUNGSNUMMER = this.DLG_178_EDIT_RECHNUNGSNUMMER.Value;
        }

        private void UebertrageDatenZumBackend(CompanyManagementViewModel companyManagementViewModel)
        {
            // Writing path: sets all thirteen transferred members before SaveDialog, so one OK
            // press saves them together.
            this.DLG_178_CHECKBOX_2.Checked = companyManagementViewModel.DLG_178_CHECKBOX_2;
            this.DLG_178_EDIT_SKONTOERTRAGKTO.Value = companyManagementViewModel.DLG_178_EDIT_SKONTOERTRAGKTO;
            this.DLG_178_EDIT_SKONTOAUFWANDKTO.Value = companyManagementViewModel.DLG_178_EDIT_SKONTOAUFWANDKTO;
            this.DLG_178_EDIT_STEUERSATZ1.Value = companyManagementViewModel.DLG_178_EDIT_STEUERSATZ1;
            this.DLG_178_EDIT_VSTKONTO1.Value = companyManagementViewModel.DLG_178_EDIT_VSTKONTO1;
            this.DLG_178_EDIT_USTKONTO1.Value = companyManagementViewModel.DLG_178_EDIT_USTKONTO1;
            this.DLG_178_EDIT_STEUERSATZ2.Value = companyManagementViewModel.DLG_178_EDIT_STEUERSATZ2;
            this.DLG_178_EDIT_VSTKONTO2.Value = companyManagementViewModel.DLG_178_EDIT_VSTKONTO2;
            this.DLG_178_EDIT_USTKONTO2.Value = companyManagementViewModel.DLG_178_EDIT_USTKONTO2;
            this.DLG_178_EDIT_STEUERSATZ3.Value = companyManagementViewModel.DLG_178_EDIT_STEUERSATZ3;
            this.DLG_178_EDIT_VSTKONTO3.Value = companyManagementViewModel.DLG_178_EDIT_VSTKONTO3;
            this.DLG_178_EDIT_USTKONTO3.Value = companyManagementViewModel.DLG_178_EDIT_USTKONTO3;
            this.DLG_178_EDIT_RECHNUNGSNUMMER.Value = companyManagementViewModel.DLG_178_EDIT_RECHNUNGSNUMMER;
        }

        /// <summary>
        /// Any modus other than SPEICHERN reads the values out. The using declaration disposes the
        /// instance when the method returns, after Close.
        /// </summary>
        public static void DatenUebertragen(CompanyManagementViewModel companyManagementViewModel, CompanyManagementViewModel.Modus modus, string data)
        {
            using Dlg178_SteuernFibuViewModel model = new Dlg178_SteuernFibuViewModel();
            model.InitFromModel(data);

            if (modus == CompanyManagementViewModel.Modus.SPEICHERN) {
                model.UebertrageDatenZumBackend(companyManagementViewModel);
                // OK follows the write, so the backend sees the values just set.
                var returnValue = model.SaveDialog();
                companyManagementViewModel.DLG_178_SAVE_RC = returnValue;
            } else {
                // Values are read while the dialog is open, and Cancel then ends it without OK.
                model.UebertrageDatenAusBackend(companyManagementViewModel);
                model.CancelDialog();
            }

            model.Close();
        }

        private int PressBackendButton(int buttonId)
        {
            // Stays 0 if the callback never runs; otherwise it holds the dlg_button result for
            // this button on dialog 178.
            int rc = 0;
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                rc = db.dlg_button(win, buttonId);
            }, "");
            return rc;
        }
    }
}
