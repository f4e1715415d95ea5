/*
 * Drives the EBICS BPD administration dialog by mirroring backend dialog DLG through bound member
 * objects with numeric ids, and sends button presses, typed characters and focus changes to that
 * backend through CallBackend. InitFromModel must run first. It registers the custom callback,
 * opens the backend dialog, subscribes to member change events, copies the BPD names into
 * Originallist and sets the editing flags from that copy. Originallist and oldEbicsVersion are
 * shared state: the name handler, DoSave and DoChange read or refresh them. Saving warns before
 * the EBICS version moves to or from 3.0. Closing first settles the cutoff dialog, then asks about
 * unsaved changes, then defers to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IEbicsBpdAdministrationViewModel), IoCInstantiationType.NewInstance)]
    public class EbicsBpdAdministrationViewModel : BackendViewModel, IEbicsBpdAdministrationViewModel
    {
        /// <summary>
        /// Backend dialog number passed to every CallBackend call, so all backend requests here
        /// address the same dialog.
        /// </summary>
        private const int DLG = 224;
        private int                     selectedTabIndex           = 0;
        private bool                    isBpdChangeAllowed;
        private bool isEditingAllowed;
        private bool isDetailsEditingAllowed;
        /// <summary>
        /// EBICS version as of the last load or successful save; DoSave compares the new selection
        /// with it to detect a switch to or from 3.0.
        /// </summary>
        private string oldEbicsVersion;
        private ICommand saveBpdCommand;
        private ICommand clearBpdCommand;
        private ICommand deleteBpdCommand;
        private ICommand changeBpdCommand;
        private ICommand showSecurityMediaOverviewCommand;
        private ICommand deleteUserCommand;
        private ICommand addUserCommand;
        private ICommand changeUserSettingsCommand;
        private EinreichungsfristenViewModel einreichungsfristenDialog;
        private ICommand rowDoubleClickAddCommand;
        private ICommand rowDoubleClickDeleteCommand;
        private ICommand rowClickCommand;
        private ICommand rowClickNotAllocatedUserCommand;
        private bool isProtokollVisible;
        private IVOPHelper vopHelper;

        public bool IsBpdChangeAllowed
        {
            get => isBpdChangeAllowed;
            set => Set(ref isBpdChangeAllowed, value);
        }

        public bool IsEditingAllowed
        {
            get => isEditingAllowed;
            set => Set(ref isEditingAllowed, value);
        }

        public bool IsDetailsEditingAllowed
        {
            get => isDetailsEditingAllowed;
            set => Set(ref isDetailsEditingAllowed, value);
        }

        #region commands

        /// <summary>
        /// Each command is created on first access and cached, and its can-execute delegate always
        /// returns true, so availability is governed by the IsEditingAllowed-style flags bound in
        /// the view rather than by the commands.
        /// </summary>
        public ICommand SaveBpdCommand =>
            saveBpdCommand ?? (saveBpdCommand = new DelegateCommand(() =>
                DoSave(),
                () => true));

        public ICommand ClearBpdCommand =>
            clearBpdCommand ?? (clearBpdCommand = new DelegateCommand(DoClear, () => true));

        public ICommand DeleteBpdCommand =>
            deleteBpdCommand ?? (deleteBpdCommand = new DelegateCommand(DoDelete, () => true));

        public ICommand ChangeBpdCommand =>
            changeBpdCommand ?? (changeBpdCommand = new DelegateCommand(DoChange, () => true));

        public ICommand ShowSecurityMediaOverviewCommand =>
            showSecurityMediaOverviewCommand ?? (showSecurityMediaOverviewCommand = new DelegateCommand(DoShowSecurityMediaOverview, () => true));

        public ICommand DeleteUserCommand =>
            deleteUserCommand ?? (deleteUserCommand = new DelegateCommand(DoDeleteUser, () => true));

        public ICommand AddUserCommand =>
            addUserCommand ?? (addUserCommand = new DelegateCommand(DoAddUser, () => true));

        public ICommand ChangeUserSettingsCommand =>
            changeUserSettingsCommand ?? (changeUserSettingsCommand = new DelegateCommand(DoUserSettingsChange, () => true));

        public EinreichungsfristenViewModel EinreichungsfristenDialog
        {
            get => einreichungsfristenDialog;
            set => Set(ref einreichungsfristenDialog, value);
        }


        /// <summary>
        /// The grid row event arguments are ignored; a double-click on a row behaves exactly like
        /// the matching add or delete button.
        /// </summary>
        public ICommand RowDoubleClickAddCommand
        {
            get
            {
                return rowDoubleClickAddCommand ??
                       (rowDoubleClickAddCommand = new DelegateCommand<RowDoubleClickEventArgs>(RowDoubleClickAdd));
            }
        }

        public ICommand RowDoubleClickDeleteCommand
        {
            get
            {
                return rowDoubleClickDeleteCommand ??
                       (rowDoubleClickDeleteCommand = new DelegateCommand<RowDoubleClickEventArgs>(RowDoubleClickDelete));
            }
        }

        public ICommand RowClickCommand
        {
            get
            {
                return rowClickCommand ?? (rowClickCommand = new DelegateCommand(RowClick));
            }
        }

        public ICommand RowClickNotAllocatedUserCommand
        {
            get
            {
                return rowClickNotAllocatedUserCommand ?? (rowClickNotAllocatedUserCommand = new DelegateCommand(RowClickNotAllocatedUser));
            }
        }

        public ICommand SelectedTabChildChangedCommand
        {
            // A new command instance is returned on every read; any change of the tab child
            // re-evaluates the selected tab through checkSelectedTab.
            get { return new DelegateCommand<ValueChangedEventArgs<System.Windows.FrameworkElement>>((e) => checkSelectedTab()); }
        }


        public ICommand FocusEventCustomerIdCommand
        {
            // The focus commands forward the dependency property's new value, cast to bool,
            // together with the backend id of the edited field, so the backend sees focus gain and
            // loss for customer id, host name, bank code and URL.
            get { return new DelegateCommand<DependencyPropertyChangedEventArgs>((e) => OnFocusEvent((bool)e.NewValue, (int)DLG_224_DatabaseNativeValue.DLG_224_EDIT_KND_ID)); }
        }

        public ICommand FocusEventHostnameCommand
        {
            get { return new DelegateCommand<DependencyPropertyChangedEventArgs>((e) => OnFocusEvent((bool)e.NewValue, (int)DLG_224_DatabaseNativeValue.DLG_224_EDIT_HOSTNAME_EBICS)); }
        }

        public ICommand FocusEventBLZCommand
        {
            get { return new DelegateCommand<DependencyPropertyChangedEventArgs>((e) => OnFocusEvent((bool)e.NewValue, (int)DLG_224_DatabaseNativeValue.DLG_224_EDIT_BLZ)); }
        }

        public ICommand FocusEventURLCommand
        {
            get { return new DelegateCommand<DependencyPropertyChangedEventArgs>((e) => OnFocusEvent((bool)e.NewValue, (int)DLG_224_DatabaseNativeValue.DLG_224_EDIT_URL)); }
        }

        /// <summary>
        /// Opening the cutoff tab is a press of the cutoff button in the backend; the resulting
        /// dialog comes back through the open_dlg_245 custom command.
        /// </summary>
        public void EinreichungsfristenStart()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, DLG_224_PUSHBUTTON_CUTOFF.Id);
            }, "");
        }

        /// <summary>
        /// Returns true when no cutoff dialog exists; otherwise the dialog decides whether it may
        /// be left, and a false result keeps the user on that tab or blocks closing.
        /// </summary>
        public bool EinreichungsfristenClose()
        {
           return EinreichungsfristenDialog?.EinreichungsfristenBeenden() ?? true;
        }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { Set(ref selectedTabIndex, value); }
        }

        public bool IsProtokollVisible
        {
            get => isProtokollVisible;
            set
            {
                if (!Equals(isProtokollVisible, value))
                {
                    isProtokollVisible = value;
                    RaisePropertyChanged(() => IsProtokollVisible);
                }

            }
        }

        /// <summary>
        /// On entering the cutoff tab, BPD changes are disabled and the backend cutoff dialog is
        /// started. On leaving it, BPD changes are re-enabled only if the cutoff dialog agrees to
        /// end; if it refuses, the tab index is set back so the user cannot leave with it still
        /// open.
        /// </summary>
        private void checkSelectedTab()
        {
            if (SelectedTabIndex == (int)EbicsBpdAdministrationTabs.EinreichungsfristAnpassen)
            {
                IsBpdChangeAllowed = false;
                EinreichungsfristenStart();
            }
            else
            {
                if (EinreichungsfristenClose())
                {
                    IsBpdChangeAllowed = true;
                }
                else
                {
                    SelectedTabIndex = (int)EbicsBpdAdministrationTabs.EinreichungsfristAnpassen;
                }
            }
        }



        #endregion commands

        public string HeaderIcon { get; private set; }
        /// <summary>
        /// Snapshot of the BPD names as loaded or last saved; it tells existing names apart from
        /// names typed into the editable list.
        /// </summary>
        private List<string> Originallist = new List<string>();

        #region bindings

        #region IDbMapper implementation

        /// <summary>
        /// Each member's Id addresses the matching control of backend dialog DLG, and button
        /// presses pass either that Id or the matching DLG_224_DatabaseNativeValue to dlg_button;
        /// changing an Id breaks that link.
        /// </summary>
        public CaptionMember DLG_224_PUSHBUTTON_SPEI { get; } = new CaptionMember { Id = 1, Default = string.Empty };

        public CaptionMember DLG_224_TEXT_1 { get; } = new CaptionMember { Id = 3, Default = Captions.EbicsBpdManagement_BPD_SHORT_DESC };

        public EditSListMember DLG_224_LISTEDIT_BPD_NAME { get; } = new EditSListMember { Id = 4 };

        public CaptionMember DLG_224_PUSHBUTTON_BPD_AENDERN { get; } = new CaptionMember { Id = 5, Default = string.Empty };

        public CaptionMember DLG_224_GROUPBOX_19 { get; } = new CaptionMember { Id = 6, Default = string.Empty };

        public CaptionMember DLG_224_TEXT_8 { get; } = new CaptionMember { Id = 7, Default = Captions.EbicsBpdManagement_CUSTUMER_ID };

        /// <summary>
        /// Limits customer id input to 8 characters; host name and bank code use the same limit.
        /// </summary>
        [MaxLength(8, 0)]
        public StringMember DLG_224_EDIT_KND_ID { get; } = new StringMember { Id = 8 };

        public CaptionMember DLG_224_TEXT_40 { get; } = new CaptionMember { Id = 9, Default = Captions.EbicsBpdManagement_BLZ };

        [MaxLength(8, 0)]
        public StringMember DLG_224_EDIT_BLZ { get; } = new StringMember { Id = 10 };

        public StringMember DLG_224_TEXT_FOLDER { get; } = new StringMember { Id = 42 };

        public CaptionMember DLG_224_PUSHBUTTON_CUTOFF { get; } = new CaptionMember { Id = 11, Default = string.Empty };

        public StringMember DLG_224_TEXT_38 { get; } = new StringMember { Id = 12 };

        public StringMember DLG_224_EDIT_BPZ { get; } = new StringMember { Id = 13 };

        public CaptionMember DLG_224_TEXT_49 { get; } = new CaptionMember { Id = 14, Default = Captions.EbicsBpdManagement_EBICS_HOSTNAME};

        [MaxLength(8, 0)]
        public StringMember DLG_224_EDIT_HOSTNAME_EBICS { get; } = new StringMember { Id = 15 };

        public CaptionMember DLG_224_TEXT_46 { get; } = new CaptionMember { Id = 16, Default = Captions.EbicsBpdManagement_EBICS_ADDRESS };

        public StringMember DLG_224_EDIT_URL { get; } = new StringMember { Id = 17 };

        public CaptionMember DLG_224_TEXT_51 { get; } = new CaptionMember { Id = 18, Default = Captions.EbicsBpdManagement_EBICS_VERSION };

        public CheckbuttonMember DLG_224_CHECKBOX_OHNE_VEU { get; } = new CheckbuttonMember { Id = 19 };

        public CheckbuttonMember DLG_224_CHECKBOX_PROTOKOLL_PTK { get; } =
            new CheckbuttonMember { Id = 41 };

        public SListMember DLG_224_LISTBUTTON_EBICSVERSION { get; } = new SListMember { Id = 20 };

        public CaptionMember DLG_224_PUSHBUTTON_BPD_LOESCHEN { get; } = new CaptionMember { Id = 21, Default = string.Empty };

        public CaptionMember DLG_224_PUSHBUTTON_BPD_CLR { get; } = new CaptionMember { Id = 22, Default = string.Empty };

        public CaptionMember DLG_224_GROUPBOX_31 { get; } = new CaptionMember { Id = 23, Default = string.Empty };

        public StringMember DLG_224_TEXT_37 { get; } = new StringMember { Id = 24 };

        public StringMember DLG_224_TEXT_20 { get; } = new StringMember { Id = 25 };

        /// <summary>
        /// Both user lists allow multiple selection; RowClick and RowClickNotAllocatedUser forward
        /// a click to the backend only when something is selected.
        /// </summary>
        public SListTableMember DLG_224_LBOX_ZUGEL_ANWENDER { get; } = new SListTableMember { Id = 26, MultiSelect = true, Headings = Captions.DLG_224_LBOX_ZUGEL_ANWENDER_Headings };

        public StringMember DLG_224_TEXT_21 { get; } = new StringMember { Id = 27 };

        public SListTableMember DLG_224_LBOX_NICHT_ZUGEL_ANWENDER { get; } = new SListTableMember { Id = 28, MultiSelect = true, Headings = Captions.DLG_224_LBOX_NICHT_ZUGEL_ANWENDER_Headings };

        public CaptionMember DLG_224_PUSHBUTTON_ANW_HINZU { get; } = new CaptionMember { Id = 29, Default = string.Empty };

        public CaptionMember DLG_224_PUSHBUTTON_ANW_LOESCHEN { get; } = new CaptionMember { Id = 30, Default = string.Empty };

        public CaptionMember DLG_224_GROUPBOX_57 { get; } = new CaptionMember { Id = 31, Default = string.Empty };

        public CaptionMember DLG_224_TEXT_22 { get; } = new CaptionMember { Id = 32, Default = Captions.EbicsBpdManagement_USER_ID };

        public StringMember DLG_224_EDIT_EXTERNER_NAME { get; } = new StringMember { Id = 33 };

        public CaptionMember DLG_224_TEXT_23 { get; } = new CaptionMember { Id = 34, Default = Captions.EbicsBpdManagement_EU };

        public SListMember DLG_224_LISTBUTTON_U_VOLLMACHT { get; } = new SListMember { Id = 35 };

        public CheckbuttonMember DLG_224_CHECKBOX_BEGLEITZETTEL { get; } = new CheckbuttonMember { Id = 36 };

        public CaptionMember DLG_224_TEXT_44 { get; } = new CaptionMember { Id = 37, Default = Captions.EbicsBpdManagement_SECURITY_MEDIA };

        public SListMember DLG_224_LISTBUTTON_MEDIUM { get; } = new SListMember { Id = 38 };

        public CaptionMember DLG_224_PUSHBUTTON_ANW_AENDERN { get; } = new CaptionMember { Id = 39, Default = string.Empty };

        public CaptionMember DLG_224_PUSHBUTTON_UEBERS_SICHDAT { get; } = new CaptionMember { Id = 40, Default = string.Empty };

        #endregion

        #region INotifyPropertyChanged implemenation
        /// <summary>
        /// True after an existing BPD name was selected. While a new name is typed it drops to
        /// false, so only the first keystroke of the new name is sent to the backend.
        /// </summary>
        private bool bpdNameStatus = true;

        #endregion
        #endregion

        #region constructor(s)

        public EbicsBpdAdministrationViewModel(IVOPHelper vopHelper) : base(Captions.EbicsBpdManagement_TITLE)
        {
            this.vopHelper = vopHelper;
        }

        #endregion

        #region public methods

        /// <summary>
        /// The t argument reaches only the first backend call; the base class is always initialised
        /// with an empty string.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");

            // The callback is registered before the first backend call, so custom commands raised
            // during that call can already be handled.
            RegisterCustomCallback(CustomCallback);

            CallBackend(DLG, (db, win) =>
            {
            }, t);

            // Subscribing only after the initial backend call means that values loaded by that
            // call do not trigger the handlers and are not echoed back to the backend.
            DLG_224_LISTEDIT_BPD_NAME.PropertyChanged += DLG_224_LISTEDIT_BPD_NAME_Changed;
            DLG_224_EDIT_HOSTNAME_EBICS.PropertyChanged += DLG_224_EDIT_HOSTNAME_EBICS_PropertyChanged;
            DLG_224_EDIT_BLZ.PropertyChanged += DLG_224_EDIT_BLZ_PropertyChanged;
            DLG_224_EDIT_KND_ID.PropertyChanged += DLG_224_EDIT_KND_ID_PropertyChanged;
            DLG_224_LISTBUTTON_EBICSVERSION.PropertyChanged += DLG_224_LISTBUTTON_EBICSVERSION_PropertyChanged;

            // With the snapshot taken, the editing flags are derived from it. Example: no names or
            // a single empty name disables both flags, while one name "X" enables both.
            copyListItems(DLG_224_LISTEDIT_BPD_NAME.AsEnumerable);

            //The BPD edit menu is only enabled when there exists at least one BPD that is not just an empty list entry
            if (Originallist.Count > 0)
            {
                IsEditingAllowed = true;
                IsDetailsEditingAllowed = true;
                if (Originallist.Count == 1 && Originallist.FirstOrDefault().Equals(""))
                {
                    IsEditingAllowed = false;
                    IsDetailsEditingAllowed = false;
                }
            }
            else
            {
                IsEditingAllowed = false;
                IsDetailsEditingAllowed = false;
            }

            // Stores the loaded version as the baseline for the version-switch check in DoSave.
            oldEbicsVersion = DLG_224_LISTBUTTON_EBICSVERSION.Value;

            // Shows or hides the protocol checkbox to match the loaded version before any user
            // interaction.
            SetProtokollCheckboxValue();

            //Init of ohneVeu checkbox
            var vopDateCheck = vopHelper.GetVopEnableDateFromIni();
            // From the date read from the ini onwards, the ohne-VEU checkbox is hidden and also
            // unchecked, so a previously set value is not kept out of sight.
            if (DateTime.Now >= vopDateCheck)
            {
                DLG_224_CHECKBOX_OHNE_VEU.Visible = false;
                DLG_224_CHECKBOX_OHNE_VEU.Checked = false;
            }
        }

        /// <summary>
        /// Replaces the snapshot with the current list contents; the list is copied so later edits
        /// to the list do not change the snapshot.
        /// </summary>
        private void copyListItems(IEnumerable<string> list)
        {
            Originallist.Clear();

            foreach (var item in list)
            {
                Originallist.Add(item);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Handles commands raised by the backend and answers "0:" for every command, including
        /// unknown ones. "open_dlg_128" shows a modal question dialog through the main window and
        /// disposes its view model afterwards. "open_dlg_245" creates the cutoff view model that
        /// the tab logic and ConfirmClose consult.
        /// </summary>
        private string CustomCallback(string command, string parameter)
        {
            switch (command)
            {
                case "open":
                    InvokeDelayed(() => { });
                    break;

                case "open_dlg_128":
                    using (var vm = IoC.Get<IAsk128DialogViewModel>())
                    {
                        vm.InitFromModel(parameter);
                        var mwvm = IoC.Get<IMainWindowViewModel>();

                        mwvm?.ShowDialog(Captions.A128_Title2, vm);
                    }
                    break;

                case "open_dlg_245":
                    EinreichungsfristenDialog = EinreichungsfristenViewModel.EinreichungsfristenDialog(parameter);
                    break;
            }

            return "0:";
        }

        /// <summary>
        /// Only changes of SelectedItem matter. An existing name always sends dlg_char so the
        /// backend loads that BPD record. A new name sends it once, on the first change after an
        /// existing name. Example: select "A" sends it (status true), typing "Ax" sends it (status
        /// false), and "Axy" sends nothing.
        /// </summary>
        private void DLG_224_LISTEDIT_BPD_NAME_Changed(object sender, PropertyChangedEventArgs e)
        {
            var member = (EditSListMember)sender;

            if (e.PropertyName == nameof(member.SelectedItem))
            {
                //BPD name change to existing name is possible, requires DB CHAR to update BPD record
                if (Originallist.Contains(DLG_224_LISTEDIT_BPD_NAME.SelectedItem))
                {
                    dlg_char(member.Id);
                    bpdNameStatus = true;
                }
                else if (bpdNameStatus)
                {
                    dlg_char(member.Id);
                    bpdNameStatus = false;
                }
                // Any selection enables general editing, but detail fields stay locked until the
                // name is one of the snapshotted, already saved names.
                IsEditingAllowed = true;
                if (isNewBpdNameListEntry(DLG_224_LISTEDIT_BPD_NAME.SelectedItem))
                {
                    IsDetailsEditingAllowed = false;
                }
                else
                {
                    IsDetailsEditingAllowed = true;
                }
            }
        }

        /// <summary>
        /// Compares the combo's current selection with each snapshotted name; it returns true when
        /// no entry matches, and also for any selection when the snapshot is empty.
        /// </summary>
        public bool isNewBpdNameListEntry(string StringToSearch)
        {
            foreach (var currentValue in Originallist)
            {
                if (currentValue.ToString() == DLG_224_LISTEDIT_BPD_NAME.SelectedItem)
                {
                    return false;
                }
            }
            return true;
        }

        private void dlg_char(int id)
        {
            CallBackend(DLG, (db, win) => { db.dlg_char(win, id); });
        }

        /// <summary>
        /// Returns whether closing may go on after a save attempt. A backend save counts as
        /// successful only when dlg_button returns 2, and only then are the snapshot, version
        /// baseline and editing flags refreshed.
        /// </summary>
        private bool DoSave()
        {
            int iReturn = 0;

            //The protocol checkbox is used only on EBICS 2.5
            if (DLG_224_LISTBUTTON_EBICSVERSION.Value == "2.4" ||
                DLG_224_LISTBUTTON_EBICSVERSION.Value == "3.0")
            {
                DLG_224_CHECKBOX_PROTOKOLL_PTK.Checked = false;
            }

            //do some pre-save checks, maybe some message
            var newEbicsVersion = DLG_224_LISTBUTTON_EBICSVERSION.Value;

            var isChangeToSecurityMediumRelevant = false;
            // Because && binds tighter than ||, this reads as (old is 2.4 or 2.5 and new is 3.0)
            // or (old is 3.0 and new is 2.4 or 2.5). Example: 2.5 to 3.0 is relevant, while 2.4 to
            // 2.5 and 3.0 to 3.0 are not.
            if ((oldEbicsVersion == "2.4" ||
                         oldEbicsVersion == "2.5")
                         && newEbicsVersion == "3.0"
                         || oldEbicsVersion == "3.0"
                         && (newEbicsVersion == "2.4" || newEbicsVersion == "2.5"))
            {
                isChangeToSecurityMediumRelevant = true;
            }

            var isOk = true;
            if (isChangeToSecurityMediumRelevant)
            {
                var bpdService = IoC.Get<IBpdService>();

                // Switching to 3.0 checks BPDs using media Ds or Ki; switching away from 3.0
                // checks BPDs using medium A.
                List<int> securityMediaIdList = newEbicsVersion == "3.0" ? new List<int> {
                    (int)BpdSecuritiesTypes.Ds, (int)BpdSecuritiesTypes.Ki } : new List<int> { (int)BpdSecuritiesTypes.A };
                // With no service or no matching BPD, the warning is skipped and the save goes
                // ahead.
                var bpdsWithUsedMedium = bpdService?.GetBpdForEbicsWithMedium(securityMediaIdList, System.Threading.CancellationToken.None);

                if (bpdsWithUsedMedium != null && bpdsWithUsedMedium.Any())
                {
                    //Test, whether there is at least one candidate
                    var isMediumUsed = (bpdsWithUsedMedium.Any(x => !string.IsNullOrWhiteSpace(x.MEDIUM_ID)));

                    if (isMediumUsed)
                    {
                        var naviService = IoC.Get<INavigationService>();
                        // The Yes/No warning defaults to No. Answering No restores the previous
                        // version selection and skips the backend save entirely.
                        var result = naviService.ShowMessageBox(ProfiCash.Common.Resources.Captions.EbicsBpdManagement_WarningMessage,
                                                        ProfiCash.Common.Resources.Captions.ApplicationName,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Exclamation,
                                                        MessageBoxResult.No);

                        if (result == MessageBoxResult.No)
                        {
                            isOk = false;
                            DLG_224_LISTBUTTON_EBICSVERSION.SelectedItem = oldEbicsVersion;
                        }
                    }
                }

            }

            if (isOk)
            {
                CallBackend(DLG, (db, win) =>
                {
                    iReturn = db.dlg_button(win, DLG_224_PUSHBUTTON_SPEI.Id);
                });

                if (iReturn == 2)
                {
                    copyListItems(DLG_224_LISTEDIT_BPD_NAME.AsEnumerable);
                    oldEbicsVersion = DLG_224_LISTBUTTON_EBICSVERSION.Value;

                    IsEditingAllowed = true;
                    IsDetailsEditingAllowed = true;
                    return true;
                }
                return false;
            }

            // A declined warning reaches this point without a backend save, and true is still
            // returned to the caller.
            return true;
        }

        /// <summary>
        /// Clearing in the backend also locks both editing levels until a name is chosen or saved
        /// again.
        /// </summary>
        private void DoClear()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_PUSHBUTTON_BPD_CLR); });
            IsEditingAllowed = false;
            IsDetailsEditingAllowed = false;
        }

        private void DoDelete()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_PUSHBUTTON_BPD_LOESCHEN); });
        }

        /// <summary>
        /// After the backend change, the snapshot is refreshed so a renamed BPD counts as existing.
        /// Only general editing is enabled here; the details flag is left unchanged.
        /// </summary>
        private void DoChange()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_PUSHBUTTON_BPD_AENDERN); });
            copyListItems(DLG_224_LISTEDIT_BPD_NAME.AsEnumerable);
            IsEditingAllowed = true;
        }

        private void DoShowSecurityMediaOverview()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, DLG_224_PUSHBUTTON_UEBERS_SICHDAT.Id); });
        }

        private void DoDeleteUser()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_PUSHBUTTON_ANW_LOESCHEN); });
        }

        private void DoAddUser()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_PUSHBUTTON_ANW_HINZU); });
        }

        private void DoUserSettingsChange()
        {
            CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_PUSHBUTTON_ANW_AENDERN); });
        }

        private void RowDoubleClickDelete(RowDoubleClickEventArgs e)
        {
            DoDeleteUser();
        }

        private void RowDoubleClickAdd(RowDoubleClickEventArgs e)
        {
            DoAddUser();
        }

        /// <summary>
        /// A click forwards the list's own id as a button press, and only when at least one row or
        /// a single value is selected, so clicks on an empty selection send nothing.
        /// </summary>
        private void RowClick()
        {
            if (DLG_224_LBOX_ZUGEL_ANWENDER.SelectedValues.Count > 0 || DLG_224_LBOX_ZUGEL_ANWENDER.SelectedValue != null)
            {
                CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_LBOX_ZUGEL_ANWENDER); });
            }
        }

        private void RowClickNotAllocatedUser()
        {
            if (DLG_224_LBOX_NICHT_ZUGEL_ANWENDER.SelectedValues.Count > 0 || DLG_224_LBOX_NICHT_ZUGEL_ANWENDER.SelectedValue != null)
            {
                CallBackend(DLG, (db, win) => { db.dlg_button(win, (int)DLG_224_DatabaseNativeValue.DLG_224_LBOX_NICHT_ZUGEL_ANWENDER); });
            }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Short-circuit order matters: a cutoff dialog that refuses to end stops closing before
        /// any save prompt appears, and a cancelled or failed save stops the base close.
        /// </summary>
        public override bool ConfirmClose()
        {
            return EinreichungsfristenClose() && ConfirmChanges() && base.ConfirmClose();
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        /// <summary>
        /// No changes leaves the result at None and allows closing. Yes returns the outcome of
        /// DoSave, No allows closing without saving, and only Cancel blocks.
        /// </summary>
        private bool ConfirmChanges()
        {
            var messageBoxResult = MessageBoxResult.None;

            if (HasChanges)
            {
                var service = IoC.Get<IMainWindowViewModel>();
                messageBoxResult = service.ShowSaveMessage(true);
                if (MessageBoxResult.Yes == messageBoxResult)
                {
                    return DoSave();
                }
            }

            return MessageBoxResult.Cancel != messageBoxResult;
        }

        public override void OnClosed()
        {
            base.OnClosed();
        }
        /// <summary>
        /// Each change of the host name value sends a character event for that field, so the
        /// backend stays in step with the typed text.
        /// </summary>
        private void DLG_224_EDIT_HOSTNAME_EBICS_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DLG_224_EDIT_HOSTNAME_EBICS.Value))
            {
                CallBackend(DLG, (db, win) => { db.dlg_char(win, (int)DLG_224_DatabaseNativeValue.DLG_224_EDIT_HOSTNAME_EBICS); });
            }
        }
        private void DLG_224_EDIT_BLZ_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        private void DLG_224_EDIT_KND_ID_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DLG_224_EDIT_KND_ID.Value))
            {
                CallBackend(DLG, (db, win) => { db.dlg_char(win, (int)DLG_224_DatabaseNativeValue.DLG_224_EDIT_KND_ID); });
            }
        }

        /// <summary>
        /// Any property change on the version list, not only the selection, re-evaluates the
        /// protocol checkbox visibility.
        /// </summary>
        private void DLG_224_LISTBUTTON_EBICSVERSION_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetProtokollCheckboxValue();
        }

        #endregion

        #region onfocusevent

        /// <summary>
        /// Forwards focus gain or loss of the field with the given backend id; the backend's return
        /// value is not used.
        /// </summary>
        private void OnFocusEvent(bool isFocusOn, int id)
        {
            CallBackend(DLG, (db, win) =>
            {
                var i = isFocusOn ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id);
            });
        }

        #endregion

        #region vop
        /// <summary>
        /// The protocol checkbox is hidden for 2.4 and 3.0 and shown for any other selection,
        /// including 2.5 or no selection.
        /// </summary>
        private void SetProtokollCheckboxValue()
        {
            if (DLG_224_LISTBUTTON_EBICSVERSION.SelectedItem == "2.4" ||
                        DLG_224_LISTBUTTON_EBICSVERSION.SelectedItem == "3.0")
            {
                IsProtokollVisible = false;
            }
            else
            {
                IsProtokollVisible = true;
            }
        }

        #endregion
    }
}
