/*
 * View model for backend dialog 230. It shows two multi-selection lists, ERLAUBT and VERBOTEN, and
 * sends add, remove, save and quit actions to the backend as button ids. The constructor wires
 * selection handlers that keep only one list selected at a time and switch which of the two move
 * buttons is enabled. InitFromModel opens the backend dialog with the given data, and every
 * command then goes through PressBackendButton against the same dialog number. Save and quit also
 * close the view after pressing their button.
 */
using System.ComponentModel;
using DatabaseNative;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.CompanyManagement
{
    [IoCRegistration(typeof(ICompanyManagement_PurposeKeysViewModel), IoCInstantiationType.PerRequest)]
    public class CompanyManagement_PurposeKeysViewModel : BackendViewModel,
                                                          ICompanyManagement_PurposeKeysViewModel
    {
        #region Private Felder

        /// <summary>
        /// Every CallBackend here uses this number, so creating the dialog and pressing its buttons
        /// reach the same backend dialog.
        /// </summary>
        private const int DIALOG_NUMBER = 230;

        #endregion

        /// <summary>
        /// Ids 1, 5 and 6 match the button ids that the save, add and remove commands pass to
        /// PressBackendButton.
        /// </summary>
        public CaptionMember  DLG_230_PUSHBUTTON_SPEI { get; } = new CaptionMember {Id = 1, Default = ""};
        public StringMember   DLG_230_TEXT_40         { get; } = new StringMember {Id = 3};
        public SListMember    DLG_230_LBOX_ERLAUBT    { get; } = new SListMember {Id = 4, IsSingleSelection = false};
        public CaptionMember  DLG_230_PUSHBUTTON_HINZU { get; } = new CaptionMember {Id = 5, Default = ""};
        public CaptionMember  DLG_230_PUSHBUTTON_ENTFERNEN { get; } = new CaptionMember {Id = 6, Default = ""};
        public StringMember   DLG_230_TEXT_44         { get; } = new StringMember {Id = 7};
        public SListMember    DLG_230_LBOX_VERBOTEN   { get; } = new SListMember {Id = 8, IsSingleSelection = false};

        #region Konstruktoren

        public CompanyManagement_PurposeKeysViewModel() : base(Captions.FK_VerwendungsschlüsselKonfigurie)
        {
            DLG_230_LBOX_ERLAUBT.PropertyChanged  += ErlaubteListChanged;
            DLG_230_LBOX_VERBOTEN.PropertyChanged += VerbotenListChanged;
        }

        #endregion

        private void ErlaubteListChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property notifications from the list are ignored.
            if (e.PropertyName == "SelectedItems")
            {
                // A null selection compares as false here. If clearing this list from the other
                // handler raises a notification, it does not set the buttons again.
                if (DLG_230_LBOX_ERLAUBT.SelectedItems?.Count > 0)
                {
                    DLG_230_PUSHBUTTON_ENTFERNEN.Enabled = true;
                    DLG_230_PUSHBUTTON_HINZU.Enabled = false;
                    // Clearing the other list leaves only one list with a selection, which matches
                    // the single move button left enabled.
                    DLG_230_LBOX_VERBOTEN.SelectedItems = null;
                }
            }
        }
        
        /// <summary>
        /// Mirrors ErlaubteListChanged with the roles of the lists and buttons swapped.
        /// </summary>
        private void VerbotenListChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItems")
            {
                if (DLG_230_LBOX_VERBOTEN.SelectedItems?.Count > 0)
                {
                    DLG_230_PUSHBUTTON_HINZU.Enabled = true;
                    DLG_230_PUSHBUTTON_ENTFERNEN.Enabled = false;
                    DLG_230_LBOX_ERLAUBT.SelectedItems = null; 
                }
            }
        }

        #region Kommandos
        
        /// <summary>
        /// Each command is created on first access and then cached, so bindings always get the same
        /// instance.
        /// </summary>
        private System.Windows.Input.ICommand hinzufuegenCommand;
        public System.Windows.Input.ICommand HinzufuegenCommand =>
            hinzufuegenCommand ?? (hinzufuegenCommand = new DelegateCommand(() =>
            {
                PressBackendButton(5);
            }));
        
        private System.Windows.Input.ICommand entfernenCommand;
        public System.Windows.Input.ICommand EntfernenCommand =>
            entfernenCommand ?? (entfernenCommand = new DelegateCommand(() =>
            {
                PressBackendButton(6);
            }));

        private System.Windows.Input.ICommand speichernCommand;
        public System.Windows.Input.ICommand SpeichernCommand =>
            speichernCommand ?? (speichernCommand = new DelegateCommand(Speichern));

        private void Speichern()
        {
            // The button is pressed before Close, so the backend gets the save while the view is
            // still open.
            PressBackendButton(1);
            Close();
        }
        
        private System.Windows.Input.ICommand beendenCommand;
        public System.Windows.Input.ICommand BeendenCommand =>
            beendenCommand ?? (beendenCommand = new DelegateCommand(Beenden));

        private void Beenden()
        {
            PressBackendButton(2);
            Close();
        }
        #endregion

        #region Steuerung

        public override void InitFromModel(string data = "")
        {
            base.InitFromModel();
            CreateDialog(data);
        }

        private void CreateDialog(string data)
        {
            // The callback is empty, so this call only opens the dialog with the given data.
            CallBackend(DIALOG_NUMBER, (db, win) =>
                {

                }, data);
        }

        private void PressBackendButton(int buttonId)
        {
            // The callback receives the database handle and window and presses the captured button
            // id in that dialog.
            CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, buttonId); });
        }
    }
    #endregion
}
