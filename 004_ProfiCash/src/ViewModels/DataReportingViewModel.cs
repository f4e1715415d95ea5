/*
 * Drives dialog 318, a form of contact and address fields whose values go to a native backend
 * through CallBackend with the dialog number and a widget id. InitFromModel makes an initial
 * backend call with the passed data and chooses a country from the land field, falling back to the
 * list entry with ISO code DE. It then subscribes to list and land changes, which forward to the
 * backend. SelectedCountry and the land field keep each other in step, and each change recomputes
 * which postcode field is required. Saving runs ModelHasErrors first and sends the save button
 * only when it finds no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IDataReportingViewModel), IoCInstantiationType.PerRequest)]
    public class DataReportingViewModel : BackendViewModel, IDataReportingViewModel
    {
        #region backend 318

#pragma warning disable IDE1006 // Benennungsstile
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        private const int DLG = 318;
        #endregion

        #region widget caption
        /// <summary>
        /// The Id values on these members are the widget ids the backend calls use; for example,
        /// the FRMNR button has Id 16, and DoFrmnr sends dlg_button with 16.
        /// </summary>
        public CaptionMember DLG_318_PUSHBUTTON_FRMNR { get; } = new CaptionMember { Id = 16, Default = Captions.Awv_Antrag };
        public CaptionMember DLG_318_PUSHBUTTON_ERSTREG { get; } = new CaptionMember { Id = 17, Default = Captions.Awv_ErstReg };
        public CaptionMember DLG_318_PUSHBUTTON_SPEICHERN { get; } = new CaptionMember { Id = 1, Default = string.Empty };
        public CaptionMember DLG_318_PUSHBUTTON_LOESCHEN { get; } = new CaptionMember { Id = 14, Default = string.Empty };
        public CaptionMember DLG_318_PUSHBUTTON_CLEAR { get; } = new CaptionMember { Id = 15, Default = string.Empty };
        public CaptionMember DLG_318_GROUPBOX_102 { get; } = new CaptionMember { Id = 3, Default = string.Empty };
        public StringMember DLG_318_TEXT_1 { get; } = new StringMember { Id = 4 };
        public StringMember DLG_318_TEXT_2 { get; } = new StringMember { Id = 6 };
        public StringMember DLG_318_TEXT_3 { get; } = new StringMember { Id = 8 };
        public StringMember DLG_318_TEXT_19 { get; } = new StringMember { Id = 10 };
        public StringMember DLG_318_TEXT_20 { get; } = new StringMember { Id = 12 };
        #endregion

        #region model properties

        /// <summary>
        /// Selecting an item here makes the handler send dlg_char with id 5, which matches this
        /// member's Id.
        /// </summary>
        public EditSListMember DLG_318_LISTEDIT_FRNR { get; } = new EditSListMember { Id = 5 };

        /// <summary>
        /// Selecting an item here makes the handler send dlg_button with id 7.
        /// </summary>
        public SListMember DLG_318_LISTBUTTON_LZNR { get; } = new SListMember { Id = 7 };

        public StringMember DLG_318_EDIT_GEWERBE { get; } = new StringMember { Id = 9 };

        public StringMember DLG_318_EDIT_URLERST { get; } = new StringMember { Id = 11 };

        public StringMember DLG_318_EDIT_URLAMS { get; } = new StringMember { Id = 13 };

        public StringMember DLG_318_EDIT_E_NUTZERKENNUNG { get; } = new StringMember { Id = 18 };

        public StringMember DLG_318_EDIT_E_ANREDE { get; } = new StringMember { Id = 19 };

        public StringMember DLG_318_EDIT_E_VORNAME { get; } = new StringMember { Id = 20 };

        public StringMember DLG_318_EDIT_E_NACHNAME { get; } = new StringMember { Id = 21 };

        public StringMember DLG_318_EDIT_E_EMAIL { get; } = new StringMember { Id = 22 };

        public StringMember DLG_318_EDIT_E_PHONE { get; } = new StringMember { Id = 23 };

        public StringMember DLG_318_EDIT_E_NAME { get; } = new StringMember { Id = 24 };

        public StringMember DLG_318_EDIT_E_PLZ { get; } = new StringMember { Id = 25 };

        public StringMember DLG_318_EDIT_E_PLZAUS { get; } = new StringMember { Id = 26 };

        /// <summary>
        /// Besides the attribute, ModelHasErrors rejects this field when it is blank or longer than
        /// 255 characters.
        /// </summary>
        [Required] public StringMember DLG_318_EDIT_E_ORT { get; } = new StringMember { Id = 27 };

        /// <summary>
        /// Holds a country's LanCode as text; update_WIP_CODE and the PropertyChanged handler link
        /// it to SelectedCountry.
        /// </summary>
        public StringMember DLG_318_EDIT_E_LAND { get; } = new StringMember { Id = 28 };

        #endregion

        #region additional data
        private ICountryService countryService;
        /// <summary>
        /// Filled once in the constructor and then used for lookups by LanCode and LanIso.
        /// </summary>
        private IEnumerable<ICountry> countryList;
        private bool isPlzRequired;
        private bool isPlzAusRequired;
        private ICountry selectedCountry;
        private ICommand loeschenCommand;
        private ICommand clearCommand;
        private ICommand frmnrCommand;
        private ICommand erstregCommand;

        #endregion

        public IEnumerable<ICountry> CountryList => countryList;

        /// <summary>
        /// The setter raises PropertyChanged only on an actual change, so repeated calls to
        /// UpdatePlzRequiredFlags send no redundant notifications.
        /// </summary>
        public bool IsPlzRequired
        {
            get => isPlzRequired;
            private set
            {
                if (isPlzRequired == value)
                    return;
                isPlzRequired = value;
                RaisePropertyChanged(nameof(IsPlzRequired));
            }
        }

        public bool IsPlzAusRequired
        {
            get => isPlzAusRequired;
            private set
            {
                if (isPlzAusRequired == value)
                    return;
                isPlzAusRequired = value;
                RaisePropertyChanged(nameof(IsPlzAusRequired));
            }
        }

        /// <summary>
        /// Setting a country writes its LanCode into the land field through update_WIP_CODE; null
        /// skips that write but still recomputes the postcode flags.
        /// </summary>
        public ICountry SelectedCountry
        {
            get => selectedCountry;
            set
            {
                Set(ref selectedCountry, value);
                if (selectedCountry != null)
                {
                    update_WIP_CODE(selectedCountry.LanCode);
                }
                UpdatePlzRequiredFlags();
            }
        }

        public ICommand LoeschenCommand
        {
            get
            {
                if (loeschenCommand == null)
                {
                    // Created on first access and reused afterwards; its can-execute check always
                    // returns true, as do those of the other three commands.
                    loeschenCommand = new DelegateCommand(DoLoeschen, () => { return true; });
                }
                return loeschenCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (clearCommand == null)
                {
                    clearCommand = new DelegateCommand(DoClear, () => { return true; });
                }
                return clearCommand;
            }
        }

        public ICommand FrmnrCommand
        {
            get
            {
                if (frmnrCommand == null)
                {
                    frmnrCommand = new DelegateCommand(DoFrmnr, () => { return true; });
                }
                return frmnrCommand;
            }
        }

        public ICommand ErstregCommand
        {
            get
            {
                if (erstregCommand == null)
                {
                    erstregCommand = new DelegateCommand(DoErstreg, () => { return true; });
                }
                return erstregCommand;
            }
        }

        /// <summary>
        /// The country list is fetched once here; every later lookup in this class uses this
        /// snapshot, except the GetByPK call in InitFromModel.
        /// </summary>
        public DataReportingViewModel() : base(Captions.DataReportingCaption)
        {
            countryService = IoC.Get<ICountryService>();
            countryList = countryService.GetAll();
        }

        /// <summary>
        /// Builds a new view model, initializes it with data and shows it modally; a
        /// DlgCreateException from any of these steps is caught, so no dialog appears.
        /// </summary>
        public static void ShowDataReportingDialog(string data)
        {
            try
            {
                var viewModel = new DataReportingViewModel();
                viewModel.InitFromModel(data);

                var navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(Captions.DataReportingCaption, viewModel);
            }
            catch (DlgCreateException) { }
        }

        public override void InitFromModel(string t = "")
        {
            // The base is initialized with an empty string, while the caller's data goes to the
            // backend call for this dialog with a no-op action.
            base.InitFromModel("");
            CallBackend(DLG, (db, win) => { }, t);

            // Text that does not parse as a number leaves SelectedCountry unset; for example,
            // "abc" fails TryParse and no country is chosen.
            if (!string.IsNullOrWhiteSpace(DLG_318_EDIT_E_LAND.Value))
            {
                int landCode = 0;
                var canParse = int.TryParse(DLG_318_EDIT_E_LAND.Value, out landCode);
                if (canParse)
                {
                    // This lookup goes through the service rather than countryList.
                    SelectedCountry = countryService.GetByPK(landCode);
                }
            }
            else
            {
                // When the land field is empty, the default is the list entry with ISO code DE,
                // and its LanCode is written back into the field.
                var DEcountry = countryList.Where(x => x.LanIso == "DE").FirstOrDefault();
                if (DEcountry != null)
                {
                    SelectedCountry = DEcountry;
                    DLG_318_EDIT_E_LAND.Value = DEcountry.LanCode.ToString();
                }
            }

            // The handlers are attached only after the initial values are set, so the
            // initialization above does not trigger them.
            DLG_318_LISTEDIT_FRNR.PropertyChanged += DLG_318_LISTEDIT_FRNR_PropertyChanged;
            DLG_318_LISTBUTTON_LZNR.PropertyChanged += DLG_318_LISTBUTTON_LZNR_PropertyChanged;
            DLG_318_EDIT_E_LAND.PropertyChanged += DLG_318_EDIT_E_LAND_PropertyChanged;

            UpdatePlzRequiredFlags();
        }

        /// <summary>
        /// Only SelectedItem changes reach the backend; other notifications from the list are
        /// ignored.
        /// </summary>
        private void DLG_318_LISTBUTTON_LZNR_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
                CallBackend(DLG, (db, win) => db.dlg_button(win, 7));
        }
        private void DLG_318_LISTEDIT_FRNR_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
                CallBackend(DLG, (db, win) => db.dlg_char(win, 5));
        }

        /// <summary>
        /// Compares the field text with each country's LanCode as a string. Text with no match sets
        /// SelectedCountry to null, which leaves IsPlzRequired false and IsPlzAusRequired true.
        /// When a match is found, update_WIP_CODE returns early because the field already holds
        /// that code, which stops the field and the country from updating each other in a loop.
        /// </summary>
        private void DLG_318_EDIT_E_LAND_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SelectedCountry = CountryList.Where(x => x.LanCode.ToString().Equals(DLG_318_EDIT_E_LAND.Value)).FirstOrDefault();
            UpdatePlzRequiredFlags();
        }

        #region commands (do)

        /// <summary>
        /// DLG_318_PUSHBUTTON_FRMNR handling via backend
        /// </summary>
        private void DoFrmnr()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 16));
        }

        /// <summary>
        /// DLG_318_PUSHBUTTON_ERSTREG handling via backend
        /// </summary>
        private void DoErstreg()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 17));
        }

        /// <summary>
        /// DLG_318_PUSHBUTTON_LOESCHEN handling via backend
        /// </summary>
        private void DoLoeschen()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 14));
        }

        /// <summary>
        /// DLG_318_PUSHBUTTON_CLEAR handling via backend
        /// </summary>
        private void DoClear()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 15));
        }

        #endregion

        /// <summary>
        /// The save button (id 1) reaches the backend only when ModelHasErrors returns false.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            bool modelHasErrors = ModelHasErrors();
            if (modelHasErrors)
            {
                return;
            }
            CallBackend(DLG, (db, win) => db.dlg_button(win, 1));
        }

        /// <summary>
        /// The backend decides whether the dialog may close: dlg_button with id 2 must return a
        /// value above zero. close starts as true and is overwritten only inside the backend
        /// callback.
        /// </summary>
        public override bool ConfirmClose()
        {
            var close = true;
            CallBackend(DLG, (db, win) => close = db.dlg_button(win, 2) > 0);
            if (close)
            {
                // The list handlers are detached only when closing is allowed, so a refused close
                // leaves them active.
                DLG_318_LISTEDIT_FRNR.PropertyChanged -= DLG_318_LISTEDIT_FRNR_PropertyChanged;
                DLG_318_LISTBUTTON_LZNR.PropertyChanged -= DLG_318_LISTBUTTON_LZNR_PropertyChanged;
            }
            return close;
        }

        /// <summary>
        /// Returns early when the field already holds this code, so the backend gets dlg_char with
        /// id 28 only on a real change; for example, code 12 with the field holding "12" does
        /// nothing.
        /// </summary>
        private void update_WIP_CODE(int lancode)
        {
            if (lancode.ToString().Equals(DLG_318_EDIT_E_LAND.Value))
                return;

            DLG_318_EDIT_E_LAND.Value = lancode.ToString();
            CallBackend(DLG, (db, win) => db.dlg_char(win, 28));
        }

        /// <summary>
        /// Exactly one flag ends up true: DE requires PLZ, and any other country, or no country at
        /// all, requires PLZAUS.
        /// </summary>
        private void UpdatePlzRequiredFlags()
        {
            var isDe = this.SelectedCountry != null
                && this.SelectedCountry.LanIso.Equals("DE");

            this.IsPlzRequired = isDe;
            this.IsPlzAusRequired = !isDe;
        }

        /// <summary>
        /// Collects every failure before showing anything, so the user sees all the problems at
        /// once instead of one per attempt.
        /// </summary>
        public bool ModelHasErrors()
        {
            // Obtained from IoC on each call.
            var errorsAndWarnings = IoC.Get<IErrorsAndWarningsViewModel>();
            if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_NAME.Value))
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_NAME), "Der Name muss ausgefüllt werden."); }
            else if (DLG_318_EDIT_E_NAME.Value.Length > 255)
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_NAME), "Der Name darf maximal 255 Zeichen lang sein."); }

            if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_ORT.Value))
            { errorsAndWarnings.AddError("ORT", "Der ORT muss ausgefüllt werden."); }
            else if (DLG_318_EDIT_E_ORT.Value.Length > 255)
            { errorsAndWarnings.AddError("ORT", "Der Ort darf maximal 255 Zeichen lang sein."); }

            if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_LAND.Value))
            {
                errorsAndWarnings.AddError("Land", "Das Feld Land muss ausgefüllt werden.");
            }
            else
            {
                // The postcode rule follows the parsed land code, not SelectedCountry, and text
                // that does not parse skips both postcode checks.
                int landCode = 0;
                var canParse = int.TryParse(DLG_318_EDIT_E_LAND.Value, out landCode);
                if (canParse)
                {
                    var DEcountry = countryList.Where(x => x.LanIso == "DE").FirstOrDefault();
                    // When the list has no DE entry, the code compares against the fixed value 4.
                    int DECountryCode = DEcountry == null ? 4 : DEcountry.LanCode;
                    if (landCode == DECountryCode)
                    {
                        if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_PLZ.Value))
                        { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_PLZ), "Das Feld PLZ muss ausgefüllt werden."); }
                    }
                    else if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_PLZAUS.Value))
                    { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_PLZAUS), "Das Feld PLZ-AUSLAND muss ausgefüllt werden."); }
                }
            }

            // The user id is optional: an empty value passes; otherwise it must be 1 to 15
            // letters, digits, underscores or hyphens.
            if (!string.IsNullOrWhiteSpace(DLG_318_EDIT_E_NUTZERKENNUNG.Value) && !Regex.IsMatch(DLG_318_EDIT_E_NUTZERKENNUNG.Value, @"^[A-Za-z0-9_-]{1,15}$"))
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_NUTZERKENNUNG), "Die Nutzerkennung ist ungültig. Erlaubt sind 1 bis 15 alphanumerische Zeichen sowie Bindestrich (-) und Unterstrich (_)."); }

            if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_VORNAME.Value))
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_VORNAME), "Der Vorname muss ausgefüllt werden."); }
            else if (DLG_318_EDIT_E_VORNAME.Value.Length > 255)
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_VORNAME), "Der Vorname darf maximal 255 Zeichen lang sein."); }

            if (string.IsNullOrWhiteSpace(DLG_318_EDIT_E_NACHNAME.Value))
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_NACHNAME), "Der Nachname muss ausgefüllt werden."); }
            else if (DLG_318_EDIT_E_NACHNAME.Value.Length > 255)
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_NACHNAME), "Der Nachname darf maximal 255 Zeichen lang sein."); }

            if (string.IsNullOrEmpty(DLG_318_EDIT_E_EMAIL.Value) || !Regex.IsMatch(DLG_318_EDIT_E_EMAIL.Value, @"^(?=.{1,255}$)[^\s@]+@[^\s@]+\.[^\s@]+$"))
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_EMAIL), "Ungültiges E-Mail-Format: maximal 255 Zeichen, keine Leer- oder Trennzeichen erlaubt, Format muss X@X.X entsprechen."); }

            // The phone is optional. It allows up to 30 characters, an optional leading +, and
            // digit groups joined by a single space, /, (, ) or -. For example, +1 23/456 passes,
            // while 030--1 fails because a separator must be followed by digits.
            if (!string.IsNullOrEmpty(DLG_318_EDIT_E_PHONE.Value) && !Regex.IsMatch(DLG_318_EDIT_E_PHONE.Value, @"^(?=.{1,30}$)\+?[0-9]+(?:[ /()-][0-9]+)*$"))
            { errorsAndWarnings.AddError(nameof(DLG_318_EDIT_E_PHONE), "Ungültiges Telefonnummernformat: maximal 30 Zeichen, nur Ziffern erlaubt, optional mit führendem '+', gruppiert durch Leerzeichen, '/', '-', oder runde Klammern."); }

            // The list is shown whenever the collection holds any entry.
            if (!errorsAndWarnings.IsEmpty())
            {
                errorsAndWarnings.ShowModal();
            }

            // Combines the view model's own HasErrors with the errors collected above.
            return HasErrors || errorsAndWarnings.HasErrors();
        }
    }
}
