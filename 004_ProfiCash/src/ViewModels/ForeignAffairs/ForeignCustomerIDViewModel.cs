/*
 * Drives backend dialog 213, used to change a foreign customer ID. ShowCustomerIDDialog builds a
 * fresh instance, initialises it with the caller's data and then hands it to the navigation
 * service as a dialog. InitFromModel passes that data to the backend call and picks the old and
 * new label texts from the current user's settings. The save and quit commands press backend
 * buttons 1 and 2 of the same dialog. They close the view only when the backend returns a matching
 * result: 1 for save, and anything nonzero for quit.
 */
using System;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.ForeignAffairs;
using ProfiCash.Interfaces.ViewModels.Base;
using System.Windows.Input;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    /// <summary>
    /// View model for the foreign customerID dialog.
    /// </summary>
    [IoCRegistration(typeof(IForeignCustomerIDViewModel), IoCInstantiationType.Singleton)]
    public class ForeignCustomerIDViewModel : BackendViewModel, IForeignCustomerIDViewModel
    {
        /// <summary>
        /// Ids 2 and 1 are the same button numbers that DoBeenden and DoSpeichern press through
        /// dlg_button.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        public CaptionMember DLG_OK { get; } = new CaptionMember { Id = 1, Default = Captions.OK };

        /// <summary>
        /// Each Id binds the member to the backend dialog control with that number, giving a text
        /// and an edit field for each of ID, BLZ and KTO, in ALT and NEU form.
        /// </summary>
        public StringMember DLG_213_TEXT_9 { get; } = new StringMember { Id = 4 };
        public StringMember DLG_213_EDIT_ID_ALT { get; } = new StringMember { Id = 5 };
        public StringMember DLG_213_TEXT_10 { get; } = new StringMember { Id = 6 };
        public StringMember DLG_213_EDIT_BLZ_ALT { get; } = new StringMember { Id = 7 };
        public StringMember DLG_213_TEXT_11 { get; } = new StringMember { Id = 8 };
        public StringMember DLG_213_EDIT_KTO_ALT { get; } = new StringMember { Id = 9 };
        public StringMember DLG_213_TEXT_12 { get; } = new StringMember { Id = 11 };
        public StringMember DLG_213_EDIT_ID_NEU { get; } = new StringMember { Id = 12 };
        public StringMember DLG_213_TEXT_13 { get; } = new StringMember { Id = 13 };
        public StringMember DLG_213_EDIT_BLZ_NEU { get; } = new StringMember { Id = 14 };
        public StringMember DLG_213_TEXT_14 { get; } = new StringMember { Id = 15 };
        public StringMember DLG_213_EDIT_KTO_NEU { get; } = new StringMember { Id = 16 };
        public StringMember DLG_213_TEXT_MELD { get; } = new StringMember { Id = 17 };

        // ID of the dialog definition in the database
        private const int DLG = 213;

        /// <summary>
        /// Both commands are created on first access by the getters below, so each view model keeps
        /// one command instance per button.
        /// </summary>
        private ICommand speichernCommand;
        private ICommand beendenCommand;

        /// <summary>
        /// Starts as the customer-ID caption. InitFromModel swaps it for the name caption when the
        /// foreign customer ID setting is off, and Set raises the change notification so a bound
        /// view updates.
        /// </summary>
        private string label_Id_Alt = Captions.CustID_alt;
        public string Label_Id_Alt
        {
            get { return label_Id_Alt; }
            set { Set(ref label_Id_Alt, value); }
        }

        private string label_Id_Neu = Captions.CustID_neu;
        public string Label_Id_Neu
        {
            get { return label_Id_Neu; }
            set { Set(ref label_Id_Neu, value); }
        }

        /// <summary>
        /// displayName goes straight to the base class; ShowCustomerIDDialog passes the dialog
        /// title here.
        /// </summary>
        public ForeignCustomerIDViewModel(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// Show customer id dialog and initialize its content.
        /// </summary>
        /// <param name="data"> additinoal dialog data. For example a specific iban.</param>
        public static void ShowCustomerIDDialog(string data)
        {
            
            // A DlgCreateException from creating, initialising or showing the dialog ends the call
            // without a dialog. Any other exception reaches the caller.
            try
            {
                string title = Captions.ForeignPayer_CustID_Title;
                var viewModel = new ForeignCustomerIDViewModel(title);
                // Initialising before ShowDialog means the labels are already chosen when the view
                // first binds to them.
                viewModel.InitFromModel(data);
                var dialogService = IoC.Get<INavigationService>();
                dialogService.ShowDialog(title, viewModel);
            }
            catch (DlgCreateException)
            {
                // Nothing to do. Already handled.
            }
        }

        public override void InitFromModel(string t = "")
        {
            // The base receives an empty string, and the caller's data goes only to CallBackend.
            // Its delegate is empty, so this step only hands t to the backend together with dialog
            // number 213.
            base.InitFromModel("");
            CallBackend(DLG, delegate (DatabaseNative.CDatabaseNative db, nint win)
            {
                // nothing to do
            }, t);

            // For the dialog in question:
            // If foreign customer id is enabled switch the text the other way round.
            // If disabled we have the alias and name available(translated to Id and BLZ+Konto).
            var settingsService = IoC.Get<ISettingsService>();
            // Read on every initialisation, so a changed setting takes effect the next time the
            // dialog opens.
            ISettings settings = settingsService.GetSettingsCurrentUser();
            var isForeignIdEnabled = settings.IsForeignCustomerIdEnabled();

            if (!isForeignIdEnabled)
            {
                Label_Id_Neu = Captions.CustName_neu;
                Label_Id_Alt = Captions.CustName_alt;
            }
        }

        private void DoNameToAlias()
        {
            CallBackend(DLG, delegate (DatabaseNative.CDatabaseNative db, nint win)
            {
                db.dlg_button(win, 7);
            });
        }

        private void DoSpeichern()
        {
            int ret = 0;
            CallBackend(DLG, delegate (DatabaseNative.CDatabaseNative db, nint win)
            {
                // The delegate captures ret, which stays 0 unless the delegate runs and button 1
                // returns 1. Only a result of 1 closes the view; for example, a return of 2 leaves
                // the dialog open.
                ret = db.dlg_button(win, 1);
            });
            if (ret == 1)
            {
                Close();
            }
        }

        private void DoBeenden()
        {
            CallBackend(DLG, delegate (DatabaseNative.CDatabaseNative db, nint win)
            {
                // Unlike save, any nonzero result from button 2 closes the view, and Close is
                // called from inside the delegate.
                if (db.dlg_button(win, 2) != 0)
                {
                    Close();
                }
            });
        }

        public ICommand SpeichernCommand
        {
            get 
            {
                // Built once and reused. The can-execute predicate always returns true, so this
                // command never disables its button.
                return speichernCommand ??
                    (speichernCommand = new DelegateCommand(() => DoSpeichern(), () => true));
            }
        }

        public ICommand BeendenCommand
        {
            get 
            {
                return beendenCommand ??
                    (beendenCommand = new DelegateCommand(() => DoBeenden(), () => true));
            }
        }
    }
}
