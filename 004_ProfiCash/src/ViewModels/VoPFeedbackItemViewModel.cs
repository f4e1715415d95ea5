/*
 * Fills the view state of two dialogs. VoPFeedbackItemViewModel turns one VoPResponse and a
 * VopMatch.Type into texts, colours, an icon and a grid of columns and rows held in VopResponses.
 * Summary types (MatchSummary, OptOut, Match) get count and sum rows, and the detail types get one
 * row per payment. CashManagementParameterViewModel mirrors backend dialog 252: each bound member
 * carries an Id, and each user action sends that Id to the backend through dlg_button. The
 * backend's "open_win_110" callback opens a print preview tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using Settings = DevExpress.Xpf.Editors.Settings;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.ViewModels;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered as transient, so each resolve gets its own instance with its own lazily built
    /// VopResponses grid.
    /// </summary>
    [IoCRegistration(typeof(IVoPFeedbackItemViewModel), IoCInstantiationType.Transient)]
    public class VoPFeedbackItemViewModel : IVoPFeedbackItemViewModel
    {
        /// <summary>
        /// Static, so each brush is looked up once for the type and then shared by every instance.
        /// </summary>
        private static readonly SolidColorBrush CloseMatchFG = ResourceHelper.GetResource<SolidColorBrush>("CloseMatchForegroundBrush");
        private static readonly SolidColorBrush CloseMatchBG = ResourceHelper.GetResource<SolidColorBrush>("CloseMatchBackgroundBrush");
        private static readonly SolidColorBrush NonMatchFG = ResourceHelper.GetResource<SolidColorBrush>("NonMatchForegroundBrush");
        private static readonly SolidColorBrush NonMatchBG = ResourceHelper.GetResource<SolidColorBrush>("NonMatchBackgroundBrush");
        private static readonly SolidColorBrush NotApplFG = ResourceHelper.GetResource<SolidColorBrush>("NotApplicableForegroundBrush");
        private static readonly SolidColorBrush NotApplBG = ResourceHelper.GetResource<SolidColorBrush>("NotApplicableBackgroundBrush");

        /// <summary>
        /// Relative icon paths. They are used as StatusImage for the header and as the icon of the
        /// matching summary rows.
        /// </summary>
        private const string CloseMatchIcon = "32px/button-error.png";
        private const  string NoMatchIcon = "32px/button-cancel.png";
        private const  string NotApplIcon = "32px/button-cancel_2.png";
        private const  string MatchIcon = "32px/button-ok.png";

        /// <summary>
        /// Backing field for VopResponses. It stays null until the property is first read.
        /// </summary>
        private VoPReponse vopResponse;

        public VoPFeedbackItemViewModel()
        {
            
        }

        public int Result { get; set; }
        public string JobDetailsText { get; set; } = string.Empty;
        public string ResponseText { get; set; } = string.Empty;
        public string ErrorText { get; set; } = string.Empty;
        public SolidColorBrush TextForegroundColor { get; set; }
        public SolidColorBrush TextBackgroundColor { get; set; }

        /// <summary>
        /// Created on first read. Every later fill method appends its columns and values to this
        /// same instance, so the grid keeps whatever earlier calls added.
        /// </summary>
        public VoPReponse VopResponses => vopResponse ?? ( vopResponse = new VoPReponse());
        public bool ShowVopResponses { get; set; }
        public string StatusImage { get; set; }

        /// <summary>
        /// Sets the headline and the type-specific look, then picks either the summary grid or the
        /// detail grid. For example, NoMatch sets the NoMatch error caption, the NonMatch brushes
        /// and button-cancel.png, takes ResponseText from legal_notice and fills the detail grid
        /// from noMatchList.
        /// </summary>
        public void InitFromModel(VoPResponse response, string headline, VopMatch.Type type)
        {
            JobDetailsText = headline;
            // Reset before the switch so that the += below never appends to text left over from an
            // earlier call.
            ErrorText = "";
            // A type missing from this switch keeps ErrorText empty and leaves the brushes and
            // StatusImage as they were.
            switch (type) {
                case VopMatch.Type.CloseMatch:
                    ErrorText  += Captions.VoP_CloseMatch_Error_Text;
                    TextBackgroundColor = CloseMatchBG;
                    TextForegroundColor = CloseMatchFG;
                    StatusImage = CloseMatchIcon;
                    break;

                case VopMatch.Type.NoMatch:
                    ErrorText += Captions.VoP_NoMatch_Error_Text;
                    TextBackgroundColor = NonMatchBG;
                    TextForegroundColor = NonMatchFG; 
                    StatusImage = NoMatchIcon;
                    break;

                case VopMatch.Type.NotApplicable:
                    ErrorText += Captions.VoP_NotApplicable_Error_Text;
                    TextBackgroundColor = NotApplBG;
                    TextForegroundColor = NotApplFG;
                    StatusImage = NotApplIcon;
                    break;

                // For these three types the header shows no icon and no error text. Both are set
                // to null rather than to an empty string.
                case VopMatch.Type.Match:
                case VopMatch.Type.OptOut:
                case VopMatch.Type.MatchSummary:
                    StatusImage = null;
                    ErrorText = null;
                    break;

            }
            // MatchSummary, OptOut and Match produce the count/sum summary grid; only CloseMatch,
            // NoMatch and NotApplicable reach the per-payment detail grid at the end.
            if (type == VopMatch.Type.MatchSummary)
            {
                // For MatchSummary the text is fixed and legal_notice is not read.
                ResponseText = "Auch wenn der Name des Zahlungsempfängers in der Überweisung mit dem Namen gemäß der Prüfung nahezu oder nicht übereinstimmt, können Sie den Auftrag autorisieren.";
                // The two fixed sentences are joined by the platform line break.
                ResponseText  += System.Environment.NewLine;
                ResponseText  += "Dies kann dazu führen, dass das Geld auf ein Zahlungskonto überwiesen wird, dessen Inhaber nicht der von Ihnen namentlich angegebene Zahlungsempfänger ist.";;
                FillDialogWithReponseSummary(response, type);
                return;
            }

            // OptOut takes its text from the legal notices filtered by its own code, but shows
            // only the total row in the grid.
            if (type == VopMatch.Type.OptOut)
            {
                ResponseText = FillResposeText(response.legal_notice, type);
                FillDialogWithReponseSummary(response, type);
                return;
            }

            // Match shows no notice text and gets the total row plus the match row.
            if (type == VopMatch.Type.Match )
            {
                ResponseText = string.Empty;
                FillDialogWithReponseSummary(response, type);
                return;
            }

            // Reached only for CloseMatch, NoMatch, NotApplicable or a type the switch above does
            // not list; any other type also reaches FillDialogWithReponse, which adds columns but
            // no rows.
            ResponseText = FillResposeText(response.legal_notice, type);
            // Adds the detail columns and copies the list that fits the type. ShowVopResponses is
            // set there.
            FillDialogWithReponse(response,type);
        }


        /// <summary>
        /// Keeps the notice lines that start with the type's code and drops their first five
        /// characters. Kept lines are joined with line breaks, so an empty or non-matching list
        /// gives an empty string.
        /// </summary>
        private string FillResposeText(List<string> legal_notice, VopMatch.Type type)
        {
            var code = VopMatch.Code(type);

            // Everything from index 5 onward is kept, so the first five characters of a hit are
            // dropped. A hit shorter than five characters would make Substring throw.
            var statusCodeHits = legal_notice.Where(x => x.StartsWith(code)).Select(s => s.Substring(5));
            return string.Join(System.Environment.NewLine, statusCodeHits);
        }



        /// <summary>
        /// Builds the three summary columns (text with icon, count, EUR sum), then adds a total row
        /// and the category rows that the type allows.
        /// </summary>
        private void FillDialogWithReponseSummary(VoPResponse response, VopMatch.Type type)
        {
            // The IconTextTemplate cell template shows each row's icon next to its text field.
            VopResponses.Columns.Add(new ColumnInfo()
            {
                MinWidth = 200,
                FieldName = "text",
                Header = "Rückmeldungen",
                CellTemplateKey = "IconTextTemplate"
            });
            VopResponses.Columns.Add(new ColumnInfo()
            {
                MinWidth = 200,
                FieldName = "count",
                Header = "Anzahl"
            });
            // decsum is shown with the EUR amount mask, right aligned. Its width is not fixed, so
            // the column can grow.
            VopResponses.Columns.Add(new ColumnInfo()
            {
                Header = "Summe",
                DisplayFormat = FormatStrings.AmountEurMask,
                MaskType = MaskType.Numeric,
                EditSettingsHorizontalAlignment = Settings.EditSettingsHorizontalAlignment.Right,
                FieldName = "decsum",
                MinWidth = 200,
                FixedWidth = false
            });

            // For these three artNo values the total row uses the SRZ variant of the caption.
            // Every other value uses the plain caption.
            if (response.artNo == 595 || response.artNo == 5952 || response.artNo == 597)
            {
                createSummaryEntry(Captions.VoP_MatchTitle_All_SRZ, response.numberTotal, response.sumTotal, null);
            }
            else  {
                createSummaryEntry(Captions.VoP_MatchTitle_All, response.numberTotal, response.sumTotal, null);
            }

            // OptOut shows only the total row; Match adds the match row; every other type adds
            // all four category rows.
            if (type != VopMatch.Type.OptOut)
            {
                createSummaryEntry(Captions.VoP_MatchTitle_Match, response.numberMatch, response.sumMatch, MatchIcon);
                if (type != VopMatch.Type.Match)
                {
                    createSummaryEntry(Captions.VoP_MatchTitle_NoMatch, response.numberNoMatch, response.sumNoMatch, NoMatchIcon);
                    createSummaryEntry(Captions.VoP_MatchTitle_CloseMatch, response.numberCloseMatch, response.sumCloseMatch, CloseMatchIcon);
                    createSummaryEntry(Captions.VoP_MatchTitle_NotApplicable, response.numberNotAppl, response.sumNotAppl, NotApplIcon);
                }
            }
        }

        /// <summary>
        /// Builds the detail columns for one category and fills one row per payment from that
        /// category's list.
        /// </summary>
        private void FillDialogWithReponse(VoPResponse response, VopMatch.Type type)
        {
            VopResponses.Columns.Add(new ColumnInfo()
            {
                MinWidth = 200,
                FieldName = "iban",
                Header = "IBAN"
            });
            VopResponses.Columns.Add(new ColumnInfo()
            {
                MinWidth = 200,
                FieldName = "name_in_order",
                Header = "Name in der Überweisung"
            });
            // Only CloseMatch adds the column with the name found by the check. Only NotApplicable
            // adds the status code column.
            if (type == VopMatch.Type.CloseMatch)
            {
                VopResponses.Columns.Add(new ColumnInfo()
                {
                    MinWidth = 280,
                    FieldName = "actual_name",
                    Header = "Richtiger Name gemäß Überprüfung"
                });
            }
            if (type == VopMatch.Type.NotApplicable)
            {
                VopResponses.Columns.Add(new ColumnInfo()
                {
                    MinWidth = 200,
                    FieldName = "reason_code",
                    Header = "Status-Code"
                });
            }
            // The amount column is added last, so it is always the rightmost column.
            VopResponses.Columns.Add(new ColumnInfo()
            {
                Header = "Betrag",
                DisplayFormat = FormatStrings.AmountEurMask,
                MaskType = MaskType.Numeric,
                EditSettingsHorizontalAlignment = Settings.EditSettingsHorizontalAlignment.Right,
                FieldName = "decsum",
                MinWidth = 200,
                FixedWidth = false
            });

            // Any type other than these three adds no rows, so ShowVopResponses ends up false
            // unless earlier calls left values behind.
            switch (type) {
                case VopMatch.Type.CloseMatch:
                    copyEntries(response.closeMatchList, type);
                    break;
                     
                case VopMatch.Type.NoMatch:
                    copyEntries(response.noMatchList, type);
                    break;
                     
                case VopMatch.Type.NotApplicable:
                    copyEntries(response.notApplList, type);
                    break; 
                     
            }
            // The grid is shown only if at least one value row exists.
            ShowVopResponses = VopResponses.Values.Count > 0;
        }

        /// <summary>
        /// Maps each payment to a grid row. creditor_name becomes name_in_order so it matches the
        /// column FieldName; the other fields keep their names.
        /// </summary>
        private void copyEntries(List<VoPMatchTxInfo> list, VopMatch.Type type) {
            foreach (var i in list)
            {
                // The row is filled field by field. icon, text and count are left unset, since the
                // detail columns do not read them.
                VoPReponseEntry entry = new VoPReponseEntry();
                    entry.iban = i.iban;
                    entry.name_in_order = i.creditor_name;
                    entry.actual_name = i.actual_name;
                    entry.reason_code = i.reasonCode;
                    entry.decsum = i.amount;
                    VopResponses.Values.Add(entry);
            }
            
        }

        /// <summary>
        /// Adds a summary row only for a count above zero. A response with numberNoMatch = 0, for
        /// example, gets no NoMatch row at all.
        /// </summary>
        private void createSummaryEntry(string text, int number, decimal sum, string iconpath) {
            if (number > 0) { 
                VopResponses.Values.Add( new VoPReponseEntry(){icon = iconpath, text = text, count = number, decsum = sum});
            }
        }

    }

    /// <summary>
    /// Each property below is a dialog member whose Id matches a control Id of backend dialog 252.
    /// Several handlers send these same Ids to dlg_button.
    /// </summary>
    [IoCRegistration(typeof(ICashManagementParameterViewModel), IoCInstantiationType.Transient)]
    public class CashManagementParameterViewModel : Base.BackendViewModel, ICashManagementParameterViewModel
    {
        /// <summary>
        /// Passed to every CallBackend call, so all backend traffic of this class goes to dialog
        /// 252.
        /// </summary>
        private const int DLG = 252;

        public CashManagementParameterViewModel() : base(Captions.RibbonButton_CashManagementParameter) { }

        private System.Windows.Input.ICommand overviewCommand;

        /// <summary>
        /// Built on first read. The execute check always returns true, so the command is never
        /// disabled.
        /// </summary>
        public System.Windows.Input.ICommand OverviewCommand => overviewCommand ??
          (overviewCommand = new DelegateCommand(DoOverview, () => { return true; }));

        private System.Windows.Input.ICommand checkButtonTargetAccountCommand;

        public System.Windows.Input.ICommand CheckButtonTargetAccountCommand => checkButtonTargetAccountCommand ??
            (checkButtonTargetAccountCommand = new DelegateCommand(() => DoCheckButtonTargetAccountCommand()));

        /// <summary>
        /// Id 4 is also the button number that DLG_252_LISTBUTTON_KONTO_PropertyChanged sends when
        /// a selection is made.
        /// </summary>
        public Base.SListMember DLG_252_LISTBUTTON_KONTO { get;  } = new Base.SListMember() { Id = 4 };
        public Base.EditSListMember DLG_252_LISTEDIT_KONTENGRUPPE {get;  } = new Base.EditSListMember() { Id = 7 };
        public Base.DecimalMember DLG_252_EDIT_SOCKEL_BETRAG { get; } = new Base.DecimalMember() { Id = 9, Visible = false };
        public Base.StringMember DLG_252_EDIT_SOCKEL_SH { get; } = new Base.StringMember() { Id = 10, Visible = false };
        public Base.CheckbuttonMember DLG_252_CHECKBOX_ZIEL { get; } = new Base.CheckbuttonMember() { Id = 17 };
        public Base.DecimalMember DLG_252_EDIT_SOCKEL_BETRAG_MAX { get; } = new Base.DecimalMember() { Id = 12, Visible = false };
        public Base.StringMember DLG_252_EDIT_SOCKEL_SH_MAX { get; }= new Base.StringMember() { Id = 13, Visible = false };
        public Base.DecimalMember DLG_252_EDIT_KREDIT_BETRAG { get; }= new Base.DecimalMember() { Id = 15 };
        public Base.StringMember DLG_252_EDIT_KREDIT_SH { get; }= new Base.StringMember() { Id = 16 };
        public Base.SListMember DLG_252_LISTBUTTON_TXTSCHL { get; }  = new Base.SListMember() { Id = 20 };
        public Base.CheckbuttonMember DLG_252_RADIOBUTTON_HBCI { get; } = new Base.CheckbuttonMember() { Id = 22 };
        public Base.CheckbuttonMember DLG_252_RADIOBUTTON_DFUE { get;  } = new Base.CheckbuttonMember() { Id = 23 };
        public Base.EditSListMember DLG_252_LISTEDIT_ZWECK { get; } = new Base.EditSListMember() { Id = 25 };
        /// <summary>
        /// The Default values are the captions shown on the buttons. Ids 1 and 2 are the numbers
        /// sent by ExecuteOkCommand and ExecuteCancelCommand.
        /// </summary>
        public Base.CaptionMember DLG_OK { get;  } = new Base.CaptionMember() { Id = 1, Default = Captions.SaveCaption };
        public Base.CaptionMember DLG_CANCEL {  get; } = new Base.CaptionMember() { Id = 2, Default = Captions.Quit };
        public Base.CaptionMember DLG_252_PUSHBUTTON_LISTE { get;  } = new Base.CaptionMember() { Id = 30, Default = Captions.CMP_Uebersicht };

        public Base.StringMember DLG_252_TEXT_1 { get; } = new Base.StringMember() { Id = 3 };
        public Base.CaptionMember DLG_252_GROUPBOX_21 { get; } = new Base.CaptionMember() { Id = 5, Default = string.Empty };
        public Base.StringMember DLG_252_TEXT_2 {get;  } = new Base.StringMember() { Id = 6 };
        public Base.StringMember DLG_252_TEXT_3 { get;} = new Base.StringMember() { Id = 8 };
        public Base.StringMember DLG_252_TEXT_31 { get; }= new Base.StringMember() { Id = 11 };
        public Base.StringMember DLG_252_TEXT_23 { get; } = new Base.StringMember() { Id = 14 };
        public Base.CaptionMember DLG_252_GROUPBOX_17 {get;  } = new Base.CaptionMember() { Id = 18, Default = string.Empty };
        public Base.StringMember DLG_252_TEXT_15 { get; }  = new Base.StringMember() { Id = 19 };
        public Base.StringMember DLG_252_TEXT_20 { get; } = new Base.StringMember() { Id = 21 };
        public Base.StringMember DLG_252_TEXT_28 { get; }  = new Base.StringMember() { Id = 24 };
        public Base.StringMember DLG_252_TEXT_14 { get;  } = new Base.StringMember() { Id = 26 };
        public Base.StringMember DLG_252_TEXT_26 { get;  } = new Base.StringMember() { Id = 27 };
        public Base.StringMember DLG_252_TEXT_34 { get;  } = new Base.StringMember() { Id = 28 };
        public Base.StringMember DLG_252_TEXT_29 { get; } = new Base.StringMember() { Id = 29 };

        /// <summary>
        /// True by default. ShowCashManagementDialog sets it to false.
        /// </summary>
        private bool cashManagementListAllowed = true;

        private bool isFixedAccount;

        private string kontoAlias = string.Empty;

        public bool CashManagementListAllowed { get => cashManagementListAllowed; set => cashManagementListAllowed = value; }

        public bool IsFixedAccount { get => isFixedAccount; set => isFixedAccount = value; }

        public string KontoAlias { get => kontoAlias; set => kontoAlias = value; }

        /// <summary>
        /// Opens the dialog for the given backend data with the list turned off and the account
        /// fixed. If creating the dialog throws DlgCreateException, nothing is shown and the
        /// exception is swallowed.
        /// </summary>
        public static void ShowCashManagementDialog(string data)
        {
            try
            {
                var dialogViewModel = new CashManagementParameterViewModel();
                dialogViewModel.InitFromModel(data);
                // Set after InitFromModel, so the values apply to the dialog after its backend
                // data has been loaded.
                dialogViewModel.CashManagementListAllowed = false;
                dialogViewModel.IsFixedAccount = true;

                // Read after InitFromModel, so the alias is the value that the backend call put
                // into the member.
                dialogViewModel.KontoAlias = dialogViewModel.DLG_252_LISTBUTTON_KONTO.Value;

                var navigation = IoC.Get<Interfaces.Services.Base.INavigationService>();
                // The dialog is shown through the navigation service resolved from IoC, with the
                // ribbon button caption as its title.
                navigation.ShowDialog(Captions.RibbonButton_CashManagementParameter, dialogViewModel);
            }
            catch (Base.DlgCreateException)
            {
                // Ignore
            }

        }

        /// <summary>
        /// The argument t is passed to the backend call, while the base class always receives an
        /// empty string.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            // The custom callback is registered before CallBackend runs, so it is in place before
            // the backend dialog is first called.
            RegisterCustomCallback(CustomCallback);
            CallBackend(DLG, (db, win) =>
            {
            }, t);

            // The handlers are attached only after CallBackend returns. Selection changes raised
            // while it runs are not forwarded to the backend.
            DLG_252_LISTBUTTON_KONTO.PropertyChanged += DLG_252_LISTBUTTON_KONTO_PropertyChanged;
            DLG_252_LISTBUTTON_TXTSCHL.PropertyChanged += DLG_252_LISTBUTTON_TXTSCHL_PropertyChanged;

        }

        /// <summary>
        /// Reacts only when SelectedItem changes to a non-null item. Clearing the selection sends
        /// nothing.
        /// </summary>
        private void DLG_252_LISTBUTTON_TXTSCHL_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem" && (sender as Base.SListMember).SelectedItem != null)
            {
                CallBackend(DLG, (db, win) =>
                {
                    // 20 is the Id of DLG_252_LISTBUTTON_TXTSCHL, so the backend handles it as a
                    // press of that control.
                    db.dlg_button(win, 20);
                });
            }
        }

        private void DLG_252_LISTBUTTON_KONTO_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem" && (sender as Base.SListMember).SelectedItem != null)
            {
                CallBackend(DLG, (db, win) =>
                {
                    // 4 is the Id of DLG_252_LISTBUTTON_KONTO.
                    db.dlg_button(win, 4);
                });
            }
        }

        /// <summary>
        /// Answers every backend callback with "0:". For "open_win_110" it first schedules a print
        /// preview tab, which opens only after this method has already returned.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            if (s == "open_win_110")
            {
                InvokeDelayed(() =>
                {
                    //select the opened print preview and set view correctly
                    try
                    {
                        // When no further tab may be shown, the callback does nothing and still
                        // answers "0:".
                        if (TabLimitHelper.CanDisplayTab)
                        {
                            const string sWinTitle = "Übersicht Cash Management Parameter";

                            // t carries a number that is turned into a native pointer. That
                            // pointer is read as a DOC structure and passed on to the preview
                            // Document.
                            var pData = new System.IntPtr(System.Convert.ToInt64(t));
                            var pDataStruct = System.Runtime.InteropServices.Marshal.PtrToStructure<ProfiCash.Common.Datatypes.DOC>(pData);

                            var document = new ProfiCash.ViewModels.Print.Document(pData, sWinTitle);

                            var rootVm = IoC.Get<Interfaces.ViewModels.Base.IMainWindowViewModel>();
                            // A new GUID string is passed as the key on each call. The display
                            // name is set through the tab title helper, and the Document is loaded
                            // into the view model.
                            rootVm.SelectAndAddViewModelIfNotExists<Interfaces.ViewModels.Print.IPdfPrintPreviewViewModel>(
                                (vm) => vm.DisplayName = TabLimitHelper.GetTabTitle(null, sWinTitle), (vm, exists) => vm.LoadData(document), System.Guid.NewGuid().ToString()
                            );

                        }
                    }
                    catch (Base.DlgCreateException)
                    {
                        // Ignore
                    }
                });
            }

            return "0:";
        }

        /// <summary>
        /// 30 is the Id of DLG_252_PUSHBUTTON_LISTE. The overview the backend produces comes back
        /// through the "open_win_110" callback.
        /// </summary>
        private void DoOverview()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 30);
            });
        }

        /// <summary>
        /// Sends button 1 to the backend and does not close the view here.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 1);
            });
        }

        /// <summary>
        /// Sends button 2 first and then closes the view locally, so the backend is told before the
        /// view goes away.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 2);
            });

            Close();
        }

        /// <summary>
        /// 17 is the Id of DLG_252_CHECKBOX_ZIEL, so toggling the checkbox is reported to the
        /// backend as a press of that control.
        /// </summary>
        private void DoCheckButtonTargetAccountCommand()
        {
            int returnValue = 0;

            returnValue =  CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 17);
            });
        }
    }

    /// <summary>
    /// Plain holder for a job number and an isHbci flag, with public fields and no logic.
    /// </summary>
    public class NonVopJob {
        public int jobNum;
        public bool isHbci;
    }
}
