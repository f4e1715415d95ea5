/*
 * Backs a data entry dialog whose state is held by a native backend dialog, number 322, with each
 * public member carrying the Id of one backend control. The constructor fills the country list
 * from the country service. InitFromModel then creates the backend dialog and syncs the country
 * selection with the loaded country code. Only after that does it attach the change handlers. From
 * then on, list selections and edits to the amount and ISIN fields are reported through dlg_char,
 * while radio buttons, the search button and the save and cancel commands go through dlg_button.
 * DoBeenden closes the view only when the backend answers a button press with a positive result.
 */
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IDataReportingInputZ10ViewModel), IoCInstantiationType.MultiInstance)]
    public class DataReportingInputZ10ViewModel : BackendViewModel, IDataReportingInputZ10ViewModel
    {
        #region Constructors

        /// <summary>
        /// Without a title the Z10 caption resource is used. Countries is filled once here and is
        /// not reloaded by InitFromModel.
        /// </summary>
        public DataReportingInputZ10ViewModel(string title = null) : base(
            title ?? Captions.DataReporting_Z10_Title)
        {
            _countryService = IoC.Get<ICountryService>();
            Countries.AddRange(_countryService.GetAll());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Dialog number passed to every CallBackend call below; all member Ids name controls of
        /// this dialog.
        /// </summary>
        private const int DLG = 322;
        
        #region BackendProperties

        #region Captions

        /// <summary>
        /// Ids 1 and 2 are the actions ExecuteOkCommand and ExecuteCancelCommand send to DoBeenden,
        /// and the Enabled flag of these two members decides whether those commands can execute.
        /// </summary>
        public CaptionMember DLG_322_PUSHBUTTON_SPEICHERN { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };

        public CaptionMember DLG_322_PUSHBUTTON_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        
        public CaptionMember DLG_322_GROUPBOX_42 { get; } = new CaptionMember { Id = 11, Default = string.Empty };

        /// <summary>
        /// Pressed by the SelectedCountry setter whenever it writes a new country code, so
        /// dlg_button receives Id 22.
        /// </summary>
        public CaptionMember DLG_322_PUSHBUTTON_SUCHEN { get; } = new CaptionMember { Id = 22, Default = string.Empty };

        public CaptionMember DLG_322_GROUPBOX_45 { get; } = new CaptionMember { Id = 25, Default = string.Empty };

        #endregion

        #region Inputs

        public SListMember DLG_322_LISTBUTTON_BELEGART { get; } = new SListMember { Id = 4 };

        public StringMember DLG_322_EDIT_ISIN { get; } = new StringMember { Id = 8 };

        public StringMember DLG_322_EDIT_ISINBEZ { get; } = new StringMember { Id = 10 };

        public CheckbuttonMember DLG_322_RADIOBUTTON_ANZAHL { get; } = new CheckbuttonMember { Id = 12 };
        
        public CheckbuttonMember DLG_322_RADIOBUTTON_BETRAG { get; } = new CheckbuttonMember { Id = 13 };

        public StringMember DLG_322_EDIT_WERTPAPANZAHL { get; } = new StringMember { Id = 14 };

        public StringMember DLG_322_EDIT_WERTPAPBETRAG { get; } = new StringMember { Id = 15 };

        public StringMember DLG_322_EDIT_BETRAG { get; } = new StringMember { Id = 17 };

        public SListMember DLG_322_LISTBUTTON_WKZ { get; } = new SListMember { Id = 19 };

        public StringMember DLG_322_EDIT_LKZ { get; } = new StringMember { Id = 21 };

        public StringMember DLG_322_EDIT_LKZBEZ { get; } = new StringMember { Id = 23 };

        #endregion

        #region Texts

        public StringMember DLG_322_TEXT_37 { get; } = new StringMember { Id = 3 };

        public StringMember DLG_322_TEXT_38 { get; } = new StringMember { Id = 5 };

        public SListMember DLG_322_LISTBUTTON_LST { get; } = new SListMember { Id = 6 };

        public StringMember DLG_322_TEXT_39 { get; } = new StringMember { Id = 7 };

        public StringMember DLG_322_TEXT_17 { get; } = new StringMember { Id = 9 };

        public StringMember DLG_322_TEXT_40 { get; } = new StringMember { Id = 16 };

        public StringMember DLG_322_TEXT_32 { get; } = new StringMember { Id = 18 };

        public StringMember DLG_322_TEXT_41 { get; } = new StringMember { Id = 20 };

        public StringMember DLG_322_TEXT_44 { get; } = new StringMember { Id = 24 };

        #endregion

        #endregion
        
        #region CommandProperties

        /// <summary>
        /// Created on first access and cached in its backing field; CanExecute is always true, so
        /// every click goes to the backend as dlg_button with Id 13.
        /// </summary>
        public ICommand DLG_322_RADIOBUTTON_BETRAG_Command =>
            _dlg322RadiobuttonBetragCommand ??
            (_dlg322RadiobuttonBetragCommand = new DelegateCommand(() => PressBackendButton(DLG_322_RADIOBUTTON_BETRAG.Id), () => true));

        /// <summary>
        /// Same lazy pattern as the amount radio button, sending Id 12.
        /// </summary>
        public ICommand DLG_322_RADIOBUTTON_ANZAHL_Command =>
            _dlg322RadiobuttonAnzahlCommand ??
            (_dlg322RadiobuttonAnzahlCommand = new DelegateCommand(() => PressBackendButton(DLG_322_RADIOBUTTON_ANZAHL.Id), () => true));
        #endregion
        
        private ObservableRangeCollection<ICountry> _countries;
        /// <summary>
        /// Created on first access; the constructor fills it from ICountryService.GetAll.
        /// </summary>
        public ObservableRangeCollection<ICountry> Countries =>
            _countries ?? (_countries = new ObservableRangeCollection<ICountry>());

        private ICountry _selectedCountry;
        public ICountry SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // The field is updated before the equality check, so the selection changes even
                // when no backend call follows.
                Set(ref _selectedCountry, value);

                // Skips the writes and the search when the code field already holds the country's
                // ISO code. A null value clears both fields and presses search, unless the code
                // field is already null.
                if (Equals(DLG_322_EDIT_LKZ.Value, value?.LanIso))
                    return;
                
                DLG_322_EDIT_LKZ.Value = value?.LanIso;
                // The name field takes the short name LanKurzBez.
                DLG_322_EDIT_LKZBEZ.Value = value?.LanKurzBez;
                PressBackendButton(DLG_322_PUSHBUTTON_SUCHEN.Id);
            }
        }

        #endregion

        #region Methods

        #region Overrides of ViewModelBase

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            
            // Runs before any handler is attached, so member changes made while the dialog is
            // created send no dlg_char calls.
            CreateDialog(t);
            // With no matching code the selection is left unset, so the loaded code and name are
            // kept and no search press is sent.
            var matchingCountry = Countries
                .Where(country => country.LanIso == DLG_322_EDIT_LKZ.Value)
                .FirstOrDefault();
            // A match only updates the selection: the setter finds the code field already equal to
            // the match's LanIso and returns before pressing search.
            if (matchingCountry != null)
                SelectedCountry = matchingCountry;
            // Attached only after the initial selection, so only later changes are forwarded to
            // the backend.
            DLG_322_LISTBUTTON_BELEGART.PropertyChanged += (sender, e) =>
                SListMemberChanged(DLG_322_LISTBUTTON_BELEGART, e);
            DLG_322_LISTBUTTON_LST.PropertyChanged += (sender, e) => SListMemberChanged(DLG_322_LISTBUTTON_LST, e);
            DLG_322_LISTBUTTON_WKZ.PropertyChanged += (sender, e) => SListMemberChanged(DLG_322_LISTBUTTON_WKZ, e);
            DLG_322_EDIT_BETRAG.PropertyChanged += DLG_322_EDIT_BETRAG_PropertyChanged;
            DLG_322_EDIT_ISIN.PropertyChanged += DLG_322_EDIT_ISIN_PropertyChanged;
        }

        private void CreateDialog(string t = "")
        {
            // The callback does nothing; the call is made for its return code and to pass t as the
            // parameter. Any result other than 1 aborts initialisation with DlgCreateException.
            var rc = CallBackend(DLG, (db, win) => { }, param: t);
            if (rc != 1)
                throw new DlgCreateException(0);
        }

        private void SListMemberChanged(SListMember member, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only selection changes are forwarded and other notifications are ignored. The
            // member's Id becomes the dlg_char argument, e.g. 4 for BELEGART.
            if (e.PropertyName == nameof(member.SelectedItem) || e.PropertyName == nameof(member.SelectedItems))
                BackendDlgChar(member.Id);
        }

        private void DLG_322_EDIT_BETRAG_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(DLG_322_EDIT_BETRAG.Value))
                BackendDlgChar(DLG_322_EDIT_BETRAG.Id);
        }

        private void DLG_322_EDIT_ISIN_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(DLG_322_EDIT_ISIN.Value))
                BackendDlgChar(DLG_322_EDIT_ISIN.Id);
        }

        protected override void ExecuteOkCommand()
        {
            DoBeenden(1);
        }

        protected override bool CanExecuteOkCommand() => DLG_322_PUSHBUTTON_SPEICHERN.Enabled;

        protected override void ExecuteCancelCommand()
        {
            DoBeenden(2);
        }

        protected override bool CanExecuteCancelCommand() => DLG_322_PUSHBUTTON_CANCEL.Enabled;
        #endregion

        /// <summary>
        /// action is a backend button Id, 1 from the OK command and 2 from cancel. A result of 0 or
        /// less keeps the view open.
        /// </summary>
        public void DoBeenden(int action)
        {
            var res = PressBackendButton(action);

            if (res <= 0)
                return;
            
            Close();
        }

        #region PrivateMethods

        /// <summary>
        /// rc starts at 0 and is set from dlg_button inside the callback; if the callback does not
        /// run, 0 is returned, which DoBeenden treats as not closing.
        /// </summary>
        private int PressBackendButton(int buttonId)
        {
            var rc = 0;
            CallBackend(DLG, (db,win) => { rc = db.dlg_button(win, buttonId); });
            return rc;
        }

        /// <summary>
        /// Same capture pattern as PressBackendButton but with dlg_char; every caller here ignores
        /// the result.
        /// </summary>
        private int BackendDlgChar(int buttonId)
        {
            var rc = 0;
            CallBackend(DLG, (db,win) => { rc = db.dlg_char(win, buttonId); });
            return rc;
        }
        #endregion
        #endregion

        #region SystemProperties
        private ICommand _dlg322RadiobuttonBetragCommand;
        
        private ICommand _dlg322RadiobuttonAnzahlCommand;
        
        private readonly ICountryService _countryService;

        #endregion
    }
}
