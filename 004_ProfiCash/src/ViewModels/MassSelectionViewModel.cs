/*
 * Runs a backend dialog through members whose Id values name each control to the backend.
 * InitFromModel packs the tag into a DOC_D115_DAT block in unmanaged memory and passes its address
 * as decimal text to InitFromDocD115DatPtr. That method reads the tag, sets the title and runs
 * dlg_init. It then turns legacy date strings into DateTime properties, subscribes to member
 * changes and builds the sorted radio button list. From then on, member changes go to the backend
 * as dlg_button or dlg_char calls carrying the member's Id. OK writes the dates back, sends Id 1
 * and closes on result 2; Close frees the block, and closing raises list notifications chosen by
 * the tag.
 */
using ProfiCash.Converters;
using System.Collections.Generic;
using System.ComponentModel;

using System.Resources;

using ProfiCash.ViewModels.Base;

using System.Windows.Input;

using System;

using System.Runtime.InteropServices;

using System.Linq;
using System.Threading.Tasks;

using ProfiCash.Common.Datatypes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Common.Attributes;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels;
using Caliburn.Micro;
using ProfiCash.Interfaces.Common;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IMassSelectionViewModel), IoCInstantiationType.Factory)]
    public class MassSelectionViewModel : BackendViewModel, IMassSelectionViewModel
    {
        /// <summary>
        /// Dialog number passed as the first argument of every CallBackend call in this class.
        /// </summary>
        private const int DLG = 115;
        /// <summary>
        /// Each command is created by its property on first read and then reused.
        /// </summary>
        private ICommand katBtnCommand, graphikBtnCommand, fileBtnCommand;
        /// <summary>
        /// DateTime copies of the four legacy date strings; DateTime.MinValue marks a date whose
        /// picker button was not visible at init.
        /// </summary>
        private DateTime localEditVon, localEditBis, localEditVonDate, localEditBisDate;
        /// <summary>
        /// Backing field for RadiobuttonList, created on first read.
        /// </summary>
        private ObservableRangeCollection<MassSelectionListItem> radiobuttonList;
        private MassSelectionListItem selectedRadiobutton;

        /// <summary>
        /// Holds only the six selection radio buttons, which SelectedRadiobutton walks to set
        /// exactly one checked; the format buttons C52 to C53_8 are not in it.
        /// </summary>
        private readonly List<CheckbuttonMember> radiobuttons = new List<CheckbuttonMember>();

        private bool statusoutputHeaderVisible;
        /// <summary>
        /// The five status captions; StatusoutputHeaderVisible is true while any of them is
        /// visible.
        /// </summary>
        private readonly List<Member> statuscontrols = new List<Member>();

        /// <summary>
        /// The backend tag as decimal text, set by InitFromDocD115DatPtr; it picks the title
        /// resource and the notifications sent by FireChangedEvents.
        /// </summary>
        private string dlgTag;
        /// <summary>
        /// Unmanaged block allocated by InitFromModel and freed in Close; it stays IntPtr.Zero when
        /// InitFromDocD115DatPtr is called directly.
        /// </summary>
        private IntPtr docPtr;
        /// <summary>
        /// Managed copy of the struct built in InitFromModel; DLG_CANCEL reads its tag, which is 0
        /// if InitFromModel never ran.
        /// </summary>
        private DOC_D115_DAT doc;
        /// <summary>
        /// Starts false, so OK calls the backend on the calling thread until TriggerOkCommand has
        /// run once and set it true.
        /// </summary>
        private bool executeOkCommandAsync;

        public CaptionMember DLG_115_GROUPBOX_29 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_1 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_2 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_3 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_4 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_5 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_6 { get; }
        public CaptionMember DLG_115_GROUPBOX_145 { get; }
        public SListTableMember DLG_115_LBOX_AKTO { get; }
        public CaptionMember DLG_115_TEXT_GRUPPIERT { get; }
        public SListMember DLG_115_LISTBUTTON_GRUPPIERT { get; }
        public CaptionMember DLG_115_TEXT_143 { get; }
        public SListMember DLG_115_LISTBUTTON_KONTO_KAT { get; }
        public CaptionMember DLG_115_TEXT_VON { get; }
        public StringMember DLG_115_EDIT_VON { get; }
        public CaptionMember DLG_115_PUSHBUTTON_VONDAT { get; }
        public StringMember DLG_115_EDIT_VON_DATUM { get; }
        public CaptionMember DLG_115_PUSHBUTTON_DATUM_VON { get; }
        public StringMember DLG_115_EDIT_VON_BETRAG { get; }
        public StringMember DLG_115_EDIT_VON_SH { get; }
        public CaptionMember DLG_115_TEXT_BIS { get; }
        public StringMember DLG_115_EDIT_BIS { get; }
        public CaptionMember DLG_115_PUSHBUTTON_BISDAT { get; }
        public StringMember DLG_115_EDIT_BIS_DATUM { get; }
        public CaptionMember DLG_115_PUSHBUTTON_DATUM_BIS { get; }
        public StringMember DLG_115_EDIT_BIS_BETRAG { get; }
        public StringMember DLG_115_EDIT_BIS_SH { get; }
        public CaptionMember DLG_115_TEXT_SUCHTEXT { get; }
        public EditSListMember DLG_115_LISTEDIT_SUCHTEXT { get; }
        public CaptionMember DLG_115_GROUPBOX_FORMAT { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_C52 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_C53 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_C52_8 { get; }
        public CheckbuttonMember DLG_115_RADIOBUTTON_C53_8 { get; }
        public CheckbuttonMember DLG_115_CHECKBOX_KAT { get; }
        public CheckbuttonMember DLG_115_CHECKBOX_MIT_SLD { get; }
        public CheckbuttonMember DLG_115_CHECKBOX_MIT_SPLIT { get; }
        public CheckbuttonMember DLG_115_CHECKBOX_MANBU { get; }
        public CaptionMember DLG_115_PUSHBUTTON_KAT { get; }
        public CaptionMember DLG_115_PUSHBUTTON_GRAPHIK { get; }
        public CheckbuttonMember DLG_115_CHECKBOX_SCHLIESSEN { get; }
        public CaptionMember DLG_115_PUSHBUTTON_DATEI { get; }
        public StringMember DLG_115_EDIT_DATEI { get; }
        public CaptionMember DLG_115_TEXT_GEF { get; }
        public CaptionMember DLG_115_TEXT_ANZ { get; }
        public CaptionMember DLG_115_TEXT_GEL { get; }
        public CaptionMember DLG_115_TEXT_READ { get; }
        public CaptionMember DLG_115_TEXT_BETRAG { get; }
        public CaptionMember DLG_115_PUSHBUTTON_WKZ { get; }
        public CaptionMember DLG_115_PUSHBUTTON_LISTE { get; }

        /// <summary>
        /// Ids 1 (the list button, sent by OK), 2, 14, 30, 42, 43 and 46 are the ones this class
        /// sends to the backend; the other controls are numbered in declaration order around them.
        /// </summary>
        public MassSelectionViewModel() : base(string.Empty)
        {
            DLG_115_GROUPBOX_29 = new CaptionMember { Id = 31 };
            DLG_115_RADIOBUTTON_1 = new CheckbuttonMember { Id = 3 };
            DLG_115_RADIOBUTTON_2 = new CheckbuttonMember { Id = 4 };
            DLG_115_RADIOBUTTON_3 = new CheckbuttonMember { Id = 5 };
            DLG_115_RADIOBUTTON_4 = new CheckbuttonMember { Id = 6 };
            DLG_115_RADIOBUTTON_5 = new CheckbuttonMember { Id = 7 };
            DLG_115_RADIOBUTTON_6 = new CheckbuttonMember { Id = 8 };
            DLG_115_GROUPBOX_145 = new CaptionMember { Id = 9 };
            DLG_115_LBOX_AKTO = new SListTableMember { Id = 10 };
            DLG_115_TEXT_GRUPPIERT = new CaptionMember { Id = 11 };
            DLG_115_LISTBUTTON_GRUPPIERT = new SListMember { Id = 12 };
            DLG_115_TEXT_143 = new CaptionMember { Id = 13 };
            DLG_115_LISTBUTTON_KONTO_KAT = new SListMember { Id = 14 };
            DLG_115_TEXT_VON = new CaptionMember { Id = 15 };
            DLG_115_EDIT_VON = new StringMember { Id = 16 };
            DLG_115_PUSHBUTTON_VONDAT = new CaptionMember { Id = 17 };
            DLG_115_EDIT_VON_DATUM = new StringMember { Id = 18 };
            DLG_115_PUSHBUTTON_DATUM_VON = new CaptionMember { Id = 19 };
            DLG_115_EDIT_VON_BETRAG = new StringMember { Id = 20 };
            DLG_115_EDIT_VON_SH = new StringMember { Id = 21 };
            DLG_115_TEXT_BIS = new CaptionMember { Id = 22 };
            DLG_115_EDIT_BIS = new StringMember { Id = 23 };
            DLG_115_PUSHBUTTON_BISDAT = new CaptionMember { Id = 24 };
            DLG_115_EDIT_BIS_DATUM = new StringMember { Id = 25 };
            DLG_115_PUSHBUTTON_DATUM_BIS = new CaptionMember { Id = 26 };
            DLG_115_EDIT_BIS_BETRAG = new StringMember { Id = 27 };
            DLG_115_EDIT_BIS_SH = new StringMember { Id = 28 };
            DLG_115_TEXT_SUCHTEXT = new CaptionMember { Id = 29 };
            DLG_115_LISTEDIT_SUCHTEXT = new EditSListMember { Id = 30 };
            DLG_115_GROUPBOX_FORMAT = new CaptionMember { Id = 33 };
            DLG_115_RADIOBUTTON_C52 = new CheckbuttonMember { Id = 34 };
            DLG_115_RADIOBUTTON_C53 = new CheckbuttonMember { Id = 35 };
            DLG_115_RADIOBUTTON_C52_8 = new CheckbuttonMember { Id = 36 };
            DLG_115_RADIOBUTTON_C53_8 = new CheckbuttonMember { Id = 37 };
            DLG_115_CHECKBOX_KAT = new CheckbuttonMember { Id = 38 };
            DLG_115_CHECKBOX_MIT_SLD = new CheckbuttonMember { Id = 39 };
            DLG_115_CHECKBOX_MIT_SPLIT = new CheckbuttonMember { Id = 40 };
            DLG_115_CHECKBOX_MANBU = new CheckbuttonMember { Id = 41 };
            DLG_115_PUSHBUTTON_KAT = new CaptionMember { Id = 42 };
            DLG_115_PUSHBUTTON_GRAPHIK = new CaptionMember { Id = 43 };
            DLG_115_CHECKBOX_SCHLIESSEN = new CheckbuttonMember { Id = 45 };
            DLG_115_PUSHBUTTON_DATEI = new CaptionMember { Id = 46 };
            DLG_115_EDIT_DATEI = new StringMember { Id = 47 };
            DLG_115_TEXT_GEF = new CaptionMember { Id = 48 };
            DLG_115_TEXT_ANZ = new CaptionMember { Id = 49 };
            DLG_115_TEXT_GEL = new CaptionMember { Id = 50 };
            DLG_115_TEXT_READ = new CaptionMember { Id = 51 };
            DLG_115_TEXT_BETRAG = new CaptionMember { Id = 52 };
            DLG_115_PUSHBUTTON_WKZ = new CaptionMember { Id = 53 };
            DLG_115_PUSHBUTTON_LISTE = new CaptionMember { Id = 1 };

            // The selection radio buttons form the list the view offers; the file format buttons
            // are a group of their own.
            radiobuttons.AddRange(new[] { DLG_115_RADIOBUTTON_1, DLG_115_RADIOBUTTON_2, DLG_115_RADIOBUTTON_3, DLG_115_RADIOBUTTON_4, DLG_115_RADIOBUTTON_5, DLG_115_RADIOBUTTON_6 });
            statuscontrols.AddRange(new Member[] { DLG_115_TEXT_GEF, DLG_115_TEXT_ANZ, DLG_115_TEXT_GEL, DLG_115_TEXT_READ, DLG_115_TEXT_BETRAG });
        }

        /// <summary>
        /// Each read builds a new member with Id 2, the id ExecuteCancelCommand sends; only its
        /// caption depends on the tag.
        /// </summary>
        public CaptionMember DLG_CANCEL
        {
            get
            {
                if (doc.tag == 1118
                    || doc.tag == 1119
                    || doc.tag == 1238
                    || doc.tag == 1284)
                {
                    // 1118, 1119, 1238, 1284: Caption fuer Cancel-Button aendern

                    return new CaptionMember { Id = 2, Default = Captions.CloseCaption };
                }

                // Every other tag, including 0 before InitFromModel has run, gets this caption.
                return new CaptionMember { Id = 2, Default = Captions.MassSelection_CloseCaption };
            }
        }

        public ICommand KatBtnCommand
        {
            get
            {
                // Can execute only while DLG_115_PUSHBUTTON_KAT is enabled; executing sends button
                // Id 42.
                return katBtnCommand ?? (katBtnCommand = new DelegateCommand(ExecutekatBtnCommand, () => DLG_115_PUSHBUTTON_KAT.Enabled));
            }
        }

        public ICommand GraphikBtnCommand
        {
            get
            {
                // Can execute only while DLG_115_PUSHBUTTON_GRAPHIK is enabled; executing sends
                // button Id 43.
                return graphikBtnCommand ?? (graphikBtnCommand = new DelegateCommand(ExecuteGraphikBtnCommand, () => DLG_115_PUSHBUTTON_GRAPHIK.Enabled));
            }
        }

        public ICommand FileBtnCommand
        {
            get
            {
                // Built without a can-execute predicate, so it does not follow
                // DLG_115_PUSHBUTTON_DATEI.Enabled; executing sends Id 46.
                return fileBtnCommand ?? (fileBtnCommand = new DelegateCommand(ExecuteFileBtnCommand));
            }
        }

        /// <summary>
        /// Date for the Von field while its picker button is visible; ExecuteOkCommand writes it
        /// back into DLG_115_EDIT_VON as a legacy string.
        /// </summary>
        public DateTime LocalEditVon
        {
            get => localEditVon; set
            {
                localEditVon = value;
                RaisePropertyChanged(() => LocalEditVon);
            }
        }

        /// <summary>
        /// Date for the Bis field while its picker button is visible; ExecuteOkCommand writes it
        /// back into DLG_115_EDIT_BIS.
        /// </summary>
        public DateTime LocalEditBis
        {
            get => localEditBis; set
            {
                localEditBis = value;
                RaisePropertyChanged(() => LocalEditBis);
            }
        }

        /// <summary>
        /// Date for DLG_115_EDIT_VON_DATUM; on OK its converted text goes into that edit and also
        /// into DLG_115_EDIT_VON.
        /// </summary>
        public DateTime LocalEditVonDate
        {
            get => localEditVonDate; set
            {
                localEditVonDate = value;
                RaisePropertyChanged(() => LocalEditVonDate);
            }
        }

        /// <summary>
        /// Date for DLG_115_EDIT_BIS_DATUM; on OK its converted text goes into that edit and also
        /// into DLG_115_EDIT_BIS.
        /// </summary>
        public DateTime LocalEditBisDate
        {
            get => localEditBisDate; set
            {
                localEditBisDate = value;
                RaisePropertyChanged(() => LocalEditBisDate);
            }
        }


        /// <summary>
        ///     Calculated property for indicating whether the topmost GroupBox named
        ///     "Auswahl-Parameter" (Selection Parameter) should be visible or not.
        /// </summary>
        public bool IsSelectionParameterGroupVisible
        {
            get
            {
                // True as soon as any one of these eleven members is visible; for example, only
                // the Suchtext list edit being visible still shows the group.
                return DLG_115_TEXT_BIS.Visible || DLG_115_EDIT_BIS.Visible || DLG_115_EDIT_BIS_BETRAG.Visible || DLG_115_EDIT_BIS_DATUM.Visible ||
                    DLG_115_EDIT_BIS_SH.Visible || DLG_115_TEXT_VON.Visible || DLG_115_EDIT_VON.Visible || DLG_115_EDIT_VON_BETRAG.Visible ||
                    DLG_115_EDIT_VON_DATUM.Visible || DLG_115_EDIT_VON_SH.Visible || DLG_115_LISTEDIT_SUCHTEXT.Visible;
            }
        }

        public bool IsOptionGroupVisible
        {
            get
            {
                // Same any-visible rule over the four option checkboxes and the Kat and Graphik
                // buttons.
                return DLG_115_CHECKBOX_KAT.Visible || DLG_115_CHECKBOX_MIT_SLD.Visible || DLG_115_CHECKBOX_MIT_SPLIT.Visible ||
                this.DLG_115_CHECKBOX_MANBU.Visible || DLG_115_PUSHBUTTON_KAT.Visible || DLG_115_PUSHBUTTON_GRAPHIK.Visible;
            }
        }

        public ObservableRangeCollection<MassSelectionListItem> RadiobuttonList
        {
            get
            {
                // Filled once, in InitFromDocD115DatPtr, with the radio buttons visible at that
                // time.
                return radiobuttonList ?? (radiobuttonList = new ObservableRangeCollection<MassSelectionListItem>());
            }
        }

        public MassSelectionListItem SelectedRadiobutton
        {
            get
            {
                return selectedRadiobutton;
            }
            set
            {
                // Setting the item already selected does nothing, so no Checked values are
                // rewritten.
                if (selectedRadiobutton != value)
                {
                    selectedRadiobutton = value;

                    RaisePropertyChanged(() => SelectedRadiobutton);

                    // Null clears the selection but leaves each member's Checked as it was.
                    if (value != null)
                    {
                        foreach (CheckbuttonMember item in radiobuttons)
                        {
                            // The chosen member becomes checked and the other five unchecked; when
                            // the newly checked member reports the change,
                            // RadioButtons_PropertyChanged sends its Id to the backend.
                            item.Checked = (item == value.Member);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Property to show or hide header of output statistic information
        /// </summary>
        public bool StatusoutputHeaderVisible
        {
            get
            {
                return statusoutputHeaderVisible;
            }
            set
            {
                // Notifies only on an actual change of value.
                if (statusoutputHeaderVisible != value)
                {
                    statusoutputHeaderVisible = value;

                    RaisePropertyChanged(() => StatusoutputHeaderVisible);
                }
            }
        }


        /// <summary>
        /// Expects t to be the decimal address of a DOC_D115_DAT block, such as the text
        /// InitFromModel builds from docPtr; non-numeric text makes long.Parse throw before
        /// anything else runs.
        /// </summary>
        public void InitFromDocD115DatPtr(string t)
        {
            long tmp = long.Parse(t);
            IntPtr SPtr = new IntPtr(tmp);
            // The struct is copied out only to read its tag; base.InitFromModel and dlg_init
            // receive the same text t, not this copy.
            DOC_D115_DAT docData = (DOC_D115_DAT)Marshal.PtrToStructure(SPtr, typeof(DOC_D115_DAT));

            base.InitFromModel(t);

            dlgTag = docData.tag.ToString();

            ResourceManager rm = new ResourceManager(typeof(Captions));
            // For example, tag 1104 looks up the resource key MassSelection_Title_1104.
            DisplayName = rm.GetString("MassSelection_Title_" + dlgTag);

            // The registered callback answers every command with "0:".
            RegisterCustomCallback(CustomCallback);

            // Runs before the checks below, so they read the members as dlg_init left them.
            CallBackend(DLG, (db, win) => db.dlg_init(win), t);

            // With the picker button visible, the legacy string is parsed into LocalEditVon and
            // the plain edit is hidden, so only the date form shows.
            if (DLG_115_PUSHBUTTON_VONDAT.Visible == true)
            {
                LocalEditVon = LegacyDateFormatToDateTimeConverter.Convert(DLG_115_EDIT_VON.Value).Value;
                DLG_115_EDIT_VON.Visible = false;
            }
            else
            {
                // MinValue marks that Von has no date picker in use.
                LocalEditVon = DateTime.MinValue;
            }

            if (DLG_115_PUSHBUTTON_BISDAT.Visible == true)
            {
                LocalEditBis = LegacyDateFormatToDateTimeConverter.Convert(DLG_115_EDIT_BIS.Value).Value;
                DLG_115_EDIT_BIS.Visible = false;
            }
            else
            {
                LocalEditBis = DateTime.MinValue;
            }

            // Unlike the Von and Bis edits, the _DATUM edits are not hidden when their picker is
            // used.
            if (DLG_115_PUSHBUTTON_DATUM_VON.Visible == true)
            {
                LocalEditVonDate = LegacyDateFormatToDateTimeConverter.Convert(DLG_115_EDIT_VON_DATUM.Value).Value;
            }
            else
            {
                LocalEditVonDate = DateTime.MinValue;
            }

            if (DLG_115_PUSHBUTTON_DATUM_BIS.Visible == true)
            {
                LocalEditBisDate = LegacyDateFormatToDateTimeConverter.Convert(DLG_115_EDIT_BIS_DATUM.Value).Value;
            }
            else
            {
                LocalEditBisDate = DateTime.MinValue;
            }

            // Handlers are attached only after dlg_init and the date setup, so changes made during
            // initialisation are not sent back to the backend.
            DLG_115_RADIOBUTTON_1.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_2.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_3.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_4.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_5.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_6.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_PUSHBUTTON_VONDAT.PropertyChanged += DLG_115_PUSHBUTTON_VONDAT_PropertyChanged;
            DLG_115_PUSHBUTTON_BISDAT.PropertyChanged += DLG_115_PUSHBUTTON_BISDAT_PropertyChanged;

            DLG_115_CHECKBOX_KAT.PropertyChanged += OptionsCheckboxes_PropertyChanged;
            DLG_115_CHECKBOX_MANBU.PropertyChanged += OptionsCheckboxes_PropertyChanged;
            DLG_115_CHECKBOX_MIT_SLD.PropertyChanged += OptionsCheckboxes_PropertyChanged;
            DLG_115_CHECKBOX_MIT_SPLIT.PropertyChanged += OptionsCheckboxes_PropertyChanged;

            DLG_115_EDIT_VON.PropertyChanged += TextEdit_PropertyChanged;
            DLG_115_EDIT_BIS.PropertyChanged += TextEdit_PropertyChanged;
            DLG_115_EDIT_VON_BETRAG.PropertyChanged += TextEdit_PropertyChanged;
            DLG_115_EDIT_BIS_BETRAG.PropertyChanged += TextEdit_PropertyChanged;
            DLG_115_EDIT_VON_SH.PropertyChanged += this.TextEdit_PropertyChanged;
            DLG_115_EDIT_BIS_SH.PropertyChanged += this.TextEdit_PropertyChanged;
            // This handler forwards only while groupbox 145 is visible.
            DLG_115_LISTBUTTON_KONTO_KAT.PropertyChanged += DLG_115_LISTBUTTON_KONTO_KAT_PropertyChanged;

            // Any of the five status captions changing visibility recomputes
            // StatusoutputHeaderVisible.
            DLG_115_TEXT_GEL.PropertyChanged += StatusoutputControl_PropertyChanged;
            DLG_115_TEXT_READ.PropertyChanged += StatusoutputControl_PropertyChanged;
            DLG_115_TEXT_GEF.PropertyChanged += StatusoutputControl_PropertyChanged;
            DLG_115_TEXT_ANZ.PropertyChanged += StatusoutputControl_PropertyChanged;
            DLG_115_TEXT_BETRAG.PropertyChanged += StatusoutputControl_PropertyChanged;

            DLG_115_LISTEDIT_SUCHTEXT.PropertyChanged += DLG_115_LISTEDIT_SUCHTEXT_PropertyChanged;

            // Radiobuttons for file format
            DLG_115_RADIOBUTTON_C52.PropertyChanged += RadioButtons_PropertyChanged;
            // The format buttons share the selection handler, so checking one sends its own Id (34
            // to 37).
            DLG_115_RADIOBUTTON_C53.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_C52_8.PropertyChanged += RadioButtons_PropertyChanged;
            DLG_115_RADIOBUTTON_C53_8.PropertyChanged += RadioButtons_PropertyChanged;

            // Only radio buttons visible at this point are offered; one that becomes visible later
            // is not added.
            List<MassSelectionListItem> list = new List<MassSelectionListItem>();
            foreach (CheckbuttonMember radiobutton in radiobuttons)
            {
                if (radiobutton.Visible)
                {
                    // Underscores are stripped from the caption to form the label, so "A_b"
                    // becomes "Ab"; the list is then sorted by label.
                    list.Add(new MassSelectionListItem() { Label = radiobutton.Value.Replace("_", string.Empty), Member = radiobutton });
                }
            }
            RadiobuttonList.AddRange(list.OrderBy(x => x.Label));

            // Counts checked members among the listed, visible buttons only.
            int numberOfCheckedItems = RadiobuttonList.Count(x => x.Member.Checked);
            // With more than one checked, the first checked item in label order other than
            // DLG_115_RADIOBUTTON_1 is chosen, so buttons 1 and 4 both checked selects 4; with
            // none checked the selection becomes null.
            if (numberOfCheckedItems > 1)
            {
                // Skip default DLG_115_RADIOBUTTON_1
                SelectedRadiobutton = RadiobuttonList.FirstOrDefault((x) => x.Member.Checked && !x.Member.PropertyName.Equals("DLG_115_RADIOBUTTON_1"));
            }
            else
            {
                // Select checked item
                SelectedRadiobutton = RadiobuttonList.FirstOrDefault((x) => x.Member.Checked);
            }
        }

        public override void InitFromModel(string t = "")
        {
            // The tag text must parse as an int; it is packed into a new struct with nMode 0.
            doc = new DOC_D115_DAT { tag = int.Parse(t), nMode = 0 };

            // The block is sized by Marshal.SizeOf and belongs to this instance until Close frees
            // it; its address is then passed on as decimal text.
            docPtr = Marshal.AllocHGlobal(Marshal.SizeOf(doc));
            Marshal.StructureToPtr(doc, docPtr, false);

            InitFromDocD115DatPtr(docPtr.ToString());
        }

        private void DLG_115_LISTEDIT_SUCHTEXT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the selected entry is forwarded, as button Id 30.
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DLG, (db, win) => db.dlg_button(win, 30));
            }
        }

        private void StatusoutputControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
            {
                // The header shows while at least one status caption is visible and hides once all
                // five are hidden.
                StatusoutputHeaderVisible = statuscontrols.Any(x => x.Visible == true);
            }
        }

        private void DLG_115_LISTBUTTON_KONTO_KAT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The Konto-Kat selection is forwarded as button Id 14, but only while groupbox 145 is
            // visible.
            if (e.PropertyName == "SelectedItem" && DLG_115_GROUPBOX_145.Visible == true)
            {
                CallBackend(DLG, (db, win) => db.dlg_button(win, 14));
            }
        }

        private void TextEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // Sends dlg_char with the edit's own Id, so a change in DLG_115_EDIT_VON_BETRAG
                // sends 20.
                CallBackend(DLG, (db, win) => db.dlg_char(win, ((Member)sender).Id));
            }
        }

        private void OptionsCheckboxes_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                // Sent for both checking and unchecking, with the checkbox's own Id, 38 to 41.
                CallBackend(DLG, (db, win) => db.dlg_button(win, ((Member)sender).Id));
            }
        }

        private void DLG_115_PUSHBUTTON_BISDAT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
            {
                // When the picker button appears, the current text is parsed into LocalEditBis and
                // the edit is hidden; when it disappears, the edit returns only if the Bis label
                // is visible, and otherwise stays as it was.
                if (DLG_115_PUSHBUTTON_BISDAT.Visible)
                {
                    LocalEditBis = LegacyDateFormatToDateTimeConverter.Convert(DLG_115_EDIT_BIS.Value).Value;
                    DLG_115_EDIT_BIS.Visible = false;
                }
                else if (DLG_115_TEXT_BIS.Visible)
                {
                    DLG_115_EDIT_BIS.Visible = true;
                }
            }
        }

        private void DLG_115_PUSHBUTTON_VONDAT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
            {
                // Same rule as the Bis handler, applied to LocalEditVon, DLG_115_EDIT_VON and the
                // Von label.
                if (DLG_115_PUSHBUTTON_VONDAT.Visible)
                {
                    LocalEditVon = LegacyDateFormatToDateTimeConverter.Convert(DLG_115_EDIT_VON.Value).Value;
                    DLG_115_EDIT_VON.Visible = false;
                }
                else if (DLG_115_TEXT_VON.Visible)
                {
                    DLG_115_EDIT_VON.Visible = true;
                }
            }
        }

        private void RadioButtons_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                // Only the member that becomes checked is sent, so siblings being unchecked send
                // nothing; checking C53, for example, sends 35.
                if (((CheckbuttonMember)sender).Checked)
                {
                    CallBackend(DLG, (db, win) => db.dlg_button(win, ((Member)sender).Id));
                }
            }
        }

        private string CustomCallback(string command, string parameter)
        {
            // Ignores both arguments and gives the same reply for every command.
            return "0:";
        }

        protected override async void ExecuteOkCommand()
        {
            // The dates are turned back into legacy strings before Id 1 is sent, so the backend
            // reads them from the edits; if an edit reports the new Value,
            // TextEdit_PropertyChanged sends dlg_char for it first.
            if (DLG_115_PUSHBUTTON_VONDAT.Visible)
            {
                DLG_115_EDIT_VON.Value = LegacyDateFormatToDateTimeConverter.ConvertBack(LocalEditVon);
            }

            if (DLG_115_PUSHBUTTON_BISDAT.Visible)
            {
                DLG_115_EDIT_BIS.Value = LegacyDateFormatToDateTimeConverter.ConvertBack(LocalEditBis);
            }

            // Runs after the Von block, so when both buttons are visible DLG_115_EDIT_VON ends up
            // holding the _DATUM date.
            if (DLG_115_PUSHBUTTON_DATUM_VON.Visible)
            {
                DLG_115_EDIT_VON_DATUM.Value = LegacyDateFormatToDateTimeConverter.ConvertBack(LocalEditVonDate);
                DLG_115_EDIT_VON.Value = DLG_115_EDIT_VON_DATUM.Value;
            }

            if (DLG_115_PUSHBUTTON_DATUM_BIS.Visible)
            {
                DLG_115_EDIT_BIS_DATUM.Value = LegacyDateFormatToDateTimeConverter.ConvertBack(LocalEditBisDate);
                DLG_115_EDIT_BIS.Value = DLG_115_EDIT_BIS_DATUM.Value;
            }

            int rc = 0;

            // The async branch runs the backend call on a thread-pool task and awaits it; on
            // either path rc is read only after the call has returned.
            if (executeOkCommandAsync)
            {
                await Task.Run(() => CallBackend(DLG, (db, win) => rc = db.dlg_button(win, 1)));
            }
            else
            {
                CallBackend(DLG, (db, win) => rc = db.dlg_button(win, 1));
            }

            // Only result 2 closes the dialog; any other value keeps it open.
            if (rc == 2)
            {
                Close();
            }
        }

        public override void OnClosed()
        {
            base.OnClosed();

            // Sent after base.OnClosed has run, so listeners refresh only once the dialog has
            // closed.
            FireChangedEvents();
        }

        private void FireChangedEvents()
        {
            IGlobalChangeNotifyRegistry registry = IoC.Get<IGlobalChangeNotifyRegistry>();

            // Tags not listed here raise no notification.
            switch (dlgTag)
            {
                case "1104":
                case "1263":
                case "1264":
                case "1108":
                    // Listeners registered for IPaymentOrder get a "list" change.
                    registry.RaisePropertyChanged("list", null, "IPaymentOrder", "");
                    break;

                case "1103":
                case "1107":
                    registry.RaisePropertyChanged("list", null, "IBank", "");
                    break;

                case "1102":
                case "1106":
                    registry.RaisePropertyChanged("list", null, "IRemitteeAndPayer", "");
                    break;
            }
        }

        protected override bool CanExecuteOkCommand()
        {
            // OK follows the Enabled state of the list button, the member with Id 1 that OK sends.
            return DLG_115_PUSHBUTTON_LISTE.Enabled;
        }

        protected override void ExecuteCancelCommand()
        {
            // Close runs whatever the backend returns for Id 2.
            CallBackend(DLG, (db, win) => db.dlg_button(win, 2));

            Close();
        }

        protected override bool CanExecuteCancelCommand()
        {
            // Reads Enabled from a newly built DLG_CANCEL instance.
            return DLG_CANCEL.Enabled;
        }

        private void ExecutekatBtnCommand()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 42));
        }

        private void ExecuteGraphikBtnCommand()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 43));
        }

        private void ExecuteFileBtnCommand()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 46));
        }

        public void TriggerOkCommand()
        {
            // With the flag false, ExecuteOkCommand reaches no await, so the backend call and any
            // Close finish before it returns; the flag is then set so later OK commands run the
            // call through Task.Run.
            executeOkCommandAsync = false;
            ExecuteOkCommand();
            executeOkCommandAsync = true;
        }

        public override void Close()
        {
            // Only a block allocated by InitFromModel is freed here; a pointer passed straight to
            // InitFromDocD115DatPtr stays with its caller.
            if (docPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(docPtr);
            }

            base.Close();
        }
    }
}
