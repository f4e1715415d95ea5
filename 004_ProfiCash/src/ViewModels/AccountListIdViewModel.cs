/*
 * Runs a dialog that shows an account's old and new field values side by side and sends the user's
 * OK or Cancel back to backend dialog 139. ShowAccountListIdDialog builds the view model with a
 * fixed title, loads it from the passed data and only then opens it through the navigation
 * service. InitFromModel fills the members from the backend before the new identifier field is
 * filtered, so the filter always sees backend values. OK and Cancel both press a backend button
 * and close the view only when the returned value allows it.
 */
using System;
using System.Text.RegularExpressions;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IAccountListIdViewModel), IoCInstantiationType.NonShared)]
    public class AccountListIdViewModel : BackendViewModel, IAccountListIdViewModel
    {
        //DialogLib DialogNr 
        private const int DLG = 139;

        /// <summary>
        /// Builds, loads and opens the dialog in one step. A DlgCreateException is caught, so the
        /// dialog is simply not shown and nothing reaches the caller.
        /// </summary>
        public static void ShowAccountListIdDialog(string data)
        {
            try
            {

                var message = "Konto ändern";
                AccountListIdViewModel accountListIdViewModel = new AccountListIdViewModel(message);
                // Loading has to happen before ShowDialog so that the view opens with the backend
                // values already in place.
                accountListIdViewModel.InitFromModel(data);
                INavigationService navigationService = Caliburn.Micro.IoC.Get<INavigationService>();
                navigationService.ShowDialog(message, accountListIdViewModel);
            }
            catch (DlgCreateException)
            {
                //Diese Funktionalität hier ist nicht verfügbar.
            }
        }

        #region Captions

        /// <summary>
        /// Each member is bound to a dialog control through its Id; the _NEU members hold the new
        /// values and the _ALT members the old ones.
        /// </summary>
        public StringMember DLG_139_TEXT_12 { get; } = new StringMember { Id = 3 };
        public StringMember DLG_139_EDIT_ID_NEU { get; } = new StringMember { Id = 4 };
        public StringMember DLG_139_TEXT_13 { get; } = new StringMember { Id = 5 };
        public StringMember DLG_139_EDIT_BLZ_NEU { get; } = new StringMember { Id = 6 };
        public StringMember DLG_139_EDIT_KND_NEU { get; } = new StringMember { Id = 7 };
        public StringMember DLG_139_TEXT_14 { get; } = new StringMember { Id = 8 };
        public StringMember DLG_139_EDIT_KTO_NEU { get; } = new StringMember { Id = 9 };
        public StringMember DLG_139_EDIT_VTR_NEU { get; } = new StringMember { Id = 10 };
        public StringMember DLG_139_TEXT_9 { get; } = new StringMember { Id = 11 };
        public StringMember DLG_139_TEXT_10 { get; } = new StringMember { Id = 12 };
        public StringMember DLG_139_TEXT_11 { get; } = new StringMember { Id = 13 };
        public StringMember DLG_139_EDIT_ID_ALT { get; } = new StringMember { Id = 14 };
        public StringMember DLG_139_TEXT_MELD { get; } = new StringMember { Id = 17 };
        public StringMember DLG_139_EDIT_BLZ_ALT { get; } = new StringMember { Id = 18 };
        public StringMember DLG_139_EDIT_KND_ALT { get; } = new StringMember { Id = 19 };
        public StringMember DLG_139_EDIT_KTO_ALT { get; } = new StringMember { Id = 20 };
        public StringMember DLG_139_EDIT_VTR_ALT { get; } = new StringMember { Id = 21 };

        /// <summary>
        /// The Id 1 and Id 2 members are the OK and Cancel buttons, which match the button numbers
        /// that ExecuteOkCommand and ExecuteCancelCommand press.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        public CaptionMember DLG_OK { get; } = new CaptionMember { Id = 1, Default = Captions.OK };

        #endregion Captions

        public AccountListIdViewModel(string displayName) : base(displayName)
        {

        }

        /// <summary>
        /// Data is what comes back from SRZ dll
        /// </summary>
        /// <param name="t"></param>
        public override void InitFromModel(string t = "")
        {
            // The base gets an empty string, while the real data t goes to the backend call below.
            base.InitFromModel("");
            // The lambda is empty, so this call only opens dialog DLG with t as its input.
            this.CallBackend(DLG ,
                (DatabaseNative.CDatabaseNative db, IntPtr win) =>
                {
                }, t);

            this.ApplyFilterOnAccountName();
        }

        private void ApplyFilterOnAccountName()
        {
            // Removes every run of characters outside printable ASCII (space to tilde) and German
            // umlauts and ß. Example: "Konto\tA€" becomes "KontoA", because both the tab and the
            // euro sign fall outside the class.
            Regex reg = new Regex(@"[^ -~äÄöÖüÜß]*");
            
            //Applies the filter only on the "NEU" Account Name field
            this.DLG_139_EDIT_ID_NEU.Value = reg.Replace(this.DLG_139_EDIT_ID_NEU.Value, "");
        }

        protected override void ExecuteOkCommand()
        {
            //call ok on server; validate the server response; if success then close view
            int ret = 0;
            // ret keeps its initial 0 unless the lambda runs, and in that case the view stays
            // open.
            this.CallBackend(DLG,
                    (DatabaseNative.CDatabaseNative db, IntPtr win) =>
                    {
                        ret = db.dlg_button(win, 1);
                    }
                );

            // Only a backend result of exactly 2 closes the view; any other value leaves it open
            // so the user can correct input.
            if (ret == 2)
                this.Close();

        }

        protected override void ExecuteCancelCommand()
        {
            this.CallBackend(DLG,
                (DatabaseNative.CDatabaseNative db, IntPtr win) =>
                {
                    // Unlike OK, any nonzero result of button 2 closes the view.
                    if (db.dlg_button(win, 2) != 0)
                        this.Close();
                }
                );

        }
    }
}
