/*
 * Mirrors backend dialog 207 for mandate data and copies it to or from CompanyManagementViewModel.
 * The data are the mandate reference, creditor ID, REFERENZ_VAR and two options. DatenUebertragen
 * opens the dialog through InitFromModel. In SPEICHERN mode it writes the company values in,
 * presses OK and stores the result in DLG_207_SAVE_RC; in any other mode it reads the values out
 * and presses Cancel. Close follows in both cases.
 */
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.CompanyManagement.Dialoge
{
    //	Mandatsdaten
    public class Dlg207_MandatsdatenViewModel : BackendViewModel
    {
        private const int DIALOG_NUMBER = 207;

        public StringMember DLG_207_TEXT_MANDAT { get; } = new StringMember() { Id = 3 };                             //  Anzeige Mandatsreferenz:
        public StringMember DLG_207_EDIT_REFERENZ { get; } = new StringMember() { Id = 4 };                           //  Edit Mandatsreferenz
        public StringMember DLG_207_TEXT_32 { get; } = new StringMember() { Id = 5 };                                 //  Anzeige Gläubiger-ID:
        public StringMember DLG_207_EDIT_REFERENZ_FEST { get; } = new StringMember() { Id = 6 };                      //  Edit Gläubiger-ID
        public StringMember DLG_207_TEXT_33 { get; } = new StringMember() { Id = 7 };
        public StringMember DLG_207_EDIT_REFERENZ_VAR { get; } = new StringMember() { Id = 8 };
        public CheckbuttonMember DLG_207_CHECKBOX_NULL { get; } = new CheckbuttonMember() { Id = 9 };                 //  Null-Beträge ignorieren
        public CheckbuttonMember DLG_207_CHECKBOX_MAN_ERF { get; } = new CheckbuttonMember() { Id = 10 };             //  Mandatsdaten immer erfragen
        /// <summary>
        /// The group caption and the TEXT members are not copied in either direction.
        /// </summary>
        public CaptionMember DLG_207_GROUPBOX_40 { get; } = new CaptionMember() { Id = 11, Default = "" };

        /// <summary>
        /// Parameterless; the company view model is passed to each transfer method instead.
        /// </summary>
        public Dlg207_MandatsdatenViewModel() : base("DLG207") { }

        public override void InitFromModel(string data = "")
        {
            // The base gets its default argument, and data is used only when creating the backend
            // dialog.
            base.InitFromModel();
            CreateDialog(data);
        }

        private void CreateDialog(string data)
        {
            // Empty callback: the effect is CallBackend's own handling of dialog 207 with data.
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
            }, data);
        }

        public void CancelDialog()
        {
            // The Cancel return code is discarded.
            PressBackendButton((int)BackendButtons.BUTTON_CANCEL);
        }

        private int SaveDialog()
        {
            var rc = PressBackendButton((int)BackendButtons.BUTTON_OK);
            return rc;
        }

        private void UebertrageDatenAusBackend(CompanyManagementViewModel companyManagementViewModel)
        {
            // Copies the three edit values and two checkboxes; DatenUebertragen runs this before
            // Cancel, while the dialog is still open.
            companyManagementViewModel.DLG_207_EDIT_REFERENZ = DLG_207_EDIT_REFERENZ.Value;
            companyManagementViewModel.DLG_207_EDIT_REFERENZ_FEST = DLG_207_EDIT_REFERENZ_FEST.Value;
            companyManagementViewModel.DLG_207_EDIT_REFERENZ_VAR = DLG_207_EDIT_REFERENZ_VAR.Value;
            companyManagementViewModel.DLG_207_CHECKBOX_NULL = DLG_207_CHECKBOX_NULL.Checked;
            companyManagementViewModel.DLG_207_CHECKBOX_MAN_ERF = DLG_207_CHECKBOX_MAN_ERF.Checked;
        }

        private void UebertrageDatenZumBackend(CompanyManagementViewModel companyManagementViewModel)
        {
            // Sets all five members before SaveDialog, so the OK press saves them together.
            DLG_207_EDIT_REFERENZ.Value = companyManagementViewModel.DLG_207_EDIT_REFERENZ;
            DLG_207_EDIT_REFERENZ_FEST.Value = companyManagementViewModel.DLG_207_EDIT_REFERENZ_FEST;
            DLG_207_EDIT_REFERENZ_VAR.Value = companyManagementViewModel.DLG_207_EDIT_REFERENZ_VAR;
            DLG_207_CHECKBOX_NULL.Checked = companyManagementViewModel.DLG_207_CHECKBOX_NULL;
            DLG_207_CHECKBOX_MAN_ERF.Checked = companyManagementViewModel.DLG_207_CHECKBOX_MAN_ERF;
        }

        public static void DatenUebertragen(CompanyManagementViewModel companyManagementViewModel, CompanyManagementViewModel.Modus modus, string data)
        {
            using Dlg207_MandatsdatenViewModel model = new Dlg207_MandatsdatenViewModel();
            model.InitFromModel(data);
            if (modus == CompanyManagementViewModel.Modus.SPEICHERN)
            {
                model.UebertrageDatenZumBackend(companyManagementViewModel);
                var returnValue = model.SaveDialog();
                companyManagementViewModel.DLG_207_SAVE_RC = returnValue;
            }
            else
            {
                model.UebertrageDatenAusBackend(companyManagementViewModel);
                model.CancelDialog();
            }

            model.Close();
        }

        private int PressBackendButton(int buttonId)
        {
            // Stays 0 unless the callback runs and assigns the dlg_button result.
            int rc = 0;
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                rc = db.dlg_button(win, buttonId);
            }, "");
            return rc;
        }
    }
}
