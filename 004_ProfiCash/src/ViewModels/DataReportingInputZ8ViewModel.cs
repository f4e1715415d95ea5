/*
 * Backs a smaller data entry dialog held by native backend dialog 321, with each public member
 * carrying the Id of one backend control. The constructor loads the countries. InitFromModel
 * creates the backend dialog and matches the loaded country code to a country before it attaches
 * the change handlers. Changes to the two lists and the amount field are then reported via
 * dlg_char. The search, save and cancel presses use dlg_button, and DoBeenden closes only on a
 * positive result.
 */
using System.Linq;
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
    [IoCRegistration(typeof(IDataReportingInputZ8ViewModel), IoCInstantiationType.MultiInstance)]
    public class DataReportingInputZ8ViewModel : BackendViewModel, IDataReportingInputZ8ViewModel
    {
        #region Constructors

        /// <summary>
        /// Without a title the Z8 caption resource is used. Countries is filled once here.
        /// </summary>
        public DataReportingInputZ8ViewModel(string title = null) : base(
            title ?? Captions.DataReporting_Z8_Title)
        {
            _countryService = IoC.Get<ICountryService>();
            Countries.AddRange(_countryService.GetAll());
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Dialog number passed to every CallBackend call; member Ids refer to this dialog's
        /// controls.
        /// </summary>
        private const int DLG = 321;

        #region BackendProperties

        #region Captions

        /// <summary>
        /// Ids 1 and 2 are what the OK and cancel commands send to DoBeenden, and these members'
        /// Enabled flags gate those commands.
        /// </summary>
        public CaptionMember DLG_321_PUSHBUTTON_SPEICHERN { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };

        public CaptionMember DLG_321_PUSHBUTTON_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        
        public CaptionMember DLG_321_GROUPBOX_22 { get; } = new CaptionMember { Id = 3, Default = string.Empty };

        /// <summary>
        /// Id 12 is pressed by the SelectedCountry setter after a new country code is written.
        /// </summary>
        public CaptionMember DLG_321_PUSHBUTTON_SUCHEN { get; } = new CaptionMember { Id = 12, Default = string.Empty };

        #endregion

        #region Inputs

        public SListMember DLG_321_LISTBUTTON_BELEGART { get; } = new SListMember { Id = 5 };

        public SListMember DLG_321_LISTBUTTON_LST { get; } = new SListMember { Id = 7 };

        public StringMember DLG_321_EDIT_BETRAG { get; } = new StringMember { Id = 9 };

        public StringMember DLG_321_EDIT_LKZ { get; } = new StringMember { Id = 11 };

        public StringMember DLG_321_EDIT_LKZBEZ { get; } = new StringMember { Id = 13 };

        #endregion

        #region Texts

        public StringMember DLG_321_TEXT_4 { get; } = new StringMember { Id = 4 };

        public StringMember DLG_321_TEXT_5 { get; } = new StringMember { Id = 6 };

        public StringMember DLG_321_TEXT_6 { get; } = new StringMember { Id = 8 };

        public StringMember DLG_321_TEXT_7 { get; } = new StringMember { Id = 10 };

        public StringMember DLG_321_TEXT_23 { get; } = new StringMember { Id = 14 };
        #endregion

        #endregion
        
        private ObservableRangeCollection<ICountry> _countries;
        public ObservableRangeCollection<ICountry> Countries =>
            _countries ?? (_countries = new ObservableRangeCollection<ICountry>());

        private ICountry _selectedCountry;
        public ICountry SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // The field is set first, so the selection changes even when the check below
                // returns early.
                Set(ref _selectedCountry, value);

                // No backend call when the code field already equals the country's ISO code. A
                // null value clears both fields and presses search, unless the code is already
                // null.
                if (Equals(DLG_321_EDIT_LKZ.Value, value?.LanIso))
                    return;
                
                DLG_321_EDIT_LKZ.Value = value?.LanIso;
                // The name field takes the full name LanBez, while the Z10 dialog uses LanKurzBez.
                DLG_321_EDIT_LKZBEZ.Value = value?.LanBez;
                PressBackendButton(DLG_321_PUSHBUTTON_SUCHEN.Id);
            }
        }
        
        #endregion

        #region Methods

        #region Overrides of ViewModelBase

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            
            // Runs before any handler is attached, so member changes made during creation send no
            // dlg_char calls.
            CreateDialog(t);
            // With no matching code the selection is left unset, so the loaded code and name are
            // kept and no search press is sent.
            var matchingCountry = Countries
                .Where(country => country.LanIso == DLG_321_EDIT_LKZ.Value)
                .FirstOrDefault();
            // A match only updates the selection: the setter sees the equal code and returns
            // before pressing search.
            if (matchingCountry != null)
                SelectedCountry = matchingCountry;
            // Attached only after the initial selection, so only later changes are forwarded.
            DLG_321_LISTBUTTON_BELEGART.PropertyChanged += (sender, e) =>
                SListMemberChanged(DLG_321_LISTBUTTON_BELEGART, e);
            DLG_321_LISTBUTTON_LST.PropertyChanged += (sender, e) => SListMemberChanged(DLG_321_LISTBUTTON_LST, e);
            DLG_321_EDIT_BETRAG.PropertyChanged += DLG_321_EDIT_BETRAG_PropertyChanged;
        }

        private void CreateDialog(string t = "")
        {
            // The empty callback is called for the return code and to pass t; anything but 1
            // throws DlgCreateException.
            var rc = CallBackend(DLG, (db, win) => { }, param: t);
            if (rc != 1)
                throw new DlgCreateException(0);
        }

        private void SListMemberChanged(SListMember member, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only selection changes are forwarded, with the member's Id, e.g. 7 for LST.
            if (e.PropertyName == nameof(member.SelectedItem) || e.PropertyName == nameof(member.SelectedItems))
                BackendDlgChar(member.Id);
        }

        private void DLG_321_EDIT_BETRAG_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(DLG_321_EDIT_BETRAG.Value))
                BackendDlgChar(DLG_321_EDIT_BETRAG.Id);
        }
        
        /// <summary>
        /// action 1 comes from OK and 2 from cancel; a result of 0 or less keeps the view open.
        /// </summary>
        public void DoBeenden(int action)
        {
            var res = PressBackendButton(action);

            if (res <= 0)
                return;
            
            Close();
        }
        protected override void ExecuteOkCommand()
        {
            DoBeenden(1);
        }

        protected override bool CanExecuteOkCommand() => DLG_321_PUSHBUTTON_SPEICHERN.Enabled;

        protected override void ExecuteCancelCommand()
        {
            DoBeenden(2);
        }

        protected override bool CanExecuteCancelCommand() => DLG_321_PUSHBUTTON_CANCEL.Enabled;
        #endregion

        #region PrivateMethods

        /// <summary>
        /// rc stays 0 if the callback does not run, which DoBeenden treats as not closing.
        /// </summary>
        private int PressBackendButton(int buttonId)
        {
            var rc = 0;
            CallBackend(DLG, (db,win) => { rc = db.dlg_button(win, buttonId); });
            return rc;
        }

        /// <summary>
        /// Same pattern with dlg_char; callers ignore the result.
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
        private readonly ICountryService _countryService;

        #endregion
    }
}
