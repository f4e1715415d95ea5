/*
 * A view model mirrors backend dialog 326: four list buttons hold the month and year for a start
 * and an end, a table lists records, and buttons activate, deactivate or edit the selected rows.
 * FromDate and ToDate are DateTime views of those list buttons. Setting either one writes back
 * zero-padded text and presses the backend display button once, moving the other date when the
 * range would be reversed. InitFromModel must run first: it creates the dialog, which throws
 * unless the backend returns 1, and then reads the initial dates from the lists. Export either
 * builds XML locally from the service data or leaves it to backend button 1, depending on a
 * configuration value.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(Interfaces.ViewModels.IDataReportingGridViewModel), IoCInstantiationType.New)]
    public class DataReportingGridViewModel : BackendViewModel, Interfaces.ViewModels.IDataReportingGridViewModel
    {
        /// <summary>
        /// Every backend call in this class goes to this dialog number.
        /// </summary>
        private const    Int32    DLG = 326;
        /// <summary>
        /// These two flags guard the mutual update between FromDate and ToDate. Each is true only
        /// while its own setter is pushing the other date, so the inner setter skips its backend
        /// button press.
        /// </summary>
        private       Boolean  fromDateChanged;
        private       Boolean  toDateChanged;
        /// <summary>
        /// These four cached bounds are filled on the first read of their properties and never
        /// reset afterwards.
        /// </summary>
        private       DateTime? minFromDate;
        private       DateTime? maxFromDate;
        private       DateTime? minToDate;
        private       DateTime? maxToDate;
        private       DateTime? fromDate;
        private       DateTime? toDate;
        public DateTime? MinFromDate
        {
            get
            {
                // The lists must be non-empty and hold numeric text, because ElementAt(0) and
                // Int32.Parse throw otherwise. For example, a first month of "01" and a first year
                // of "2020" give 1 January 2020.
                if (!minFromDate.HasValue)
                {
                    var minMonth  = Int32.Parse( WIN_326_LISTBUTTON_MONAT_VON.AsEnumerable.ElementAt(0) );
                    var minYear   = Int32.Parse( WIN_326_LISTBUTTON_JAHR_VON.AsEnumerable.ElementAt(0) );
                    minFromDate = new DateTime(minYear, minMonth, 1);
                }
                return minFromDate;
            }
        }

        public DateTime? MaxFromDate
        {
            get
            {
                // Last() of the month list is paired with Last() of the year list. With months
                // "01" to "12" and years "2020" to "2024", the result is 1 December 2024.
                if (!maxFromDate.HasValue)
                {
                    var maxMonth    = Int32.Parse( WIN_326_LISTBUTTON_MONAT_VON.AsEnumerable.Last() );
                    var maxYear     = Int32.Parse( WIN_326_LISTBUTTON_JAHR_VON.AsEnumerable.Last() );
                    maxFromDate = new DateTime(maxYear, maxMonth, 1);
                }
                return maxFromDate;
            }
        }

        public DateTime? MinToDate
        {
            get
            {
                // This works like MinFromDate but reads the two lists for the end of the range.
                if (!minToDate.HasValue)
                {
                    var minMonth  = Int32.Parse( WIN_326_LISTBUTTON_MONAT_BIS.AsEnumerable.ElementAt(0) );
                    var minYear   = Int32.Parse( WIN_326_LISTBUTTON_JAHR_BIS.AsEnumerable.ElementAt(0) );
                    minToDate = new DateTime(minYear, minMonth, 1);
                }
                return minToDate;
            }
        }

        public DateTime? MaxToDate
        {
            get
            {
                // This works like MaxFromDate but reads the two lists for the end of the range.
                if (!maxToDate.HasValue)
                {
                    var maxMonth    = Int32.Parse( WIN_326_LISTBUTTON_MONAT_BIS.AsEnumerable.Last() );
                    var maxYear     = Int32.Parse( WIN_326_LISTBUTTON_JAHR_BIS.AsEnumerable.Last() );
                    maxToDate = new DateTime(maxYear, maxMonth, 1);
                }
                return maxToDate;
            }
        }

        public DateTime? FromDate
        {
            get => fromDate;
            set
            {
                Set(ref fromDate, value);
                // Take FromDate set to May 2024 while ToDate is March 2024. With fromDateChanged
                // set, the ToDate setter moves ToDate to May, writes its own lists and skips the
                // backend press. Control then comes back here, the start lists are written and the
                // display button is pressed exactly once.
                if (IsFromDateAfterToDate())
                {
                    // Change ToDate too
                    fromDateChanged = true;
                    ToDate = FromDate;
                    fromDateChanged = false;
                }
                // Both lists hold zero-padded text, so month 3 becomes "03" and year 999 becomes
                // "0999".
                WIN_326_LISTBUTTON_MONAT_VON.SelectedItem = value.Value.Month.ToString().PadLeft(2, '0');
                WIN_326_LISTBUTTON_JAHR_VON.SelectedItem  = value.Value.Year.ToString().PadLeft(4, '0');
                // This condition is false only while ToDate's setter is moving FromDate, in which
                // case ToDate's own setter makes the press instead.
                if (!toDateChanged)
                {
                    PressBackendButton(WIN_326_PUSHBUTTON_ANZEIGEN.Id);
                }
            }
        }

        public DateTime? ToDate
        {
            get => toDate;
            set
            {
                Set(ref toDate, value);
                // This mirrors FromDate: a ToDate earlier than FromDate pulls FromDate down to the
                // same value.
                if (IsFromDateAfterToDate())
                {
                    // Change FromDate too
                    toDateChanged = true;
                    FromDate = ToDate;
                    toDateChanged = false;
                }
                WIN_326_LISTBUTTON_MONAT_BIS.SelectedItem = value.Value.Month.ToString().PadLeft(2, '0');
                WIN_326_LISTBUTTON_JAHR_BIS.SelectedItem  = value.Value.Year.ToString().PadLeft(4, '0');
                // This condition is false only while FromDate's setter is moving ToDate, so a
                // single change leads to one press of the display button.
                if (!fromDateChanged)
                {
                    PressBackendButton(WIN_326_PUSHBUTTON_ANZEIGEN.Id);
                }
            }
        }

        private Boolean IsFromDateAfterToDate()
        {
            // The check compares only the date part and is false when either date is null, so
            // equal dates count as a valid range.
            return FromDate.HasValue && ToDate.HasValue && FromDate.Value.Date > ToDate.Value.Date;
        }

        private ICommand activateCommand;
        /// <summary>
        /// Activate, deactivate and the edit command can run only while IsItemsSelected is true,
        /// and each of them sends the Id of its own button.
        /// </summary>
        public ICommand ActivateCommand => activateCommand ??
                                           (activateCommand = new DelegateCommand(() => PressBackendButton(WIN_326_PUSHBUTTON_ACTIVE.Id), IsItemsSelected));

        private ICommand deactivateCommand;
        public ICommand DeactivateCommand => deactivateCommand ??
                                             (deactivateCommand = new DelegateCommand(() => PressBackendButton(WIN_326_PUSHBUTTON_NOT_ACTIVE.Id), IsItemsSelected));

        private ICommand medaCommand;
        public ICommand MedaCommand =>
                medaCommand ?? (medaCommand = new DelegateCommand(() => PressBackendButton(WIN_326_PUSHBUTTON_MEDA.Id), IsItemsSelected));

        private ICommand amsFileCommand;
        /// <summary>
        /// Creating the file is allowed only while the backend has button 1 enabled, but ExportData
        /// can take a path that does not use that button.
        /// </summary>
        public ICommand AmsFileCommand =>
                amsFileCommand ?? (amsFileCommand = new DelegateCommand(ExportData, () => WIN_326_PUSHBUTTON_DATEI.Enabled));

        private ICommand medaFolderCommand;
        /// <summary>
        /// No can-execute predicate is given, so this command is never disabled by the view model.
        /// </summary>
        public ICommand MedaFolderCommand =>
                medaFolderCommand ?? (medaFolderCommand = new DelegateCommand(ShowFolderDialog));

        private void ShowFolderDialog()
        {
            // The folder text is overwritten only when a folder comes back. A null or empty
            // result, such as a cancelled dialog, leaves it unchanged.
            var folder = ShowFolderBrowserDialog(WIN_326_EDIT_VERZEICHNIS.Value, Captions.DataReporting_AmsFileFolder);
            if (!String.IsNullOrEmpty(folder))
            {
                WIN_326_EDIT_VERZEICHNIS.Value = folder;
            }
        }

        private String ShowFolderBrowserDialog(String startPath, String description)
        {
            var mainWindowsViewModel = IoC.Get<Interfaces.ViewModels.Base.IMainWindowViewModel>();
            // The call returns null when the container has no main window view model.
            return mainWindowsViewModel?.ShowFolderBrowserDialog(startPath, description);
        }
        /// <summary>
        /// Backend button 2 is pressed before the view closes, so the backend sees the cancel while
        /// the view still exists.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            PressBackendButton(2);
            Close();
        }

        /// <summary>
        /// The member Ids are the control numbers within dialog 326, and the command methods send
        /// them to the backend as button ids.
        /// </summary>
        public CaptionMember WIN_326_PUSHBUTTON_DATEI { get; } = new CaptionMember
                                                                 {
                                                                     Id      = 1,
                                                                     Default = Captions.DataReporting_CreateAmsFile
                                                                 };
        public StringMember WIN_326_TEXT_53 { get; } = new StringMember
                                                       {
                                                           Id = 3
                                                       };
        /// <summary>
        /// The _VON lists hold the start month and year. FromDate reads and writes them, and so do
        /// MinFromDate and MaxFromDate.
        /// </summary>
        public SListMember WIN_326_LISTBUTTON_MONAT_VON { get; } = new SListMember
                                                                   {
                                                                       Id = 4
                                                                   };
        public SListMember WIN_326_LISTBUTTON_JAHR_VON { get; } = new SListMember
                                                                  {
                                                                      Id = 5
                                                                  };
        public StringMember WIN_326_TEXT_58 { get; } = new StringMember
                                                       {
                                                           Id = 6
                                                       };
        public SListMember WIN_326_LISTBUTTON_JAHR_BIS { get; } = new SListMember
                                                                  {
                                                                      Id = 7
                                                                  };
        public SListMember WIN_326_LISTBUTTON_MONAT_BIS { get; } = new SListMember
                                                                   {
                                                                       Id = 8
                                                                   };
        /// <summary>
        /// Pressing this button, Id 9, is how each change of FromDate or ToDate reaches the
        /// backend.
        /// </summary>
        public CaptionMember WIN_326_PUSHBUTTON_ANZEIGEN { get; } = new CaptionMember
                                                                    {
                                                                        Id      = 9,
                                                                        Default = Captions.DataReporting_Show
                                                                    };

        public CaptionMember WIN_326_PUSHBUTTON_NOT_ACTIVE { get; } = new CaptionMember
                                                                      {
                                                                          Id      = 10,
                                                                          Default = Captions.DataReporting_Deactivate
                                                                      };

        public CaptionMember WIN_326_PUSHBUTTON_ACTIVE { get; } = new CaptionMember
                                                                  {
                                                                      Id      = 11,
                                                                      Default = Captions.DataReporting_Activate
                                                                  };

        public CaptionMember WIN_326_GROUPBOX_TABLE { get; } = new CaptionMember
                                                               {
                                                                   Id      = 12,
                                                                   Default = String.Empty
                                                               };

        /// <summary>
        /// Its selection drives IsItemsSelected, and its column number 1 gets the date mask.
        /// </summary>
        public TableMember WIN_326_CUSTOM_TABLE { get; } = new TableMember
                                                           {
                                                               Id = 13
                                                           };

        public StringMember WIN_326_TEXT_67 { get; } = new StringMember
                                                       {
                                                           Id = 14
                                                       };
        public StringMember WIN_326_EDIT_VERZEICHNIS { get; } = new StringMember
                                                                {
                                                                    Id = 15
                                                                };

        public CaptionMember WIN_326_PUSHBUTTON_VERZEICHNIS { get; } = new CaptionMember
                                                                       {
                                                                           Id      = 16,
                                                                           Default = String.Empty
                                                                       };

        public CaptionMember WIN_326_PUSHBUTTON_MEDA { get; } = new CaptionMember
                                                                {
                                                                    Id      = 17,
                                                                    Default = Captions.DataReporting_EditReportingData
                                                                };

        /// <summary>
        /// When no title is passed, the caption for the ribbon button is used instead.
        /// </summary>
        public DataReportingGridViewModel(String title = null) : base(title ?? Captions.RibbonButton_InternationalRegistrationFileCreate)
        {
            WIN_326_CUSTOM_TABLE.ColumnInfoAdded += WIN_326_CUSTOM_TABLE_ColumnInfoAdded;
        }

        /// <summary>
        /// Only column number 1 changes; every other column keeps the info the table built.
        /// </summary>
        private void WIN_326_CUSTOM_TABLE_ColumnInfoAdded(Object sender, GenericTableMember.ColumnInfoAddedEventArgs e)
        {
            // Column 1 -> Date field
            if (e.ColumnNumber == 1)
            {
                e.NewColumnInfo.Mask = FormatStrings.DateMask;
                e.NewColumnInfo.MaskType = MaskType.DateTimeAdvancingCaret;
            }
        }

        private Boolean IsItemsSelected()
        {
            // A single selected row or a non-empty multi-selection is enough.
            return WIN_326_CUSTOM_TABLE.SelectedValue != null || WIN_326_CUSTOM_TABLE.SelectedValues.Count > 0;
        }

        /// <summary>
        /// The order matters: the dialog is created and the callback registered before the list
        /// buttons' SelectedItem values are parsed.
        /// </summary>
        public override void InitFromModel(String t = "")
        {
            base.InitFromModel();
            CreateDialog(t);
            RegisterCustomCallback(CustomCallback);

            var minMonth  = Int32.Parse( WIN_326_LISTBUTTON_MONAT_VON.SelectedItem );
            var minYear   = Int32.Parse( WIN_326_LISTBUTTON_JAHR_VON.SelectedItem );
            // The backing fields are written directly and not through the properties. This avoids
            // moving the other date, writing back to the lists and pressing the display button
            // during setup, while RaisePropertyChanged still updates any bindings.
            fromDate = new DateTime(minYear, minMonth, 1);
            RaisePropertyChanged(nameof(FromDate));

            var maxMonth  = Int32.Parse( WIN_326_LISTBUTTON_MONAT_BIS.SelectedItem) ;
            var maxYear   = Int32.Parse( WIN_326_LISTBUTTON_JAHR_BIS.SelectedItem );
            toDate = new DateTime(maxYear, maxMonth, 1);
            RaisePropertyChanged(nameof(ToDate));
        }

        private void CreateDialog(String t = "")
        {
            // The empty action means only CallBackend's own handling of the dialog runs. Its
            // return value is what decides success.
            var result = CallBackend(DLG, (db, win) => { }, t, false);
            // ReSharper disable ConvertIfStatementToSwitchStatement
            if (result != 1)
            {
                throw new DlgCreateException(0);
            }
            // ReSharper restore ConvertIfStatementToSwitchStatement
        }

        private String CustomCallback(String s, String data)
        {
            // Only the request "open_dlg_319" does anything: it builds an input view model from
            // the container, initialises it with the backend data and shows it through the main
            // window.
            if (s == "open_dlg_319")
            {
                var dlg = IoC.Get<Interfaces.ViewModels.IDataReportingInputViewModel>();
                dlg.InitFromModel(data);
                IoC.Get<Interfaces.ViewModels.Base.IMainWindowViewModel>()
                   .ShowDialog(Captions.DataReporting_UebersichtMeldedaten, dlg);
            }

            // The same reply "0:" is sent for every request, whether it was handled or not.
            return "0:";
        }

        private Int32 PressBackendButton(Int32 buttonId)
        {
            // rc stays 0 unless CallBackend runs the lambda, which assigns it the result of
            // dlg_button.
            var rc = 0;
            CallBackend(DLG, (db, win) => rc = db.dlg_button(win, buttonId));
            return rc;
        }
        private void ExportData()
        {
            // The value is read from the INI section of the PcDatabase configuration. Exactly 1
            // means the XML is built locally, and any other value sends the export to backend
            // button 1.
            var xmlExport = IoC.Get<Interfaces.Services.IConfigurationService>().GetValue<Int32>("XML_Format_exportiert", "INI", Interfaces.Services.ConfigFile.PcDatabase);

            // ReSharper disable once ConvertIfStatementToSwitchExpression
            if (xmlExport == 1)
            {
                GenerateXML();
            }
            else
            {
                PressBackendButton(WIN_326_PUSHBUTTON_DATEI.Id);
            }
        }

        private void GenerateXML()
        {
            // The service is resolved before the checks, but it is used only after both have
            // passed.
            var dataReportingService = IoC.Get<Interfaces.Services.IDataReportingService>();

            // With no start date there is nothing to filter on, so the method returns without any
            // message.
            if (!FromDate.HasValue)
            {
                return;
            }

            // An empty folder also ends the export silently.
            if (String.IsNullOrEmpty(WIN_326_EDIT_VERZEICHNIS.Value))
            {
                return;
            }

            // The window runs from FromDate to one month later; the start is inclusive and the end
            // exclusive. For example, 1 March 2024 gives 1 March up to 1 April 2024, so bookings
            // dated 1 April fall into the next month. ToDate is not used here.
            var CalculatedToDate = FromDate.Value.AddMonths(1);

            var list = dataReportingService.GetAll().ToList();
            // Records are kept when their Buchdatum lies inside the one-month window.
            var list_refiltered = dataReportingService.GetAll().Where(x => x.Buchdatum >= FromDate && x.Buchdatum < CalculatedToDate).ToList();
            var filterTest = list_refiltered.Any() ? list_refiltered.First() : null;

            var helper = new MeldedatenExportHelper();

            // The filtered records are written under the name "meldedaten" into the folder held in
            // WIN_326_EDIT_VERZEICHNIS, and the returned path decides whether the message box is
            // shown.
            var xmlPath = helper.CreateXMLFile("meldedaten", list_refiltered, WIN_326_EDIT_VERZEICHNIS.Value);
            if (String.IsNullOrEmpty(xmlPath))
            {
                var mainWindowsViewModel = IoC.Get<Interfaces.ViewModels.Base.IMainWindowViewModel>();
                mainWindowsViewModel.ShowMessageBoxOk("Export beendet!");
            }
        }
    }
}
