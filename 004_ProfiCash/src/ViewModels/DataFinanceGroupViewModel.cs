/*
 * A view model mirrors backend dialog 243 and exposes its controls as members whose Ids are the
 * control numbers inside that dialog. Every user action goes back through CallBackend with
 * DIALOG_NUMBER. The three commands press buttons 10, 11 and 1, and choosing an item in the list
 * button sends button 5. InitFromModel first creates the dialog, then registers a callback that
 * hands backend requests to DataTransferViewModel, and labels the table columns only when the
 * table has at least five.
 */
using System;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// The class is registered against IDataFinanceGroupViewModel so it can be resolved through
    /// that interface.
    /// </summary>
    [IoCRegistration(typeof(Interfaces.ViewModels.IDataFinanceGroupViewModel), IoCInstantiationType.New)]
    public class DataFinanceGroupViewModel : BackendViewModel, Interfaces.ViewModels.IDataFinanceGroupViewModel
    {
        /// <summary>
        /// These are backing fields for the lazily built commands. Each stays null until its
        /// property is first read.
        /// </summary>
        private ICommand moreCommand;
        private ICommand overviewCommand;
        private ICommand getOverviewCommand;

        /// <summary>
        /// Each command is built on its first read and reused afterwards. The button id it sends
        /// matches the Id of the caption member whose Enabled flag decides whether it can run: VPD
        /// has Id 10, LISTE has Id 11 and HOLEN has Id 1.
        /// </summary>
        public ICommand MoreCommand => moreCommand ?? (moreCommand = new DelegateCommand(() => PressBackendButton(10), () => WIN_243_PUSHBUTTON_VPD.Enabled));
        public ICommand OverviewCommand => overviewCommand ?? (overviewCommand = new DelegateCommand(() => PressBackendButton(11), () => WIN_243_PUSHBUTTON_LISTE.Enabled));
        public ICommand GetOverviewCommand => getOverviewCommand ?? (getOverviewCommand = new DelegateCommand(() => PressBackendButton(1), () => WIN_243_PUSHBUTTON_HOLEN.Enabled));

        /// <summary>
        /// Its Id 1 is the button number that GetOverviewCommand sends.
        /// </summary>
        public CaptionMember WIN_243_PUSHBUTTON_HOLEN { get; } = new CaptionMember
                                                                 {
                                                                     Id      = 1,
                                                                     Default = String.Empty
                                                                 };

        public CaptionMember WIN_243_GROUPBOX_145 { get; } = new CaptionMember
                                                             {
                                                                 Id      = 3,
                                                                 Default = String.Empty
                                                             };

        public StringMember WIN_243_TEXT_146 { get; } = new StringMember
                                                        {
                                                            Id = 4
                                                        };

        public SListMember WIN_243_LISTBUTTON_HBCI_ID { get; } = new SListMember
                                                                 {
                                                                     Id = 5
                                                                 };

        public StringMember WIN_243_TEXT_42 { get; } = new StringMember
                                                       {
                                                           Id = 6
                                                       };

        public CaptionMember WIN_243_GROUPBOX_149 { get; } = new CaptionMember
                                                             {
                                                                 Id      = 7,
                                                                 Default = String.Empty
                                                             };

        /// <summary>
        /// The column headers of this table are set in InitFromModel and not by the backend.
        /// </summary>
        public TableMember WIN_243_CUSTOM_TABLE { get; } = new TableMember
                                                           {
                                                               Id = 8
                                                           };

        public CaptionMember WIN_243_GROUPBOX_154 { get; } = new CaptionMember
                                                             {
                                                                 Id      = 9,
                                                                 Default = String.Empty
                                                             };

        public CaptionMember WIN_243_PUSHBUTTON_VPD { get; } = new CaptionMember
                                                               {
                                                                   Id      = 10,
                                                                   Default = String.Empty
                                                               };

        public CaptionMember WIN_243_PUSHBUTTON_LISTE { get; } = new CaptionMember
                                                                 {
                                                                     Id      = 11,
                                                                     Default = String.Empty
                                                                 };

        public StringMember WIN_243_TEXT_INFO { get; } = new StringMember
                                                         {
                                                             Id = 12
                                                         };

        /// <summary>
        /// The handler is attached in the constructor, so it sees every selection change that
        /// follows, including any made while the dialog is being filled.
        /// </summary>
        public DataFinanceGroupViewModel() : base(Captions.DataFinanceGroup_TITLE)
        {
            WIN_243_LISTBUTTON_HBCI_ID.PropertyChanged += HBCI_Changed;
        }

        /// <summary>
        /// Every backend call in this class goes to this dialog number.
        /// </summary>
        private const Int32 DIALOG_NUMBER = 243;        

        /// <summary>
        /// The steps run in a fixed order: the dialog is created, then the callback is registered,
        /// then the headers are labelled, so the headers are written onto columns the dialog has
        /// already produced.
        /// </summary>
        public override void InitFromModel(String t = "")
        {
            base.InitFromModel();

            CreateDialog();
            RegisterCustomCallback(CustomCallback);

            // With fewer than five columns the headers stay as they are, which avoids indexing
            // past the end of Columns.
            if (WIN_243_CUSTOM_TABLE.Columns.Count < 5)
            {
                return;
            }

            WIN_243_CUSTOM_TABLE.Columns[0].Header = Captions.DataFinanceGroup_PARTNER;
            WIN_243_CUSTOM_TABLE.Columns[1].Header = Captions.DataFinanceGroup_PRODUCT_DESC;
            WIN_243_CUSTOM_TABLE.Columns[2].Header = Captions.DataFinanceGroup_CONTRACT_ACCOUNT;
            WIN_243_CUSTOM_TABLE.Columns[3].Header = Captions.DataFinanceGroup_STATUS_AS;
            WIN_243_CUSTOM_TABLE.Columns[4].Header = Captions.DataFinanceGroup_SALDO;
        }

        /// <summary>
        /// Every custom request from the backend is forwarded unchanged, and the result of
        /// OpenNavAndDatatransfer is returned as the reply.
        /// </summary>
        private String CustomCallback(String s, String data)
        {
            return DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);
        }

        private void HBCI_Changed(Object sender, PropertyChangedEventArgs e)
        {
            // Only changes to SelectedItem react; every other property change on the list is
            // ignored. The button number sent is 5, the same as the list's own Id.
            if (e.PropertyName == nameof(WIN_243_LISTBUTTON_HBCI_ID.SelectedItem))
            {
                CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, 5));
            }
        }

        private void CreateDialog()
        {
            // The action does nothing, so the call only runs CallBackend's own handling for dialog
            // 243.
            CallBackend(DIALOG_NUMBER, (db, win) => { });
        }

        private void PressBackendButton(Int32 buttonId)
        {
            // The id is captured by the lambda and passed to dlg_button for dialog 243.
            CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, buttonId));
        }
    }
}
