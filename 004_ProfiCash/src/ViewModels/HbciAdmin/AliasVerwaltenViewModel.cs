/*
 * Builds and shows a dialog for managing, changing or deleting a login alias, backed by a DLG119
 * object. The three static factories differ only in the title and in which one of ShowAll,
 * ShowChange and ShowDelete they set to true. Init copies the length bounds, the current alias and
 * a save callback from DLG119, and only when AliasVerwaltenEinleiten succeeds is the dialog shown
 * through INavigationService. Otherwise the view model is closed without being shown. The change
 * command checks AliasNew against the bounds and reports problems in DialogMessage. The delete
 * command sends a fixed marker string through the same callback.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.ViewModels.Base;
using IoC = Caliburn.Micro.IoC;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;

namespace ProfiCash.ViewModels.HbciAdmin
{
    [IoCRegistration(typeof(IAliasVerwaltenViewModel))]
    public class AliasVerwaltenViewModel : DockingViewModel, IAliasVerwaltenViewModel
    {
        #region Construction

        /// <summary>
        /// "Alias Verwaltung"
        /// </summary>
        public static AliasVerwaltenViewModel AliasVerwaltenDialog(DLG119 dlg119)
        {
            // The same string is both the view model's display name and the dialog title, so the
            // two always match.
            string DISPLAYNAME = "Alias Verwaltung";
            AliasVerwaltenViewModel viewModel = new AliasVerwaltenViewModel(DISPLAYNAME);
            // Only ShowAll is true here. The other two factories each set a different single flag.
            viewModel.ShowAll = true;
            viewModel.ShowChange = false;
            viewModel.ShowDelete = false;
            // Init has to run before the dialog appears, because change and delete rely on the
            // bounds and the aliasSpeichern callback that it fills in.
            if (viewModel.Init(dlg119))
            {
                INavigationService navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(DISPLAYNAME, viewModel);
            }
            else
            {
                // On a failed Init the view model is closed without ever being shown, but it is
                // still returned to the caller.
                viewModel.Close();
            }
            return viewModel;
        }
        /// <summary>
        /// "Alias ändern"
        /// </summary>
        public static AliasVerwaltenViewModel AliasAendernDialog(DLG119 dlg119)
        {
            // Same sequence as AliasVerwaltenDialog, but only ShowChange is set.
            string DISPLAYNAME = "Alias ändern";
            AliasVerwaltenViewModel viewModel = new AliasVerwaltenViewModel(DISPLAYNAME);
            viewModel.ShowAll = false;
            viewModel.ShowChange = true;
            viewModel.ShowDelete = false;
            if (viewModel.Init(dlg119))
            {
                INavigationService navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(DISPLAYNAME, viewModel);
            }
            else
            {
                viewModel.Close();
            }
            return viewModel;
        }
        /// <summary>
        /// "Alias löschen"
        /// </summary>
        public static AliasVerwaltenViewModel AliasLoeschenDialog(DLG119 dlg119)
        {
            // Same sequence again, but only ShowDelete is set.
            string DISPLAYNAME = "Alias löschen";
            AliasVerwaltenViewModel viewModel = new AliasVerwaltenViewModel(DISPLAYNAME);
            viewModel.ShowAll = false;
            viewModel.ShowChange = false;
            viewModel.ShowDelete = true;
            if (viewModel.Init(dlg119))
            {
                INavigationService navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(DISPLAYNAME, viewModel);
            }
            else
            {
                viewModel.Close();
            }

            return viewModel;
        }

        /// <summary>
        /// Sets up only the base docking view. aliasmin, aliasmax and aliasSpeichern keep their
        /// defaults until Init fills them, so Init must come before change or delete.
        /// </summary>
        public AliasVerwaltenViewModel(string displayName) :
            base(Guid.NewGuid(), displayName, Dock.Client, Orientation.Horizontal)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="dlg119">der zugehörige Dialog</param>
        public AliasVerwaltenViewModel(DLG119 dlg119) :
            base(Guid.NewGuid(), String.Empty, Dock.Client, Orientation.Horizontal)
        {
            // Does the same setup as Init, but here the result of AliasVerwaltenEinleiten decides
            // nothing. Only the aliasmax check below can stop the dialog.
            this.dlg119 = dlg119;
            // The method group becomes a delegate bound to this DLG119 instance, so every later
            // save or delete goes to that same object.
            aliasSpeichern = dlg119.AliasVerwaltenDurchfuehren;
            dlg119.AliasVerwaltenEinleiten();
            aliasmin = dlg119.Min;
            aliasmax = dlg119.Max;
            // The current alias is taken from the value of the DLG119 user-ID text field.
            AliasOld = dlg119.DLG_119_TEXT_BENUTZER_ID.Value;
            // A null AliasNew makes change report the minimum-length message until the user enters
            // something.
            AliasNew = null;
            // When Max is 0 no alias length is allowed, so the view model clears itself and closes
            // while it is still being constructed.
            if (aliasmax == 0)
                ExecuteCancelCommand();
        }
        private bool Init(DLG119 dlg119)
        {
            this.dlg119 = dlg119;
            aliasSpeichern = dlg119.AliasVerwaltenDurchfuehren;
            if (dlg119.AliasVerwaltenEinleiten())
            {
                aliasmin = dlg119.Min;
                aliasmax = dlg119.Max;
                AliasOld = dlg119.DLG_119_TEXT_BENUTZER_ID.Value;
                AliasNew = null;
                return true;
            }
            return false;
        }
        #endregion


        /// <summary>
        /// der Neue Alias
        /// </summary>
        private string aliasNew;

        /// <summary>
        /// der Neue Alias
        /// </summary>
        public string AliasNew
        {
            get { return aliasNew; }
            set { Set(ref aliasNew, value); }
        }

        /// <summary>
        /// Der Alte Alias
        /// </summary>
        public string AliasOld { get; set; }

        /// <summary>
        /// Mindestlaenge Alias
        /// </summary>
        private int aliasmin;

        /// <summary>
        /// Maximallaenge Alias
        /// </summary>
        private int aliasmax;

        /// <summary>
        /// Ruft die passende Funktion im Dialog auf
        /// </summary>
        private Func<string, bool> aliasSpeichern;


        /// <summary>
        /// Fehlermeldung
        /// </summary>
        private string dialogMessage;

        /// <summary>
        /// Fehlermeldung
        /// </summary>
        public string DialogMessage
        {
            get { return dialogMessage; }
            set { Set(ref dialogMessage, value); }
        }

        /// <summary>
        /// der zugehörige Dialog
        /// </summary>
        private DLG119 dlg119;

        /// <summary>
        /// Benötigte Funktionen bei Alias (alle, neu, löschen)
        /// </summary>
        public bool ShowAll { get; set; }

        /// <summary>
        /// A plain flag, set only by the AliasAendernDialog factory.
        /// </summary>
        public bool ShowChange { get; set; }

        public bool ShowDelete { get; set; }

        /// <summary>
        /// Behandelt Druck auf Change-Button
        /// </summary>
        public ICommand ChangeCommand
        {
            get
            {
                // A new command is created on every read. Its can-execute is always true, so the
                // button stays enabled and change does the validation itself.
                return new DelegateCommand(
                    change,
                    () => { return true; });
            }
        }

        /// <summary>
        /// Behandelt Druck auf Delete-Button
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(
                    delete,
                    () => { return true; });
            }
        }

        /// <summary>
        /// Führt change-Eingabe durch
        /// </summary>
        private void change()
        {
            // The null test comes first, so Length is never read on null. With aliasmin 6 and
            // aliasmax 30, "abc" gets the minimum message, 31 characters get the maximum message,
            // and 10 characters clear the message and are saved.
            if (AliasNew == null || AliasNew.Length < aliasmin)
            {
                DialogMessage = string.Format("Der neue Alias(Anmeldename) muss mindestens {0} Zeichen lang sein!", aliasmin);
                return;
            }
            else if (AliasNew.Length > aliasmax)
            {
                DialogMessage = string.Format("Der neue Alias (Anmeldename) darf maximal {0} Zeichen lang sein!", aliasmax);
                return;
            }
            // Clearing the message before saving removes any earlier error text.
            DialogMessage = "";
            aliasSpeichern(AliasNew);
        }

        /// <summary>
        /// Führt delete-Eingabe durch
        /// </summary>
        private void delete()
        {
            DialogMessage = "";
            AliasNew = null;
            // Deletion skips the length checks. It goes through the same save callback and is
            // marked only by this fixed string, and AliasNew is cleared first.
            aliasSpeichern("__ALIAS_DELETE__");
        }

        /// <summary>
        /// Also called from the DLG119 constructor when aliasmax is 0. It resets the message and
        /// the input before closing.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            DialogMessage = "";
            AliasNew = null;
            Close();
        }
    }
}
