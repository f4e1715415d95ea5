/*
 * Administers HBCI access entries by wrapping a DLG119 dialog-logic object. It exposes that
 * object's list of IDs, the parameters, BPD and UPD data of the selected ID, and commands for
 * security, PIN, TAN, alias and wizard operations. Most operations record the pending step in
 * hbciAction before calling DLG_119. When DLG_119 raises Done, DLG_119_Done switches on that field
 * to decide whether to reload the list, finish a save or reload the parameters. Saving takes two
 * passes: SaveHbciParameterSet1 snapshots the edited fields and submits them, and the Done handler
 * later calls SaveHbciParameterSet2 to compare the reloaded values with that snapshot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard;
using DelegateCommand = ProfiCash.Common.DelegateCommand;

namespace ProfiCash.ViewModels.HbciAdmin
{
    /// <summary>
    /// Registers the class with the IoC container under IHbciAdmin2ViewModel, using the PerRequest
    /// instantiation type.
    /// </summary>
    [IoCRegistration(typeof(IHbciAdmin2ViewModel), IoCInstantiationType.PerRequest)]
    public class HbciAdmin2ViewModel : DockingViewModel, IHbciAdmin2ViewModel
    {

        /// <summary>
        /// This is a plain field with no change notification. HbciNew replaces it with a fresh
        /// model for each wizard run. ViewLoaded and the Wizzard branch of DLG_119_Done read it, so
        /// it is null until HbciNew has run once.
        /// </summary>
        public HbciWizzardModel HbciWizzardModel;

        private IEnumerable<string> listHbciId;
        public IEnumerable<string> ListHbciId
        {
            get { return listHbciId; }
            set { Set(ref listHbciId, value); }
        }

        /// <summary>
        /// HbciNew at one point uses this backing field directly instead of DLG_119; both refer to
        /// the same instance.
        /// </summary>
        private DLG119 dlg_119;
        public DLG119 DLG_119
        {
            get { return dlg_119; }
            set { Set(ref dlg_119, value); }
        }

        private HbciParameter hbciParameter;
        public HbciParameter HbciParameter
        {
            get { return hbciParameter; }
            set { Set(ref hbciParameter, value); }
        }

        /// <summary>
        /// Used only by getUPD, to map an HBCI ID to its user record.
        /// </summary>
        private IHbciUserService serviceHbciUser;

        private string selectedHbciId;

        /// <summary>
        /// Holds the operation that is waiting for DLG_119 to raise Done. Exit also makes
        /// checkSelectedTab ignore tab changes.
        /// </summary>
        private HBCIACTION hbciAction;

        // ---------------------
        // The constructor
        // ---------------------
        public HbciAdmin2ViewModel(IHbciUserService serviceHbciUser, string hbciid = null) : base(Guid.NewGuid(), Captions.RibbonButton_HbciAdministrationCaption, DevExpress.Xpf.LayoutControl.Dock.Left, Orientation.Vertical)
        {
            this.serviceHbciUser = serviceHbciUser;
            // The value is set explicitly because the enum's default value (0) is Aktualisieren,
            // not None.
            hbciAction = HBCIACTION.None;
            // Starts unlocked. Opening tab 4 locks it, and leaving that tab successfully unlocks
            // it again.
            IsHbciIdChangeAllowed = true;
            // Creates the first DLG119 and selects hbciid if it is in the list, otherwise the
            // first entry; the SelectedHbciId setter then loads the parameters.
            HbciListeNeuLaden(hbciid);
            IGlobalChangeNotifyRegistry changeNotificationRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // OnClosed removes this listener with the same key arguments, so both calls must stay
            // in step.
            changeNotificationRegistry.AddListener(HandleChanges, "35000", "");
        }

        private void HandleChanges(object sender,ChangeArgs e)
        {
            // Only notifications whose property name is listed in S_NOTIFY_ALL reload the
            // parameters; all others are ignored.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                HbciParameterNeuLaden();
            }
        }

        public override void OnClosed()
        {
            IGlobalChangeNotifyRegistry changeNotificationRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            changeNotificationRegistry.RemoveListener(HandleChanges, "35000", "");
            // Setting Exit first makes checkSelectedTab return early on any tab event during
            // teardown. The Done handler has no Exit case, so a Done raised while ending the
            // dialog triggers no reload.
            hbciAction = HBCIACTION.Exit;
            DLG_119?.Beenden();
            base.OnClosed();
        }

        public override bool ConfirmClose()
        {
            // A null key-directory or DLG_119 counts as success. The submission-deadline check
            // only runs if the key-directory step succeeded, and either failure vetoes the close
            // before the base class is asked.
            bool result = SiHsdPfadDialog?.SaveOrRecoverKeyDir() ?? true;
            if (result)
            {
                result = DLG_119?.EinreichungsfristenClose() ?? true;
            }
            if (!result)
            {
                return false;
            }
            return base.ConfirmClose();
        }


        /// <summary>
        /// Each read builds a new placeholder object, so every null selection assigns fresh
        /// instances rather than a shared one.
        /// </summary>
        HbciParameter unbekannteHbciId { get { return new HbciParameter(String.Empty, 2); }}
        FileBpd unbekannteBpd { get { return new FileBpd(); }}
        FileUpd unbekannteUpd { get { return new FileUpd(); }}

        public string SelectedHbciId
        {
            get
            {
                return selectedHbciId;
            }
            set
            {
                // The reload below runs after every assignment, even when the value is unchanged,
                // because the result of Set is not checked.
                Set(ref selectedHbciId, value);
                if (selectedHbciId != null)
                {
                    HbciParameterNeuLaden();
                }
                else
                {
                    // With no selection, placeholders replace the real data and both mode flags
                    // are cleared, so neither the PIN/TAN nor the medium view applies.
                    HbciParameter = unbekannteHbciId;
                    Bpd = unbekannteBpd;
                    Upd = unbekannteUpd;
                    IsPinTan = false;
                    IsMedium = false;
                }
            }
        }

        /// <summary>
        /// Each reload subscribes this handler to the new parameter object. The first edit while
        /// save is disabled switches to edit mode; later edits do nothing because save is already
        /// enabled.
        /// </summary>
        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!hbciCanSaveCommand)
            {
                this.HbciChange(true);
            }
        }


        private void HbciListeNeuLaden(string hbciid)
        {
            // Each call ends the current DLG119 and builds, starts and wires up a new one. The
            // card-reader view model is also recreated so it is bound to the new instance.
            if(DLG_119 != null)
            {
                DLG_119.Beenden();
                DLG_119 = null;
            }
            if (DLG_119 == null)
            {
                DLG_119 = new DLG119();
                DLG_119.Start();
                DLG_119.Done += DLG_119_Done;
                KartenleserDialog = new KartenleserViewModel(DLG_119);
            }
            this.ListHbciId = DLG_119.Liste();
            // Keeps the requested ID only if the list contains it. Example: with list {"A","B"},
            // "C" or null selects "A", and an empty list selects null. This assignment runs the
            // setter, which loads or clears the parameters.
            this.SelectedHbciId = ListHbciId.Contains(hbciid) ? hbciid : ListHbciId.FirstOrDefault();
            // The tabs are enabled only when an ID with text is selected; null and "" both disable
            // them.
            if(this.SelectedHbciId == null || this.SelectedHbciId.Equals(""))
            {
                HbciTabsEnabled = false;
            }
            else
            {
                HbciTabsEnabled = true;
            }
        }


        private void HbciParameterNeuLaden()
        {
            bool result = SiHsdPfadDialog?.SaveOrRecoverKeyDir() ?? true;
            {
                // The parameters come from DLG_119 for the current selection. EditLevel is forced
                // to 2 before the change handler is attached, so that assignment does not itself
                // start edit mode.
                this.HbciParameter = DLG_119.Anzeigen(SelectedHbciId);
                this.HbciParameter.EditLevel = 2;
                this.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;

                // PIN/TAN mode is read from the radio button of the nested DLG_190, and medium
                // mode is always its exact opposite.
                IsPinTan = DLG_119.DLG_190.DLG_190_RADIOBUTTON_PIN_TAN.Checked;
                IsMedium = !IsPinTan;
                // Either value may be null; getBPD and getUPD have already shown an error in that
                // case.
                Bpd = getBPD();
                Upd = getUPD();

                // These are the same view-mode flag values that HbciChange(false) sets, so
                // reloading discards edit mode.
                hbciCanNewCommand = true;
                hbciCanChangeCommand = true;
                hbciCanDeleteCommand = true;
                hbciCanCancelCommand = false;
                hbciCanSaveCommand = false;
                canStatusprotokollCommand = true;
                ListHbciId = DLG_119.DLG_119_LISTBUTTON_HBCI_ID.AsEnumerable;
                // The card-reader view model follows each new DLG119 instance; the key-directory
                // view model is created once and reused across reloads.
                if (KartenleserDialog == null)
                {
                    KartenleserDialog = new KartenleserViewModel(DLG_119);
                }
                if(SiHsdPfadDialog == null)
                {
                    SiHsdPfadDialog = new SiHsdPfadViewModel();
                }
                // In medium mode, a chip card sets IsChip and a security file clears it. If
                // neither box is checked, IsChip keeps its previous value. PIN/TAN mode always
                // clears it.
                if (IsMedium)
                {
                    if (HbciParameter.HbciMedium.ChipkarteChecked)
                    {
                        IsChip = true;
                    }
                    else if (HbciParameter.HbciMedium.SicherheitsdateiChecked)
                    {
                        IsChip = false;
                    }
                }
                else
                {
                    IsChip = false;
                }
                // The button text is the PIN label followed by the German word for "change".
                TextPasswordChange = HbciParameter.TextPin + " ändern";
            }
        }

        public ICommand SelectedTabChangingCommand
        {
            get
            {
                // Each read returns a new command, which forwards the tab control's changing event
                // to checkSelectedTab.
                return new ProfiCash.Common.DelegateCommand<TabControlSelectionChangingEventArgs>((e) => 
                {
                    checkSelectedTab(e);
                });
            }
        }

        /// <summary>
        /// Decides whether the tab being left may be left. Tab 4 (submission deadlines) must close
        /// successfully and updates the ID lock to match. Tab 3 must save the key directory with
        /// result 0 or 1; for example, a result of 2 keeps the user on tab 3. Any other tab, or tab
        /// 3 without a key-directory dialog, may always be left.
        /// </summary>
        bool canChangeTab(int lastSeclectedTab)
        {
            bool result = true;
            if(lastSeclectedTab == 4)
            {
                if(DLG_119.EinreichungsfristenClose())
                {
                    IsHbciIdChangeAllowed = true;
                    result = true;
                }
                else
                {
                    IsHbciIdChangeAllowed = false;
                    result = false;
                }
            }
            else if (lastSeclectedTab == 3)
            {
                if (SiHsdPfadDialog != null)
                {
                    int saveResult = SiHsdPfadDialog.SaveKeyDir119(DLG_119.HsdPfadSpeichern);
                    return (saveResult == 0 || saveResult == 1);
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Entering tab 4 starts the deadline sub-dialog and locks ID switching until canChangeTab
        /// lets the user leave that tab.
        /// </summary>
        void initTab(int seclectedTab)
        {
            if (seclectedTab == 4)
            {
                EinreichungsfristenDialog = DLG_119.EinreichungsfristenStart();
                IsHbciIdChangeAllowed = false;
            }
        }

        void checkSelectedTab(TabControlSelectionChangingEventArgs e)
        {
            if(hbciAction== HBCIACTION.Exit)
            {
                return;
            }
            // The new tab is only set up after leaving the old one is allowed; otherwise the event
            // is cancelled and the selection stays put.
            if (canChangeTab(e.OldSelectedIndex))
            {
                initTab(e.NewSelectedIndex);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private bool isHbciIdChangeAllowed;
        public bool IsHbciIdChangeAllowed
        {
            get { return isHbciIdChangeAllowed; }
            set { Set(ref isHbciIdChangeAllowed, value); }
        }

        private bool isPinTan;
        public bool IsPinTan
        {
            get { return isPinTan; }
            set { Set(ref isPinTan, value); }
        }

        private bool isMedium;
        public bool IsMedium
        {
            get { return isMedium; }
            set { Set(ref isMedium, value); }
        }

        private bool isChip;
        public bool IsChip
        {
            get { return isChip; }
            set { Set(ref isChip, value); }
        }

        private string textPasswordChange;
        public string TextPasswordChange
        {
            get { return textPasswordChange; }
            set { Set(ref textPasswordChange, value); }
        }

        private bool hbciTabsEnabled;
        public bool HbciTabsEnabled
        {
            get { return hbciTabsEnabled; }
            set { Set(ref hbciTabsEnabled, value); }
        }

        public ICommand xxxCommand
        {
            get
            {
                return new DelegateCommand(() => moneyForNothing(),
                                    () => false);
            }
        }

        private void moneyForNothing()
        {
        
        }

        public ICommand PasswordChangeCommand
        {
            get
            {
                // Like the other security commands, this runs through SicherheitfunktionsCommand
                // so the key directory is saved before DLG_119 acts.
                return new DelegateCommand(() => SicherheitfunktionsCommand(PasswordChange),
                                    () => true);
            }
        }

        public ICommand TransportPINCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(TransportPIN),
                                    () => true);
            }
        }

        public ICommand ErrorCounterCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(ErrorCounter),
                                    () => true);
            }
        }

        public ICommand KeyChangeCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(KeyChange),
                                    () => true);
            }
        }

        public ICommand KeyLockCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(KeyLock),
                                    () => true);
            }
        }

        public ICommand ProfileChangeCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(ProfileChange),
                                    () => true);
            }
        }

        public ICommand ChipcardWriteCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(ChipcardWrite),
                                    () => true);
            }
        }

        public ICommand MediumNewCommand
        {
            get
            {
                return new DelegateCommand(() => SicherheitfunktionsCommand(MediumNew),
                                    () => true);
            }
        }

        /// <summary>
        /// Every chip-card operation marks itself ChipcardOperation, which DLG_119_Done ignores, so
        /// none of them reloads data afterwards. The returned true is not used by
        /// SicherheitfunktionsCommand.
        /// </summary>
        private bool PasswordChange()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.PASS_AENDERN();
            return true;
        }

        private bool TransportPIN()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.TP_PIN_AENDERN();
            return true;
        }

        private bool ErrorCounter()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.FBZ_SETZEN();
            return true;
        }

        private bool KeyChange()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.UPK_AENDERN();
            return true;
        }

        private bool KeyLock()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.UPK_SPERREN();
            return true;
        }

        private bool ProfileChange()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.PROFILWECHSEL();
            return true;
        }

        private bool ChipcardWrite()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.SK_ERSTELLEN();
            return true;
        }

        /// <summary>
        /// Calls the same DLG_119 operation as ChipcardWrite.
        /// </summary>
        private bool MediumNew()
        {
            hbciAction = HBCIACTION.ChipcardOperation;
            DLG_119.SK_ERSTELLEN();
            return true;
        }

        public ICommand PtAliasVerwaltenCommand
        {
            get
            {
                return new DelegateCommand(() => aliasVerwalten(),
                                    () => true);
            }
        }

        private void aliasVerwalten()
        {
            hbciAction = HBCIACTION.AliasVerwaltung;
            // Alias, PIN and TAN dialogs are opened through static helpers that receive the
            // current DLG_119. Their action values are ignored when Done fires.
            AliasVerwaltenViewModel.AliasAendernDialog(DLG_119);
        }

        public ICommand PtAliasLoeschenCommand
        {
            get
            {
                return new DelegateCommand(() => aliasLoeschen(),
                                    () => true);
            }
        }

        private void aliasLoeschen()
        {
            hbciAction = HBCIACTION.Aliasloeschen;
            AliasVerwaltenViewModel.AliasLoeschenDialog(DLG_119);
        }


        public ICommand PtPinAendernCommand
        {
            get
            {
                return new DelegateCommand(() => pinAendern(),
                                    () => true);
            }
        }

        /// <summary>
        /// Only reached from the Aktualisieren branch of the Done handler. The flag is cleared
        /// after the dialog so the next refresh does not force another PIN change.
        /// </summary>
        private void pinZwangsAendern()
        {
            hbciAction = HBCIACTION.PinAendern;
            PinVerwaltenViewModel.ZwangsPinAendernDialog(DLG_119.ZwangsPinAenderungParameter,DLG_119);
            DLG_119.ZwangsPinAenderung = false;
        }

        private void pinAendern()
        {
            hbciAction = HBCIACTION.PinAendern;
            PinVerwaltenViewModel.PinAendernDialog(DLG_119);
        }


        public ICommand PtPinSperrenCommand
        {
            get
            {
                return new DelegateCommand(() => pinSperren(),
                                    () => true);
            }
        }

        private void pinSperren()
        {
            hbciAction = HBCIACTION.PinSperren;
            PinVerwaltenViewModel.PinSperrenDialog(DLG_119);
        }

        public ICommand PtPinSperreAufhebenCommand
        {
            get
            {
                return new DelegateCommand(() => pinSperreAufheben(),
                                    () => true);
            }
        }

        private void pinSperreAufheben()
        {
            hbciAction = HBCIACTION.PinSperreAufheben;
            PinVerwaltenViewModel.PinSperrenAufhebenDialog(DLG_119);
        }


        /// <summary>
        /// Runs action only if the key directory saved with result 0 or 1; any other result skips
        /// it without a message. When no key-directory view model exists yet, the action runs
        /// directly.
        /// </summary>
        private void SicherheitfunktionsCommand(Func<bool> action)
        {
            if (SiHsdPfadDialog != null)
            {
                int result = SiHsdPfadDialog.SaveKeyDir119(DLG_119.HsdPfadSpeichern);
                if (result == 0 || result == 1)
                {
                    action.Invoke();
                }
            }
            else
            {
                action.Invoke();
            }
        }

        public ICommand AktualisierenCommand
        {
            get
            {
                return new DelegateCommand(() => aktualisieren(),
                                    () => true);
            }
        }

        private void aktualisieren()
        {
            // When DLG_119 reports Done, the handler either forces a PIN change or reloads the
            // parameters, and in both cases broadcasts a list change for IApplicantAccount.
            hbciAction = HBCIACTION.Aktualisieren;
            DLG_119.Aktualisieren();
        }

        public ICommand TanVerbrauchsinformationenCommand
        {
            get
            {
                return new DelegateCommand(() => tanVerbrauchsinformationen(),
                                    () => true);
            }
        }

        private void tanVerbrauchsinformationen()
        {

        }

        public ICommand TanGeneratorSynchronisierenCommand
        {
            get
            {
                return new DelegateCommand(() => tanGeneratorSynchronisieren(),
                                    () => true);
            }
        }

        private void tanGeneratorSynchronisieren()
        {
            hbciAction = HBCIACTION.TanGenerator;
            TanGeneratorViewModel.TanGeneratorSynchronisieren(DLG_119);
        }

        public ICommand TanGeneratorUmmeldenCommand
        {
            get
            {
                return new DelegateCommand(() => tanGeneratorUmmelden(),
                                    () => true);
            }
        }

        private void tanGeneratorUmmelden()
        {
            hbciAction = HBCIACTION.TanGenerator;
            TanGeneratorViewModel.TanGeneratorUmmeldenDialog(DLG_119);
        }

        public ICommand PtTanVerfarenCommand
        {
            get
            {
                return new DelegateCommand(() => tanVerfahren(),
                                    () => true);
            }
        }

        private void tanVerfahren()
        {
            hbciAction = HBCIACTION.TanVerfahren;
            TanVerfahrenViewModel.TanVerfahrenDialog(DLG_119);
        }

        public ICommand TanMedienCommand
        {
            get
            {
                return new DelegateCommand(() => tanMedien(),
                                    () => true);
            }
        }

        private void tanMedien()
        {
            hbciAction = HBCIACTION.TanMedien;
            TanMedienViewModel.TanMedienDialog(DLG_119);
        }


        private SiHsdPfadViewModel siHsdPfadDialog;
        /// <summary>
        /// Created lazily, by HbciParameterNeuLaden or HbciNew. While it is null, every
        /// key-directory check passes.
        /// </summary>
        public SiHsdPfadViewModel SiHsdPfadDialog
        {
            get { return siHsdPfadDialog; }
            set { Set(ref siHsdPfadDialog, value); }
        }

        private KartenleserViewModel kartenleserDialog;
        public KartenleserViewModel KartenleserDialog
        {
            get { return kartenleserDialog; }
            set { Set(ref kartenleserDialog, value); }
        }

        /// <summary>
        /// Assigned by initTab when tab 4 is entered.
        /// </summary>
        private EinreichungsfristenViewModel einreichungsfristenDialog;
        public EinreichungsfristenViewModel EinreichungsfristenDialog
        {
            get { return einreichungsfristenDialog; }
            set { Set(ref einreichungsfristenDialog, value); }
        }

        public ICommand StatusprotokollCommand
        {
            get
            {
                // Enabled only in view mode; HbciChange(true) clears the flag while edits are
                // pending.
                return new DelegateCommand(() => Statusprotokoll(),
                                    () => canStatusprotokollCommand);
            }
        }
        private bool canStatusprotokollCommand { get; set; }

        private void Statusprotokoll()
        {
            hbciAction = HBCIACTION.Statusprotokoll;
            DLG_119.Statusprotokoll();
        }

        public ICommand HbciNewCommand
        {
            get
            {
                // Creating a new ID also goes through the key-directory gate first.
                return new DelegateCommand(() => SicherheitfunktionsCommand(HbciNew),
                                    () => hbciCanNewCommand);
            }
        }

        public ICommand HbciDeleteCommand
        {
            get
            {
                return new DelegateCommand(() => HbciDelete(),
                                    () => hbciCanDeleteCommand);
            }
        }

        public ICommand HbciCancelCommand
        {
            get
            {
                return new DelegateCommand(() => HbciCancel(),
                                    () => hbciCanCancelCommand);
            }
        }

        public ICommand HbciSaveCommand
        {
            get
            {
                return new DelegateCommand(SaveHbciParameterSet1,
                                    () => hbciCanSaveCommand);
            }
        }

        /// <summary>
        /// These flags switch between view mode (new, change, delete and status protocol on) and
        /// edit mode (only cancel and save on). HbciChange and HbciParameterNeuLaden set them, and
        /// the command predicates read them.
        /// </summary>
        private bool hbciCanNewCommand { get; set; }

        private bool hbciCanChangeCommand { get; set; }

        private bool hbciCanDeleteCommand { get; set; }

        private bool hbciCanCancelCommand { get; set; }

        private bool hbciCanSaveCommand { get; set; }

        public bool HbciNew()
        {
            // None keeps any Done raised before the wizard outcome is known from triggering a
            // reload.
            hbciAction = HBCIACTION.None;
            // The current selection is remembered so it can be restored after a cancel.
            string hbciid = SelectedHbciId;
            SiHsdPfadDialog ??= new SiHsdPfadViewModel();
            // The result defaults to CANCEL, so a wizard closed without a choice is treated as a
            // cancel.
            HbciWizzardModel = new HbciWizzardModel()
            {
                HbciParameter = null,
                ListHbciId = ListHbciId,
                HbciWizzardReturn = HbciWizzardModel.HBCIWIZZARDRETURN.CANCEL,
                Dlg119 = DLG_119,
                SiHsdPfadViewModel = this.SiHsdPfadDialog
            };
            // Both handlers are detached while the modal wizard runs, so parameter edits and
            // DLG_119 completions made inside it neither start edit mode nor trigger reloads. Done
            // is reattached right after the dialog returns.
            this.HbciParameter.PropertyChanged -= HbciParameter_PropertyChanged;
            DLG_119.Done -= DLG_119_Done;
            MessageResult mr = ServiceContainer.GetRequiredService<IDialogService>().ShowDialog(MessageButton.OKCancel, "Neuanlage eines HBCI-Zugangs", this);
            DLG_119.Done += DLG_119_Done;
            if (mr == MessageResult.OK)
            {
                switch (HbciWizzardModel.HbciWizzardReturn)
                {
                    // A new medium finishes asynchronously; the Wizzard case of the Done handler
                    // then reloads the list with the new ID.
                    case HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM:
                        hbciAction = HBCIACTION.Wizzard;
                        dlg_119.HbciNeuEpilog(HbciWizzardModel.HbciParameter);
                        break;
                    // Imported parameters are handed to DLG_119, and the list is rebuilt at once
                    // with the imported ID selected.
                    case HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_RDHFILE:
                    case HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_CHIPCARD:
                        DLG_119.SetHbciParameter(HbciWizzardModel.HbciParameter);
                        hbciAction = HBCIACTION.HbciParameter;
                        HbciListeNeuLaden(HbciWizzardModel.HbciParameter.HbciId);
                        break;
                    case HbciWizzardModel.HBCIWIZZARDRETURN.CANCEL:
                        hbciAction = HBCIACTION.HbciParameter;
                        HbciListeNeuLaden(hbciid);
                        break;
                }
            }
            else
            {
                // If the dialog is cancelled after choosing a new medium, the pending DLG_190 is
                // ended before the list is rebuilt with the old selection.
                if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM)
                {
                    DLG_119.DLG_190.BEENDEN();
                }
                HbciListeNeuLaden(hbciid);
            }
            return true;
        }

        /// <summary>
        /// true enters edit mode, where only cancel and save are available; false returns to view
        /// mode.
        /// </summary>
        public void HbciChange(bool allowChange)
        {
            if (allowChange)
            {
                hbciCanNewCommand = false;
                hbciCanChangeCommand = false;
                hbciCanDeleteCommand = false;
                hbciCanCancelCommand = true;
                hbciCanSaveCommand = true;
                canStatusprotokollCommand = false;
            }
            else
            {
                hbciCanNewCommand = true;
                hbciCanChangeCommand = true;
                hbciCanDeleteCommand = true;
                hbciCanCancelCommand = false;
                hbciCanSaveCommand = false;
                canStatusprotokollCommand = true;
            }
        }

        public void HbciDelete()
        {
            hbciAction = HBCIACTION.HbciParameter;
            // Delete is disabled until Done arrives. The HbciParameter action then reloads the
            // list, and the now-missing ID falls back to the first entry.
            hbciCanDeleteCommand = false;
            DLG_119.LoeschenDurchfuehren(HbciParameter);
        }

        public void HbciCancel()
        {
            // Discards edits by reloading the saved parameters from DLG_119, which also restores
            // the view-mode flags.
            HbciParameterNeuLaden();
        }

        /// <summary>
        /// A snapshot of the edited values, taken by SaveHbciParameterSet1 and compared by
        /// SaveHbciParameterSet2.
        /// </summary>
        private string savePin;
        private string saveZugang;
        private bool saveSecoder;
        private bool saveQtg;
        private bool saveUpd;
        private bool saveHttpHeader;
        private bool saveZugangVerwendung;

        public void SaveHbciParameterSet1()
        {
            hbciAction = HBCIACTION.Speichern;
            // Save is disabled first. The action is set to Speichern so the Done handler knows to
            // run the second save pass.
            hbciCanSaveCommand = false;
            savePin = HbciParameter.Pin;
            saveZugang = HbciParameter.ZugangsAdresse;
            saveSecoder = HbciParameter.SecoderChecked;
            saveQtg = HbciParameter.EKAQuitiertung;
            saveUpd = HbciParameter.UpdKontenAnzeigen;
            saveHttpHeader = HbciParameter.HttpHeaderChecked;
            saveZugangVerwendung = HbciParameter.ZugangsadresseVerwendungChecked;
            DLG_119.AendernDurchfuehren(HbciParameter);
        }

        /// <summary>
        /// Runs after the Done handler has reloaded HbciParameter from DLG_119. Switching the
        /// action to HbciParameter means the Done raised by Speichern2 only reloads the list and
        /// does not repeat this pass.
        /// </summary>
        public void SaveHbciParameterSet2()
        {
            hbciAction = HBCIACTION.HbciParameter;
            if(savePin.Equals(HbciParameter.Pin)
                && saveZugang.Equals(HbciParameter.ZugangsAdresse)
                && saveSecoder == HbciParameter.SecoderChecked
                && saveQtg == HbciParameter.EKAQuitiertung
                && saveUpd == HbciParameter.UpdKontenAnzeigen
                && saveHttpHeader == HbciParameter.HttpHeaderChecked
                && saveZugangVerwendung == HbciParameter.ZugangsadresseVerwendungChecked
                )
            {
                // If every reloaded value matches the snapshot, the first save took full effect
                // and nothing more is needed.
                return;
            }
            HbciParameter.displayWarning = 2;
            // Writing the snapshot back raises PropertyChanged, which puts the view into edit mode
            // through HbciParameter_PropertyChanged. HbciChange(false) therefore has to come after
            // these assignments to return to view mode.
            this.HbciParameter.Pin = savePin;
            this.HbciParameter.ZugangsAdresse = saveZugang; 
            this.HbciParameter.SecoderChecked = saveSecoder;
            this.HbciParameter.EKAQuitiertung = saveQtg;
            this.HbciParameter.UpdKontenAnzeigen = saveUpd;
            this.HbciParameter.HttpHeaderChecked = saveHttpHeader;
            this.HbciParameter.ZugangsadresseVerwendungChecked = saveZugangVerwendung;
            HbciChange(false);
            DLG_119.Speichern2(this.hbciParameter);
        }

        /// <summary>
        /// Continues the operation recorded in hbciAction. Several branches call HbciListeNeuLaden,
        /// which replaces the very DLG119 instance that raised this event.
        /// </summary>
        private void DLG_119_Done(object sender, EventArgs e)
        {
            switch (hbciAction)
            {
                case HBCIACTION.None:
                    break;
                case HBCIACTION.HbciParameter:
                    HbciListeNeuLaden(HbciParameter.HbciId);
                    break;
                case HBCIACTION.Speichern:
                    // The list reload must come first so that SaveHbciParameterSet2 compares
                    // against freshly loaded values.
                    HbciListeNeuLaden(HbciParameter.HbciId);
                    SaveHbciParameterSet2();
                    break;
                case HBCIACTION.Statusprotokoll:
                    break;
                case HBCIACTION.Wizzard:
                    // The action is switched before reloading, so a later Done from the new
                    // instance only reloads the list.
                    hbciAction = HBCIACTION.HbciParameter;
                    HbciListeNeuLaden(HbciWizzardModel.HbciParameter.HbciId);
                    break;
                case HBCIACTION.AliasVerwaltung:
                case HBCIACTION.Aliasloeschen:
                case HBCIACTION.TanVerfahren:
                case HBCIACTION.PinAendern:
                case HBCIACTION.PinSperren:
                case HBCIACTION.PinSperreAufheben:
                case HBCIACTION.Kartenleser:
                case HBCIACTION.PfadSicherheitsdatei:
                case HBCIACTION.TanGenerator:
                case HBCIACTION.TanMedien:
                case HBCIACTION.ChipcardOperation:
                    break;
                case HBCIACTION.Aktualisieren:
                    // A required PIN change takes priority over a normal reload.
                    if (DLG_119.ZwangsPinAenderung)
                    {
                        this.pinZwangsAendern();
                    }
                    else
                    {
                        this.HbciParameterNeuLaden();
                    }
                    IGlobalChangeNotifyRegistry changeNotificationRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
                    changeNotificationRegistry.RaisePropertyChanged("list", null, "IApplicantAccount");
                    break;
            }

        }

        private IFileBpd bpd;
        public IFileBpd Bpd
        {
            get { return bpd; }
            set { Set(ref bpd, value); }
        }

        private IFileUpd upd;
        public IFileUpd Upd
        {
            get { return upd; }
            set { Set(ref upd, value); }
        }

        IFileBpd getBPD()
        {
            IFileBpdService serviceBpd = IoC.Get<IFileBpdService>();
            // The BPD is looked up by the bank code shown in DLG_119. When it is missing, an error
            // box names the bank and null is returned.
            var bpd = serviceBpd.GetBpd(DLG_119.DLG_119_TEXT_BLZ.Value);
            if (bpd == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(string.Format("Die BPD der Bank {0} kann nicht gelesen werden.", DLG_119.DLG_119_TEXT_BLZ.Value), null);
            }
            return bpd;
        }

        IFileUpd getUPD()
        {
            // The ID is taken from the list button's selected item, not from SelectedHbciId. An
            // unknown user returns null without any message.
            string hbciId = DLG_119.DLG_119_LISTBUTTON_HBCI_ID.SelectedItem;
            IHbciUser user = serviceHbciUser.GetHbciUser(hbciId);
            if(user == null)
            {
                return null;
            }
            IFileUpdService service = IoC.Get<IFileUpdService>();
            // The UPD is keyed by the user's SICHDAT value. A null result shows an error and is
            // returned as null.
            var upd  = service?.GetUpd(user.SICHDAT);
            if (upd == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError("Die UPD mit der ID " + user.SICHDAT + " kann nicht gelesen werden.", null);
            }
            return upd;
        }

        private enum HBCIACTION
        {
            /// <summary>
            /// Because this first member is explicitly 0, an uninitialized HBCIACTION means
            /// Aktualisieren, not None.
            /// </summary>
            Aktualisieren=0,
            HbciParameter,
            Statusprotokoll,
            AliasVerwaltung,
            Aliasloeschen,
            TanVerfahren,
            PinAendern,
            PinSperren,
            PinSperreAufheben,
            Kartenleser,
            PfadSicherheitsdatei,
            TanGenerator,
            TanMedien,
            Wizzard,
            None,
            Speichern,
            ChipcardOperation,
            Exit
        }
        public ICommand ViewLoadedCommand
        {
            get
            {
                return new DelegateCommand(() => ViewLoaded(),
                                    () => true);
            }
        }
        /// <summary>
        /// Opens the "HbciWizzard1a" step, passing the model built by HbciNew and this view model
        /// as the parent.
        /// </summary>
        public void ViewLoaded()
        {
            IWizardService service = ServiceContainer.GetRequiredService<IWizardService>();
            service.Navigate("HbciWizzard1a", null, HbciWizzardModel, this);
        }
    }
}
