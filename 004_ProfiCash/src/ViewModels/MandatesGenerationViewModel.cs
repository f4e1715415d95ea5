/*
 * Drives a dialog whose state and decisions live in a backend: every call passes the dialog number
 * DLG, and the backend is told which control changed or was pressed. InitFromModel starts the
 * backend dialog and then hooks the radio buttons, text fields and list so that each user change
 * is forwarded through dlg_button or dlg_char with that control's Id. OK writes MandatesDate back
 * into the legacy date field, presses backend button 1 and closes only when the backend answers 2.
 * The closeViaCancel flag decides whether ConfirmClose must also report a cancel (button 2) to the
 * backend.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System;
using System.Linq.Expressions;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IMandatesGenerationViewModel), IoCInstantiationType.InstancePerDependency)]
    public class MandatesGenerationViewModel : BackendViewModel, IMandatesGenerationViewModel
    {
        #region Constants

        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        private const int DLG = 126;

        #endregion


        private ICommand noMandatesCommand;

        /// <summary>
        /// Created lazily once; whether it can run follows the Enabled state of the matching
        /// caption member.
        /// </summary>
        public ICommand NoMandatesCommand => noMandatesCommand ?? (noMandatesCommand = new DelegateCommand(ExecuteNoMandatesCommand, CanExecuteNoMandatesCommand));


        private ICommand gidManagementCommand;

        public ICommand GidManagementCommand => gidManagementCommand ?? (gidManagementCommand = new DelegateCommand(ExecuteGidManagementCommand, CanExecuteGidManagementCommand));


        #region MandatesDate

        private DateTime? mandatesDate;
        /// <summary>
        /// Typed view of the date field DLG_126_EDIT_MND_DATUM; it is read from that field in
        /// InitFromModel and written back to it only in ExecuteOkCommand.
        /// </summary>
        public DateTime? MandatesDate
        {
            get { return mandatesDate; }
            set
            {
                if (mandatesDate != value)
                {
                    mandatesDate = value;
                    RaisePropertyChanged(() => MandatesDate);
                }
            }
        }

        #endregion


        /// <summary>
        /// Stays true unless OK succeeds or the no-mandates button is used, so every other way of
        /// closing reports a cancel to the backend in ConfirmClose.
        /// </summary>
        private bool closeViaCancel = true;


        #region Captions, lists and members

        #region Dialog

        /// <summary>
        /// Member Ids match the button numbers sent to the backend, e.g. DLG_OK is 1, DLG_CANCEL is
        /// 2, the list is 6, the management button is 7, and radio buttons send their own Id.
        /// </summary>
        public CaptionMember DLG_126_TEXT_KOPF { get; } = new CaptionMember { Id = 26 };

        #endregion

        #region Preset

        public CaptionMember DLG_126_GROUPBOX_67 { get; } = new CaptionMember { Id = 4, Default = Captions.MandatesGeneration_GroupPresetCaption };

        public CaptionMember DLG_126_TEXT_78 { get; } = new CaptionMember { Id = 5, Default = Captions.MandatesGeneration_CreditorDescriptionCaption };

        public SListMember DLG_126_LISTBUTTON_GID_ALIAS { get; } = new SListMember { Id = 6 };

        public CaptionMember DLG_126_PUSHBUTTON_GID_VERWALTUNG { get; } = new CaptionMember { Id = 7, Default = Captions.MandatesGeneration_CreditorManagementButtonCaption };

        #endregion

        public CaptionMember DLG_126_TEXT_75 { get; } = new CaptionMember { Id = 27, Default = Captions.MandatesGeneration_CreditorIDCaption };

        public StringMember DLG_126_EDIT_SEPA_LS_ID { get; } = new StringMember { Id = 28 };

        public CaptionMember DLG_126_TEXT_44 { get; } = new CaptionMember { Id = 8, Default = Captions.MandatesGeneration_ReferenceFixedPartCaption };

        public StringMember DLG_126_EDIT_MND_FIX { get; } = new StringMember { Id = 9 };

        public CaptionMember DLG_126_TEXT_58 { get; } = new CaptionMember { Id = 10, Default = Captions.MandatesGeneration_ReferenceVariablePartCaption };

        public StringMember DLG_126_EDIT_MND_VAR { get; } = new StringMember { Id = 11 };

        public CaptionMember DLG_126_TEXT_47 { get; } = new CaptionMember { Id = 12, Default = Captions.MandatesGeneration_DateCaption };

        public StringMember DLG_126_EDIT_MND_DATUM { get; } = new StringMember { Id = 13 };

        public CaptionMember DLG_126_PUSHBUTTON_MND_DATUM { get; } = new CaptionMember { Id = 14, Default = "" };

        public CaptionMember DLG_126_GROUPBOX_60 { get; } = new CaptionMember { Id = 15, Default = Captions.MandatesGeneration_GroupDebitSequenceMandatesCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_MND_WIEDERKRD { get; } = new CheckbuttonMember { Id = 16, Default = Captions.MandatesGeneration_DebitSequenceMandatesRecurringCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_MND_EINMALIG { get; } = new CheckbuttonMember { Id = 17, Default = Captions.MandatesGeneration_DebitSequenceMandatesOnceCaption };

        public CaptionMember DLG_126_GROUPBOX_63 { get; } = new CaptionMember { Id = 18, Default = Captions.MandatesGeneration_GroupDebitTypeCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_BASIS_LS { get; } = new CheckbuttonMember { Id = 19, Default = Captions.MandatesGeneration_DebitTypeBasicCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_FIRMEN_LS { get; } = new CheckbuttonMember { Id = 20, Default = Captions.MandatesGeneration_DebitTypeEnterpriseCaption };

        public CaptionMember DLG_126_GROUPBOX_70 { get; } = new CaptionMember { Id = 21, Default = Captions.MandatesGeneration_GroupDebitSequenceJobCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_EINMALIG { get; } = new CheckbuttonMember { Id = 22, Default = Captions.MandatesGeneration_DebitSequenceJobOnceCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_ERSTE { get; } = new CheckbuttonMember { Id = 23, Default = Captions.MandatesGeneration_DebitSequenceJobFirstCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_WIEDERKEHREND { get; } = new CheckbuttonMember { Id = 24, Default = Captions.MandatesGeneration_DebitSequenceJobRecurringCaption };

        public CheckbuttonMember DLG_126_RADIOBUTTON_LETZTE { get; } = new CheckbuttonMember { Id = 25, Default = Captions.MandatesGeneration_DebitSequenceJobLastCaption };

        #region Buttons

        public CaptionMember DLG_OK { get; } = new CaptionMember { Id = 1, Default = Captions.MandatesGeneration_OkButtonCaption };

        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.MandatesGeneration_CancelButtonCaption };

        public CaptionMember DLG_126_PUSHBUTTON_KEINE_MANDATE { get; } = new CaptionMember { Id = 3, Default = Captions.MandatesGeneration_NoMandatesButtonCaption };

        #endregion

        #endregion


        public MandatesGenerationViewModel()
            : base(string.Empty)
        {

        }


        /// <summary>
        /// The custom callback is registered before the first backend call so it is already in
        /// place for that call.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel(t);

            DisplayName = Captions.MandatesGeneration_TitleCaption;

            RegisterCustomCallback(CustomCallback);

            CallBackend(DLG, (db, win) => { }, t, false);

            // Handlers are attached only after the initial backend call, so member changes made
            // during that call are not sent back to the backend.
            DLG_126_RADIOBUTTON_BASIS_LS.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_FIRMEN_LS.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_MND_EINMALIG.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_MND_WIEDERKRD.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_EINMALIG.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_ERSTE.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_LETZTE.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_126_RADIOBUTTON_WIEDERKEHREND.PropertyChanged += RadioButtons_PropertyChanged;

            DLG_126_EDIT_MND_FIX.PropertyChanged += TextEdit_PropertyChanged;
            DLG_126_EDIT_MND_VAR.PropertyChanged += TextEdit_PropertyChanged;
            DLG_126_EDIT_SEPA_LS_ID.PropertyChanged += TextEdit_PropertyChanged;

            DLG_126_LISTBUTTON_GID_ALIAS.PropertyChanged += DLG_126_LISTBUTTON_GID_ALIAS_PropertyChanged;

            // An empty or null field gives a null date; any other text goes through the legacy
            // converter.
            MandatesDate = string.IsNullOrEmpty(DLG_126_EDIT_MND_DATUM.Value) ? default(DateTime?) : LegacyDateFormatToDateTimeConverter.Convert(DLG_126_EDIT_MND_DATUM.Value);
        }


        /// <summary>
        /// Only "open_dlg_136" is acted on: it opens the creditor identifier dialog, initialised
        /// with the backend's parameter. Every command, including unknown ones, gets "0:" back.
        /// </summary>
        private string CustomCallback(string command, string parameter)
        {
            if (command == "open_dlg_136")
            {
                ICreditorIdentifierMaintenanceViewModel viewModel = IoC.Get<ICreditorIdentifierMaintenanceViewModel>();
                viewModel.InitFromModel(parameter);
                IoC.Get<IMainWindowViewModel>().ShowDialog(viewModel.DisplayName, viewModel);
            }

            return "0:";
        }


        protected override void ExecuteOkCommand()
        {
            int ret = 0;

            // A null MandatesDate makes .Value throw, and so does a failing conversion; both cases
            // land in the catch and send an empty date string instead.
            try
            {
                DLG_126_EDIT_MND_DATUM.Value = LegacyDateFormatToDateTimeConverter.ConvertBack(MandatesDate.Value);
            }
            catch
            {
                DLG_126_EDIT_MND_DATUM.Value = "";
            }

            // The backend's result decides the outcome: 2 closes the dialog, and any other value
            // leaves it open with the user's input intact.
            CallBackend(DLG, (db, win) => ret = db.dlg_button(win, 1), "", false);

            if (ret == 2)
            {
                // Cleared before Close so ConfirmClose does not also send the cancel button after
                // the backend accepted OK.
                closeViaCancel = false;
                this.Close();
            }
        }

        protected override bool CanExecuteOkCommand()
        {
            return DLG_OK.Enabled;
        }

        /// <summary>
        /// Always allows closing; it only sends button 2 when the close did not come from a
        /// successful OK or the no-mandates button.
        /// </summary>
        public override bool ConfirmClose()
        {
            if (closeViaCancel)
            {
                CallBackend(DLG, (db, win) => db.dlg_button(win, 2), "", false);
            }

            return true;
        }

        protected override void ExecuteCancelCommand()
        {
            // No backend call here, because closeViaCancel is still true and ConfirmClose sends
            // button 2.
            this.Close();
        }

        protected override bool CanExecuteCancelCommand()
        {
            return DLG_CANCEL.Enabled;
        }

        private void ExecuteNoMandatesCommand()
        {
            // The backend's return value is ignored, so the dialog closes whatever the backend
            // answers.
            CallBackend(DLG, (db, win) => db.dlg_button(win, 3), "", false);

            closeViaCancel = false;
            this.Close();
        }

        private bool CanExecuteNoMandatesCommand()
        {
            return DLG_126_PUSHBUTTON_KEINE_MANDATE.Enabled;
        }

        private void ExecuteGidManagementCommand()
        {
            // Only notifies the backend with button 7; the dialog stays open.
            CallBackend(DLG, (db, win) => db.dlg_button(win, 7), "", false);
        }

        private bool CanExecuteGidManagementCommand()
        {
            return DLG_126_PUSHBUTTON_GID_VERWALTUNG.Enabled;
        }

        /// <summary>
        /// Reacts only when a button becomes checked. Unchecking the previous choice in a group
        /// sends nothing, so choosing DLG_126_RADIOBUTTON_FIRMEN_LS sends only button 20.
        /// </summary>
        private void RadioButtons_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CheckbuttonMember.Checked))
            {
                var member = (CheckbuttonMember)sender;
                if (member.Checked)
                {
                    CallBackend(DLG, (db, win) => db.dlg_button(win, member.Id), "", false);
                }
            }
        }

        /// <summary>
        /// Each Value change sends dlg_char with the field's Id. Typing three characters into
        /// DLG_126_EDIT_MND_FIX makes three calls with Id 9 if the binding updates on every
        /// keystroke. The date field has no handler and only reaches the backend on OK.
        /// </summary>
        private void TextEdit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StringMember.Value))
            {
                var member = (Member)sender;
                CallBackend(DLG, (db, win) => db.dlg_char(win, member.Id), "", false);
            }
        }

        /// <summary>
        /// Not filtered by property name, so any property change on the list sends button 6,
        /// possibly more than once per selection.
        /// </summary>
        private void DLG_126_LISTBUTTON_GID_ALIAS_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 6), "", false);
        }
    }
}
