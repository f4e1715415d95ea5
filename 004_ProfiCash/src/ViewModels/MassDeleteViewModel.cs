/*
 * Drives the mass-delete dialog, backend dialog 154, which has six tabs. Each tab index maps to an
 * argument string, and selecting a tab closes the current backend dialog and creates one for the
 * new tab. If creation fails, a fallback mode remembers the failure and the view reverts to the
 * last tab that worked. A delete runs on a worker thread, during which tab switches are only
 * stored. Afterwards the tab's bit is added to triggerDataUpdateMask, and OnClosed turns the
 * collected bits into change notifications through IGlobalChangeNotifyRegistry.
 */
using System;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using System.Threading.Tasks;
using System.Windows.Input;
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ProfiCash.Interfaces.ViewModels.IMassDeleteViewModel), IoCInstantiationType.Transient)]
    public class MassDeleteViewModel : BackendViewModel, IMassDeleteViewModel
    {
        #region ConstantsAndFields

        #region MASS_DELETE_DIALOG_IDS
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        const int DLG = 154;
        /// <summary>
        /// One bit per tab index 0 to 5, in the order of the switch in ExecuteOkCommand. The bits
        /// are combined with |=, so deletes on several tabs accumulate until the view closes.
        /// </summary>
        [Flags]
        private enum TriggerDataUpdate
        {
            None = 0,
            History = 1 << 0,
            ForeignHistory = 1 << 1,
            TransactionVolumes = 1 << 2,
            CustomerAccounts = 1 << 3,
            ApplicantAccounts = 1 << 4,
            Backups = 1 << 5
        }
        #endregion

        private int selectedTabId;
        
        /// <summary>
        /// The tab whose backend dialog was last set up through the setter; DestroyAndCreateDlg
        /// falls back to it when creation fails.
        /// </summary>
        private int lastSelectedTabId;

        /// <summary>
        /// Set when closing or creating a dialog threw DlgCreateException. While it is set, the
        /// next DestroyAndCreateDlg skips sending button 2 first.
        /// </summary>
        private bool fallBackMode;

        /// <summary>
        /// Set while a delete runs on the worker thread; tab switches are only stored meanwhile.
        /// </summary>
        private bool deleteRunning;

        /// <summary>
        /// Filled by ExecuteOkCommand and read only in OnClosed.
        /// </summary>
        private TriggerDataUpdate triggerDataUpdateMask;
        #endregion

        #region DialogCaptions

        #region MASS_DELETE_DIALOG_ACCOUNT_LIST
        /// <summary>
        /// Allows several accounts to be selected at once.
        /// </summary>
        public SListMember KontenListe { get; } = new SListMember { Id = 7, IsSingleSelection = false };
        #endregion
        #region MASS_DELETE_DIALOG_DATE_EDIT
        /// <summary>
        /// Die Einzeilige Eingabe
        /// </summary>
        public DateMember DLG_154_EDIT_DATUM { get; } = new DateMember { Id = 4 };
        #endregion
        #region MASS_DELETE_DIALOG_DELETE_BUTTON
        /// <summary>
        /// Der Button für den Löschen-Command
        /// </summary>
        public CaptionMember Loeschen { get; } = new CaptionMember { Id = 1, Default = "Löschen" };
        #endregion
        
        #region MASS_DELETE_DIALOG_DATE_BUTTON
        /// <summary>
        /// Der Button für den Datum-Command
        /// </summary>
        public CaptionMember Datum { get; } = new CaptionMember { Id = 5, Default = "Datum" };
        #endregion
        #region MASS_DELETE_DIALOG_CLOSE
        /// <summary>
        /// Der Button für den Beenden-Command
        /// </summary>
        public CaptionMember Beenden { get; } = new CaptionMember { Id = 2, Default = "Beenden" };
        #endregion
        #region MASS_DELETE_DIALOG_TEXT_1
        public StringMember DLG_154_TEXT_1 { get; } = new StringMember { Id = 8 };
        #endregion
        #region MASS_DELETE_DIALOG_TEXT_DATUM
        public StringMember DLG_154_TEXT_DATUM { get; } = new StringMember { Id = 3 };
        #endregion
        #region MASS_DELETE_DIALOG_TEXT_3
        public StringMember DLG_154_TEXT_3 { get; } = new StringMember { Id = 6 };
        #endregion

        #endregion

        #region Constructors
        public MassDeleteViewModel() : base(Captions.RibbonButton_MassDelete)
        {
        }
        #endregion
        #region CommandCallbacks

        private ICommand datumCommand;

        /// <summary>
        /// Der Command für den "Datum"-Button
        /// </summary>
        public ICommand DatumCommand
        {
            // Always executable.
            get { return this.datumCommand ?? (this.datumCommand = new DelegateCommand(this.DoDatum, () => true)); }
        }

        #region DialogSpecificCallbacks
        public int SelectedTabId
        {
            get
            {
                return this.selectedTabId;
            }

            // Every assignment, even of the current value, recreates the backend dialog unless a
            // delete is running; ExecuteOkCommand relies on that to reset the tab after a delete.
            set
            {
                // Stored before the deleteRunning check. A tab chosen during a delete is therefore
                // kept, and the reassignment at the end of ExecuteOkCommand creates the dialog for
                // that tab.
                this.Set(ref selectedTabId, value);
                if (deleteRunning)
                {
                    return;
                }
                // Values outside 0 to 5 create no dialog but are still stored and copied to
                // lastSelectedTabId.
                switch (value)
                {
                    case 0:
                        DestroyAndCreateDlg("1065");
                        break;
                    case 1:
                        DestroyAndCreateDlg("1390");
                        break;
                    case 2:
                        DestroyAndCreateDlg("1066");
                        break;
                    case 3:
                        DestroyAndCreateDlg("1067");
                        break;
                    case 4:
                        DestroyAndCreateDlg("1113");
                        break;
                    case 5:
                        DestroyAndCreateDlg("1080");
                        break;
                }

                // After a failed creation, the fallback has already set selectedTabId back to
                // lastSelectedTabId, so nothing changes here. Example: switching from 0 to 2
                // fails, the tab becomes 0 again, and lastSelectedTabId stays 0.
                if (lastSelectedTabId != selectedTabId)
                {
                    lastSelectedTabId = selectedTabId;
                }
            }
        }
        #endregion
        #endregion

        #region IViewModel implementation
        /// <summary>
        /// t is ignored, and the callback is registered before the first dialog is created.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            this.RegisterCustomCallback(CustomCallback);
            // Assigning 0 runs the setter and creates the dialog for the first tab.
            this.SelectedTabId = 0;
        }

        /// <summary>
        /// Answers every backend callback with the same string, whatever s and t are.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            string result = "0:";

            return result;
        }

        private void DestroyAndCreateDlg(string s)
        {
            int dlgIdExists = 0;
            try
            {
                if (!fallBackMode)
                {
                    // Sends button 2, the Beenden Id, to the current dialog before replacing it.
                    CallBackend(DLG, (db, win) => { db.dlg_button(win, 2); });
                }
                // dlgIdExists receives the return value only when the call completes without
                // throwing.
                dlgIdExists = CallBackend(DLG, (db, win) => {  }, s, true);
                fallBackMode = false;
            }
            catch (DlgCreateException)
            {
                // Example: switching from tab 1 to 3 throws, so fallBackMode is set and the setter
                // is run again with 1.
                if (dlgIdExists == 0)
                {
                    fallBackMode = true;
                    if (lastSelectedTabId != selectedTabId)
                    {
                        // This re-enters the setter. The inner call skips button 2 because
                        // fallBackMode is set. If that creation fails too, the tabs are already
                        // equal, so there is no further recursion.
                        this.SelectedTabId = lastSelectedTabId;
                    }
                }
            }
        }

        private void DoDatum()
        {
            // 5 is the Id of the Datum caption member.
            CallBackend(DLG, (db, win) => { db.dlg_button(win, 5); });
        }

        protected override async void ExecuteOkCommand()
        {
            // Read before the await, because the user may switch tabs while the delete runs.
            int deletedTabId = this.SelectedTabId;
            deleteRunning = true;
            int result;
            try
            {
                // Button 1 is the Loeschen Id. The call runs on a thread-pool thread while the UI
                // thread awaits it.
                result = await Task.Run(() => CallBackend(DLG, (db, win) => { db.dlg_button(win, 1); }));
            }
            finally
            {
                // Cleared even if the call throws, so later tab switches recreate the dialog
                // again.
                deleteRunning = false;
            }
            // The tab is read before the await; the bit for that tab is set even when the deletion
            // result is not checked.
            switch (deletedTabId)
            {
                case 0:
                    this.triggerDataUpdateMask |= TriggerDataUpdate.History;
                    break;
                case 1:
                    this.triggerDataUpdateMask |= TriggerDataUpdate.ForeignHistory;
                    break;
                case 2:
                    this.triggerDataUpdateMask |= TriggerDataUpdate.TransactionVolumes;
                    break;
                case 3:
                    this.triggerDataUpdateMask |= TriggerDataUpdate.CustomerAccounts;
                    break;
                case 4:
                    this.triggerDataUpdateMask |= TriggerDataUpdate.ApplicantAccounts;
                    break;
                case 5:
                    this.triggerDataUpdateMask |= TriggerDataUpdate.Backups;
                    break;
            }
            // Re-runs the setter for the current tab, which rebuilds its dialog after the delete.
            this.SelectedTabId = this.SelectedTabId;
        }

        protected override void ExecuteCancelCommand()
        {
            // Sends button 2 to the backend before closing the view.
            CallBackend(DLG, (db, win) => { db.dlg_button(win, 2); });
            this.Close();
        }

        public override void OnClosed()
        {
            base.OnClosed();
            // The registry is resolved through Caliburn.Micro's IoC container.
            IGlobalChangeNotifyRegistry globalChanges = IoC.Get<IGlobalChangeNotifyRegistry>();
            if ((this.triggerDataUpdateMask & TriggerDataUpdate.History) == TriggerDataUpdate.History)
            {
                globalChanges.RaisePropertyChanged("sdelitem", null, 21000.ToString());
            }

            if ((this.triggerDataUpdateMask & TriggerDataUpdate.ForeignHistory) == TriggerDataUpdate.ForeignHistory)
            {
                globalChanges.RaisePropertyChanged("sdelitem", null, 84000.ToString());
            }

            // If either bit is set, the three notifications are raised once, even when both bits
            // are set. ApplicantAccounts also raises a "list" notification for
            // "IApplicantAccount".
            if ((this.triggerDataUpdateMask & (TriggerDataUpdate.TransactionVolumes | TriggerDataUpdate.ApplicantAccounts)) != TriggerDataUpdate.None)
            {
                globalChanges.RaisePropertyChanged("sdelitem", null, 12000.ToString());

                globalChanges.RaisePropertyChanged("sdelitem", null, 42000.ToString());

                globalChanges.RaisePropertyChanged("sdelitem", null, 40000.ToString());

                if ((this.triggerDataUpdateMask & TriggerDataUpdate.ApplicantAccounts) == TriggerDataUpdate.ApplicantAccounts)
                {
                    globalChanges.RaisePropertyChanged("list", null, "IApplicantAccount");
                }
            }

            // Raised independently of the other checks, so several notifications can go out for
            // one close.
            if ((this.triggerDataUpdateMask & TriggerDataUpdate.CustomerAccounts) == TriggerDataUpdate.CustomerAccounts)
            {
                globalChanges.RaisePropertyChanged("sdelitem", null, 10000.ToString());
            }
        }
        #endregion
    }
}
