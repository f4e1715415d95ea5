/*
 * Declares a fixed set of typed view-model members for one window on top of BackendViewModel, each
 * built once with its own numeric Id. Every member is a get-only auto-property created by an
 * initializer, so all of them exist before any constructor code runs. The constructor then passes
 * an empty string to the base class and creates a BackendHelper that receives this instance.
 * Nothing in this class reads the Ids. The Ids used are 1 and 3 through 95, each exactly once, and
 * a new member needs an unused one.
 */
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Adds no methods of its own; apart from holding these member objects, its behaviour comes
    /// from the base class and from the helper created in the constructor.
    /// </summary>
    public class Win222DummyBackendViewModel : BackendViewModel
    {
        #region Listen 



        #region WIN_222_LISTEDIT_KAT
        /// <summary>
        /// First list member, with Id 1. The property has no setter, so this SListMember instance
        /// stays the same for the life of the view model, and any change must go through the
        /// object's own members.
        /// </summary>
        public SListMember WIN_222_LISTEDIT_KAT { get; } = new SListMember {Id = 1, };
        #endregion
        #region WIN_222_LISTEDIT_UKAT
        /// <summary>
        /// Id 3 follows Id 1 directly, because no member in this class takes Id 2, so the caption
        /// block below starts at 4.
        /// </summary>
        public SListMember WIN_222_LISTEDIT_UKAT { get; } = new SListMember {Id = 3, };
        #endregion
        #endregion
        #region Captions



        #region WIN_222_PUSHBUTTON_WKZ
        /// <summary>
        /// Every CaptionMember in the class sets Default to the same value and differs only in Id.
        /// In this region the Ids rise by one per member from 4 to 19, and Id 10 belongs to the
        /// list member declared among them.
        /// </summary>
        public CaptionMember WIN_222_PUSHBUTTON_WKZ { get; } = new CaptionMember {Id = 4, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_WEITERE
        public CaptionMember WIN_222_PUSHBUTTON_WEITERE { get; } = new CaptionMember {Id = 5, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_FIND
        public CaptionMember WIN_222_PUSHBUTTON_FIND { get; } = new CaptionMember {Id = 6, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_SPEI
        public CaptionMember WIN_222_PUSHBUTTON_SPEI { get; } = new CaptionMember {Id = 7, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_AUSZUG
        public CaptionMember WIN_222_PUSHBUTTON_AUSZUG { get; } = new CaptionMember {Id = 8, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_MEDA
        public CaptionMember WIN_222_PUSHBUTTON_MEDA { get; } = new CaptionMember {Id = 9, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_LISTE
        /// <summary>
        /// Typed SListMember, not CaptionMember, although it sits among the captions and takes Id
        /// 10 from their sequence. It sets no Default and is handled as a list member wherever the
        /// type matters.
        /// </summary>
        public SListMember WIN_222_PUSHBUTTON_LISTE { get; } = new SListMember {Id = 10, };
        #endregion
        #region WIN_222_PUSHBUTTON_REPORT
        public CaptionMember WIN_222_PUSHBUTTON_REPORT { get; } = new CaptionMember {Id = 11, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_DRUCK
        public CaptionMember WIN_222_PUSHBUTTON_DRUCK { get; } = new CaptionMember {Id = 12, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_TOP
        public CaptionMember WIN_222_PUSHBUTTON_TOP { get; } = new CaptionMember {Id = 13, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_PREV10
        /// <summary>
        /// Ids 13 to 18 follow declaration order here. Inserting a member into this run means
        /// either renumbering or picking an Id that is not used anywhere else in the class.
        /// </summary>
        public CaptionMember WIN_222_PUSHBUTTON_PREV10 { get; } = new CaptionMember {Id = 14, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_PREV
        public CaptionMember WIN_222_PUSHBUTTON_PREV { get; } = new CaptionMember {Id = 15, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_NEXT
        public CaptionMember WIN_222_PUSHBUTTON_NEXT { get; } = new CaptionMember {Id = 16, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_NEXT10
        public CaptionMember WIN_222_PUSHBUTTON_NEXT10 { get; } = new CaptionMember {Id = 17, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_BOT
        public CaptionMember WIN_222_PUSHBUTTON_BOT { get; } = new CaptionMember {Id = 18, Default = "" };
        #endregion
        #region WIN_222_PUSHBUTTON_AKTIVIEREN
        public CaptionMember WIN_222_PUSHBUTTON_AKTIVIEREN { get; } = new CaptionMember {Id = 19, Default = "" };
        #endregion
        #endregion
        #region Edits



        #region WIN_222_EDIT_HIS_AALIAS
        /// <summary>
        /// Edits region: StringMember entries with Ids 20 to 53 in declaration order, none with a
        /// Default. The same type is used whether the name says EDIT or TEXT, so the prefix does
        /// not change how the member is built.
        /// </summary>
        public StringMember WIN_222_EDIT_HIS_AALIAS { get; } = new StringMember {Id = 20, };
        #endregion
        #region WIN_222_EDIT_HIS_TXTSCHL
        public StringMember WIN_222_EDIT_HIS_TXTSCHL { get; } = new StringMember {Id = 21, };
        #endregion
        #region WIN_222_TEXT_HIS_ABNKNAME
        public StringMember WIN_222_TEXT_HIS_ABNKNAME { get; } = new StringMember {Id = 22, };
        #endregion
        #region WIN_222_TEXT_HIS_ABLZ
        public StringMember WIN_222_TEXT_HIS_ABLZ { get; } = new StringMember {Id = 23, };
        #endregion
        #region WIN_222_TEXT_HIS_ABIC
        public StringMember WIN_222_TEXT_HIS_ABIC { get; } = new StringMember {Id = 24, };
        #endregion
        #region WIN_222_EDIT_HIS_ENAME
        public StringMember WIN_222_EDIT_HIS_ENAME { get; } = new StringMember {Id = 25, };
        #endregion
        #region WIN_222_EDIT_HIS_EKONTO
        public StringMember WIN_222_EDIT_HIS_EKONTO { get; } = new StringMember {Id = 26, };
        #endregion
        #region WIN_222_EDIT_HIS_EIBAN
        /// <summary>
        /// Each property in this region gets its own new StringMember from its initializer, so no
        /// two names share an instance even when their values look related.
        /// </summary>
        public StringMember WIN_222_EDIT_HIS_EIBAN { get; } = new StringMember {Id = 27, };
        #endregion
        #region WIN_222_TEXT_HIS_EBNKNAME
        public StringMember WIN_222_TEXT_HIS_EBNKNAME { get; } = new StringMember {Id = 28, };
        #endregion
        #region WIN_222_TEXT_HIS_ESWIFT
        public StringMember WIN_222_TEXT_HIS_ESWIFT { get; } = new StringMember {Id = 29, };
        #endregion
        #region WIN_222_TEXT_HIS_ESWIFTNAME
        public StringMember WIN_222_TEXT_HIS_ESWIFTNAME { get; } = new StringMember {Id = 30, };
        #endregion
        #region WIN_222_EDIT_HIS_EBLZ
        public StringMember WIN_222_EDIT_HIS_EBLZ { get; } = new StringMember {Id = 31, };
        #endregion
        #region WIN_222_EDIT_HIS_GRUPPE
        public StringMember WIN_222_EDIT_HIS_GRUPPE { get; } = new StringMember {Id = 32, };
        #endregion
        #region WIN_222_EDIT_HIS_BRUTTO
        public StringMember WIN_222_EDIT_HIS_BRUTTO { get; } = new StringMember {Id = 33, };
        #endregion
        #region WIN_222_EDIT_HIS_SKONTOPRO
        public StringMember WIN_222_EDIT_HIS_SKONTOPRO { get; } = new StringMember {Id = 34, };
        #endregion
        #region WIN_222_EDIT_HIS_SKONTOABS
        public StringMember WIN_222_EDIT_HIS_SKONTOABS { get; } = new StringMember {Id = 35, };
        #endregion
        #region WIN_222_TEXT_HIS_BETRAG
        public StringMember WIN_222_TEXT_HIS_BETRAG { get; } = new StringMember {Id = 36, };
        #endregion
        #region WIN_222_EDIT_HIS_PURPCODE
        public StringMember WIN_222_EDIT_HIS_PURPCODE { get; } = new StringMember {Id = 37, };
        #endregion
        #region WIN_222_EDIT_HIS_REF_AUFTRAG
        public StringMember WIN_222_EDIT_HIS_REF_AUFTRAG { get; } = new StringMember {Id = 38, };
        #endregion
        #region WIN_222_EDIT_HIS_ZWECK1
        /// <summary>
        /// Four members with consecutive Ids 39 to 42 differ only in the trailing digit of the
        /// name. They are separate objects, so writing one leaves the other three unchanged.
        /// </summary>
        public StringMember WIN_222_EDIT_HIS_ZWECK1 { get; } = new StringMember {Id = 39, };
        #endregion
        #region WIN_222_EDIT_HIS_ZWECK2
        public StringMember WIN_222_EDIT_HIS_ZWECK2 { get; } = new StringMember {Id = 40, };
        #endregion
        #region WIN_222_EDIT_HIS_ZWECK3
        public StringMember WIN_222_EDIT_HIS_ZWECK3 { get; } = new StringMember {Id = 41, };
        #endregion
        #region WIN_222_EDIT_HIS_ZWECK4
        public StringMember WIN_222_EDIT_HIS_ZWECK4 { get; } = new StringMember {Id = 42, };
        #endregion
        #region WIN_222_TEXT_HIS_AKTOINHABER
        public StringMember WIN_222_TEXT_HIS_AKTOINHABER { get; } = new StringMember {Id = 43, };
        #endregion
        #region WIN_222_TEXT_HIS_AKONTO
        public StringMember WIN_222_TEXT_HIS_AKONTO { get; } = new StringMember {Id = 44, };
        #endregion
        #region WIN_222_TEXT_HIS_AIBAN
        public StringMember WIN_222_TEXT_HIS_AIBAN { get; } = new StringMember {Id = 45, };
        #endregion
        #region WIN_222_EDIT_HIS_TURNUS
        public StringMember WIN_222_EDIT_HIS_TURNUS { get; } = new StringMember {Id = 46, };
        #endregion
        #region WIN_222_EDIT_HIS_FAELLIG
        public StringMember WIN_222_EDIT_HIS_FAELLIG { get; } = new StringMember {Id = 47, };
        #endregion
        #region WIN_222_EDIT_HIS_BELEGNR
        public StringMember WIN_222_EDIT_HIS_BELEGNR { get; } = new StringMember {Id = 48, };
        #endregion
        #region WIN_222_EDIT_EFIBU
        /// <summary>
        /// EFIBU and FIBU are two distinct StringMembers with Ids 49 and 50. WIN_222_TEXT_EFIBU,
        /// further down, is a third one with Id 76, and changing any one of them does not affect
        /// the others.
        /// </summary>
        public StringMember WIN_222_EDIT_EFIBU { get; } = new StringMember {Id = 49, };
        #endregion
        #region WIN_222_EDIT_FIBU
        public StringMember WIN_222_EDIT_FIBU { get; } = new StringMember {Id = 50, };
        #endregion
        #region WIN_222_EDIT_MWSTPRO
        public StringMember WIN_222_EDIT_MWSTPRO { get; } = new StringMember {Id = 51, };
        #endregion
        #region WIN_222_EDIT_MWSTABS
        public StringMember WIN_222_EDIT_MWSTABS { get; } = new StringMember {Id = 52, };
        #endregion
        #region WIN_222_EDIT_NETTO
        public StringMember WIN_222_EDIT_NETTO { get; } = new StringMember {Id = 53, };
        #endregion
        #endregion
        #region Checkbuttons



        #region WIN_222_CHECKBOX_BANK_VW
        /// <summary>
        /// The Checkbuttons region mixes types. Ids 54 and 57 to 60 are CheckbuttonMember, while 55
        /// and 56 are StringMember, so the region name does not fix the type.
        /// </summary>
        public CheckbuttonMember WIN_222_CHECKBOX_BANK_VW { get; } = new CheckbuttonMember {Id = 54, };
        #endregion
        #region WIN_222_EDIT_HIS_REF_MANDAT
        /// <summary>
        /// StringMember placed among the check buttons. Together with Id 56 below, it is one of the
        /// two non-check entries in this region.
        /// </summary>
        public StringMember WIN_222_EDIT_HIS_REF_MANDAT { get; } = new StringMember {Id = 55, };
        #endregion
        #region WIN_222_EDIT_HIS_DATUM_MANDAT
        public StringMember WIN_222_EDIT_HIS_DATUM_MANDAT { get; } = new StringMember {Id = 56, };
        #endregion
        #region WIN_222_RADIOBUTTON_EINMALIG
        /// <summary>
        /// The four members with Ids 57 to 60 are independent CheckbuttonMember objects. Nothing in
        /// this class ties them together or enforces that only one of them is set at a time.
        /// </summary>
        public CheckbuttonMember WIN_222_RADIOBUTTON_EINMALIG { get; } = new CheckbuttonMember {Id = 57, };
        #endregion
        #region WIN_222_RADIOBUTTON_ERSTE
        public CheckbuttonMember WIN_222_RADIOBUTTON_ERSTE { get; } = new CheckbuttonMember {Id = 58, };
        #endregion
        #region WIN_222_RADIOBUTTON_WIEDERKEHREND
        public CheckbuttonMember WIN_222_RADIOBUTTON_WIEDERKEHREND { get; } = new CheckbuttonMember {Id = 59, };
        #endregion
        #region WIN_222_RADIOBUTTON_LETZTE
        public CheckbuttonMember WIN_222_RADIOBUTTON_LETZTE { get; } = new CheckbuttonMember {Id = 60, };
        #endregion
        #endregion
        #region EditTimes



        #endregion
        #region FormattedEdits



        #endregion
        #region ProgressBars



        #endregion
        #region Scrollbars



        #endregion
        #region Comboboxes



        #endregion
        #region Diagrams



        #endregion
        #region Frames



        #endregion
        #region Input



        #endregion
        #region Ultimates



        #region WIN_222_EDIT_ULTIMATE_AG
        /// <summary>
        /// Ultimates holds two StringMembers, Ids 61 and 62. The regions between here and the check
        /// buttons declare nothing, so the Id sequence continues straight on from 60.
        /// </summary>
        public StringMember WIN_222_EDIT_ULTIMATE_AG { get; } = new StringMember {Id = 61, };
        #endregion
        #region WIN_222_EDIT_ULTIMATE_KND
        public StringMember WIN_222_EDIT_ULTIMATE_KND { get; } = new StringMember {Id = 62, };
        #endregion
        #endregion
        #region Texts



        #region WIN_222_TEXT_12
        /// <summary>
        /// In the Texts region the number in each name does not follow the Id: TEXT_12 has Id 63
        /// and TEXT_23 has Id 64. Identify these members by Id, not by the suffix of their name.
        /// </summary>
        public StringMember WIN_222_TEXT_12 { get; } = new StringMember {Id = 63, };
        #endregion
        #region WIN_222_TEXT_23
        public StringMember WIN_222_TEXT_23 { get; } = new StringMember {Id = 64, };
        #endregion
        #region WIN_222_TEXT_24
        public StringMember WIN_222_TEXT_24 { get; } = new StringMember {Id = 65, };
        #endregion
        #region WIN_222_TEXT_33
        public StringMember WIN_222_TEXT_33 { get; } = new StringMember {Id = 66, };
        #endregion
        #region WIN_222_TEXT_21
        public StringMember WIN_222_TEXT_21 { get; } = new StringMember {Id = 67, };
        #endregion
        #region WIN_222_TEXT_49
        public StringMember WIN_222_TEXT_49 { get; } = new StringMember {Id = 68, };
        #endregion
        #region WIN_222_TEXT_58
        public StringMember WIN_222_TEXT_58 { get; } = new StringMember {Id = 69, };
        #endregion
        #region WIN_222_TEXT_50
        public StringMember WIN_222_TEXT_50 { get; } = new StringMember {Id = 70, };
        #endregion
        #region WIN_222_TEXT_230
        public StringMember WIN_222_TEXT_230 { get; } = new StringMember {Id = 71, };
        #endregion
        #region WIN_222_TEXT_56
        public StringMember WIN_222_TEXT_56 { get; } = new StringMember {Id = 72, };
        #endregion
        #region WIN_222_GROUPBOX_231
        /// <summary>
        /// A CaptionMember inside the Texts region, taking Id 73 between two StringMembers. Regions
        /// group members by position only and have no effect at run time.
        /// </summary>
        public CaptionMember WIN_222_GROUPBOX_231 { get; } = new CaptionMember {Id = 73, Default = "" };
        #endregion
        #region WIN_222_TEXT_232
        public StringMember WIN_222_TEXT_232 { get; } = new StringMember {Id = 74, };
        #endregion
        #region WIN_222_TEXT_48
        public StringMember WIN_222_TEXT_48 { get; } = new StringMember {Id = 75, };
        #endregion
        #region WIN_222_TEXT_EFIBU
        public StringMember WIN_222_TEXT_EFIBU { get; } = new StringMember {Id = 76, };
        #endregion
        #endregion
        #region HotKeys



        #region WIN_222_PUSHBUTTON_DUMMY
        /// <summary>
        /// The only member of the HotKeys region, a CaptionMember with Id 77. The empty regions
        /// after it add no Ids, so the sequence resumes at 78.
        /// </summary>
        public CaptionMember WIN_222_PUSHBUTTON_DUMMY { get; } = new CaptionMember {Id = 77, Default = "" };
        #endregion
        #endregion
        #region Lines



        #endregion
        #region Icons



        #endregion
        #region Pictures



        #endregion
        #region TEXT_118 (FREIER TEXT)
        /// <summary>
        /// The label of this region carries extra words, but the property keeps the plain TEXT_118
        /// form. From here the Ids continue from 78 to 95 in declaration order.
        /// </summary>
        public StringMember WIN_222_TEXT_118 { get; } = new StringMember {Id = 78, };
        #endregion
        #region TEXT_117 (IBAN)
        public StringMember WIN_222_TEXT_117 { get; } = new StringMember {Id = 79, };
        #endregion
        #region TEXT_169 (TURNUS)
        public StringMember WIN_222_TEXT_169 { get; } = new StringMember {Id = 80, };
        #endregion
        #region TEXT_119 (FAELLIG)
        public StringMember WIN_222_TEXT_119 { get; } = new StringMember {Id = 81, };
        #endregion
        #region WIN_222_TEXT_57
        public StringMember WIN_222_TEXT_57 { get; } = new StringMember {Id = 82, };
        #endregion
        #region WIN_222_TEXT_233
        public StringMember WIN_222_TEXT_233 { get; } = new StringMember {Id = 83, };
        #endregion
        #region WIN_222_TEXT_GRP_O_KAT
        /// <summary>
        /// Ids 84 and 85 sit next to each other. Both are StringMembers, like most entries in this
        /// trailing section; only the GROUPBOX names, as CaptionMember, and one CHECKBOX break the
        /// pattern.
        /// </summary>
        public StringMember WIN_222_TEXT_GRP_O_KAT { get; } = new StringMember {Id = 84, };
        #endregion
        #region WIN_222_TEXT_KAT
        public StringMember WIN_222_TEXT_KAT { get; } = new StringMember {Id = 85, };
        #endregion
        #region WIN_222_GROUPBOX_MANDAT
        public CaptionMember WIN_222_GROUPBOX_MANDAT { get; } = new CaptionMember {Id = 86, Default = "" };
        #endregion
        #region WIN_222_TEXT_262
        public StringMember WIN_222_TEXT_262 { get; } = new StringMember {Id = 87, };
        #endregion
        #region WIN_222_GROUPBOX_265
        /// <summary>
        /// Another CaptionMember among the text members. Like every caption in the class it is
        /// built with the same Default, so at construction only its Id, 88, sets it apart.
        /// </summary>
        public CaptionMember WIN_222_GROUPBOX_265 { get; } = new CaptionMember {Id = 88, Default = "" };
        #endregion
        #region WIN_222_TEXT_272
        public StringMember WIN_222_TEXT_272 { get; } = new StringMember {Id = 89, };
        #endregion
        #region WIN_222_TEXT_PURPCODE
        public StringMember WIN_222_TEXT_PURPCODE { get; } = new StringMember {Id = 90, };
        #endregion
        #region WIN_222_CHECKBOX_MEDA
        /// <summary>
        /// A CheckbuttonMember outside the Checkbuttons region, with Id 91. Regions do not exist at
        /// run time, so only the type marks it as a check button.
        /// </summary>
        public CheckbuttonMember WIN_222_CHECKBOX_MEDA { get; } = new CheckbuttonMember {Id = 91, };
        #endregion
        #region WIN_222_TEXT_ZWECKE567
        public StringMember WIN_222_TEXT_ZWECKE567 { get; } = new StringMember {Id = 92, };
        #endregion
        #region WIN_222_GROUPBOX_ULTIMATE1
        public CaptionMember WIN_222_GROUPBOX_ULTIMATE1 { get; } = new CaptionMember {Id = 93, Default = "" };
        #endregion
        #region WIN_222_GROUPBOX_ULTIMATE2
        public CaptionMember WIN_222_GROUPBOX_ULTIMATE2 { get; } = new CaptionMember {Id = 94, Default = "" };
        #endregion
        #region WIN_222_TEXT_260
        /// <summary>
        /// Last member, Id 95, the highest in the class. A new member can take 96 without clashing
        /// with any existing Id.
        /// </summary>
        public StringMember WIN_222_TEXT_260 { get; } = new StringMember {Id = 95, };
        #endregion
        /// <summary>
        /// Passes an empty string to the base constructor. C# runs all the property initializers
        /// above before the base constructor call, so every member already exists when the base
        /// class first sees this instance.
        /// </summary>
        public Win222DummyBackendViewModel() : base(string.Empty)
        {
            // Assigns helper, which is not declared in this class, a BackendHelper that receives
            // this view model and an empty string. The assignment runs after the base constructor
            // returns, so while the base constructor runs, helper does not yet hold this object.
            helper = new BackendHelper(this, "");
        }
    }
}
