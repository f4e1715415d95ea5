/*
 * Declares one member object per numbered slot for a backend view model, each a get-only property
 * created by its own initializer with a fixed integer Id. The members come in four kinds:
 * CaptionMember, which also gets an empty Default, and StringMember, SListMember and
 * CheckbuttonMember, which get only an Id. Ids run 1 and then 3 through 119 in ascending
 * declaration order, one per property with no repeats, 118 members in all. The constructor passes
 * an empty string to the BackendViewModel base and then stores a new BackendHelper, built from
 * this instance and an empty string, in the inherited helper field. Because instance initializers
 * run before the base constructor and the constructor body, every member already exists when the
 * helper receives this.
 */
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.PaymentOrder
{
    public class Win221DummyBackendViewModel : BackendViewModel
    {
        /// <summary>
        /// Each property here is a get-only auto-property, so the object created by its initializer
        /// stays the same for the lifetime of the view model and code can only change its contents,
        /// never swap the instance. CaptionMember entries set Default to an empty string as well as
        /// an Id, while the other kinds set only Id.
        /// </summary>
        public CaptionMember WIN_221_PUSHBUTTON_DUMMY { get; } = new CaptionMember() { Id = 1, Default = "" };
        /// <summary>
        /// The Id sequence skips 2 and continues from 3. A new member added to this class needs an
        /// Id not already used here, for example 120, to keep the pattern of exactly one Id per
        /// member.
        /// </summary>
        public StringMember WIN_221_TEXT_228 { get; } = new StringMember() { Id = 3 };
        /// <summary>
        /// SListMember, like StringMember, is created with only an Id, so any other settings keep
        /// whatever initial state the type itself gives them.
        /// </summary>
        public SListMember WIN_221_LISTBUTTON_KONTO_KAT { get; } = new SListMember() { Id = 4 };
        public StringMember WIN_221_TEXT_201 { get; } = new StringMember() { Id = 5 };
        public SListMember WIN_221_LISTEDIT_IZV_AALIAS { get; } = new SListMember() { Id = 6 };
        public StringMember WIN_221_TEXT_168 { get; } = new StringMember() { Id = 7 };
        public SListMember WIN_221_LISTBUTTON_IZV_TXTSCHL { get; } = new SListMember() { Id = 8 };
        public CaptionMember WIN_221_PUSHBUTTON_13a { get; } = new CaptionMember() { Id = 9, Default = "" };
        public StringMember WIN_221_EDIT_IZV_EALIAS { get; } = new StringMember() { Id = 10 };
        public CaptionMember WIN_221_PUSHBUTTON_14a { get; } = new CaptionMember() { Id = 11, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_13b { get; } = new CaptionMember() { Id = 12, Default = "" };
        public StringMember WIN_221_EDIT_IZV_ENAME { get; } = new StringMember() { Id = 13 };
        public CaptionMember WIN_221_PUSHBUTTON_14b { get; } = new CaptionMember() { Id = 14, Default = "" };
        public StringMember WIN_221_TEXT_17 { get; } = new StringMember() { Id = 15 };
        public StringMember WIN_221_EDIT_IZV_EKTO { get; } = new StringMember() { Id = 16 };
        public StringMember WIN_221_EDIT_IZV_EIBAN { get; } = new StringMember() { Id = 17 };
        public SListMember WIN_221_LISTBUTTON_IZV_EKONTO { get; } = new SListMember() { Id = 18 };
        public StringMember WIN_221_TEXT_106 { get; } = new StringMember() { Id = 19 };
        public StringMember WIN_221_EDIT_IZV_EBLZ { get; } = new StringMember() { Id = 20 };
        public StringMember WIN_221_EDIT_IZV_EBIC { get; } = new StringMember() { Id = 21 };
        public StringMember WIN_221_TEXT_GRP_O_KAT { get; } = new StringMember() { Id = 22 };
        public SListMember WIN_221_LISTBUTTON_IZV_GRUPPE { get; } = new SListMember() { Id = 23 };
        public StringMember WIN_221_TEXT_74 { get; } = new StringMember() { Id = 24 };
        public StringMember WIN_221_EDIT_IZV_BRUTTO { get; } = new StringMember() { Id = 25 };
        public StringMember WIN_221_TEXT_75 { get; } = new StringMember() { Id = 26 };
        public StringMember WIN_221_EDIT_IZV_SKONTOPRO { get; } = new StringMember() { Id = 27 };
        public StringMember WIN_221_EDIT_IZV_SKONTOABS { get; } = new StringMember() { Id = 28 };
        public StringMember WIN_221_TEXT_PURPCODE { get; } = new StringMember() { Id = 29 };
        public SListMember WIN_221_LISTBUTTON_IZV_PURPCODE { get; } = new SListMember() { Id = 30 };
        public StringMember WIN_221_TEXT_178 { get; } = new StringMember() { Id = 31 };
        public SListMember WIN_221_LISTEDIT_IZV_REF_AUFTRAG { get; } = new SListMember() { Id = 32 };
        public StringMember WIN_221_TEXT_21 { get; } = new StringMember() { Id = 33 };
        public SListMember WIN_221_LISTEDIT_IZV_ZWECK1 { get; } = new SListMember() { Id = 34 };
        public SListMember WIN_221_LISTEDIT_IZV_ZWECK2 { get; } = new SListMember() { Id = 35 };
        public SListMember WIN_221_LISTEDIT_IZV_ZWECK3 { get; } = new SListMember() { Id = 36 };
        public SListMember WIN_221_LISTEDIT_IZV_ZWECK4 { get; } = new SListMember() { Id = 37 };
        /// <summary>
        /// CaptionMember entries such as this one all start with the same empty Default. Giving one
        /// a different starting caption means changing only its own initializer, and the others are
        /// not affected.
        /// </summary>
        public CaptionMember WIN_221_GROUPBOX_MANDAT { get; } = new CaptionMember() { Id = 38, Default = "" };
        public StringMember WIN_221_TEXT_179 { get; } = new StringMember() { Id = 39 };
        public CaptionMember WIN_221_PUSHBUTTON_MANDAT { get; } = new CaptionMember() { Id = 40, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_MANDAT_NEU { get; } = new CaptionMember() { Id = 41, Default = "" };
        public CaptionMember WIN_221_GROUPBOX_SEQUENZ { get; } = new CaptionMember() { Id = 42, Default = "" };
        /// <summary>
        /// The four CheckbuttonMember properties starting here hold the consecutive Ids 43 to 46
        /// and are declared as separate objects. Nothing in this class links their states to one
        /// another.
        /// </summary>
        public CheckbuttonMember WIN_221_RADIOBUTTON_EINMALIG { get; } = new CheckbuttonMember() { Id = 43 };
        public CheckbuttonMember WIN_221_RADIOBUTTON_ERSTE { get; } = new CheckbuttonMember() { Id = 44 };
        public CheckbuttonMember WIN_221_RADIOBUTTON_WIEDERKEHREND { get; } = new CheckbuttonMember() { Id = 45 };
        public CheckbuttonMember WIN_221_RADIOBUTTON_LETZTE { get; } = new CheckbuttonMember() { Id = 46 };
        public CaptionMember WIN_221_GROUPBOX_ULTIMATE1 { get; } = new CaptionMember() { Id = 47, Default = "" };
        public StringMember WIN_221_EDIT_ULTIMATE_AG { get; } = new StringMember() { Id = 48 };
        public CaptionMember WIN_221_GROUPBOX_ULTIMATE2 { get; } = new CaptionMember() { Id = 49, Default = "" };
        public StringMember WIN_221_EDIT_ULTIMATE_KND { get; } = new StringMember() { Id = 50 };
        public CaptionMember WIN_221_GROUPBOX_169 { get; } = new CaptionMember() { Id = 51, Default = "" };
        public StringMember WIN_221_TEXT_58 { get; } = new StringMember() { Id = 52 };
        public SListMember WIN_221_LISTBUTTON_IZV_TURNUS { get; } = new SListMember() { Id = 53 };
        public StringMember WIN_221_TEXT_60 { get; } = new StringMember() { Id = 54 };
        public StringMember WIN_221_EDIT_IZV_BEGINN { get; } = new StringMember() { Id = 55 };
        public CaptionMember WIN_221_PUSHBUTTON_DATUM_BEGINN { get; } = new CaptionMember() { Id = 56, Default = "" };
        public StringMember WIN_221_EDIT_IZV_ENDE { get; } = new StringMember() { Id = 57 };
        public CaptionMember WIN_221_PUSHBUTTON_DATUM_ENDE { get; } = new CaptionMember() { Id = 58, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_FAELLIG_PLUS { get; } = new CaptionMember() { Id = 59, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_FAELLIG_MINUS { get; } = new CaptionMember() { Id = 60, Default = "" };
        /// <summary>
        /// Apart from the run 43 to 46, the only CheckbuttonMember entries are this one with Id 61
        /// and the one with Id 112, which makes six in all.
        /// </summary>
        public CheckbuttonMember WIN_221_CHECKBOX_BANK_VW { get; } = new CheckbuttonMember() { Id = 61 };
        public StringMember WIN_221_TEXT_KAT { get; } = new StringMember() { Id = 62 };
        public SListMember WIN_221_LISTEDIT_KAT { get; } = new SListMember() { Id = 63 };
        public SListMember WIN_221_LISTEDIT_UKAT { get; } = new SListMember() { Id = 64 };
        public CaptionMember WIN_221_PUSHBUTTON_FIBU { get; } = new CaptionMember() { Id = 65, Default = "" };
        public StringMember WIN_221_TEXT_BELEGNR { get; } = new StringMember() { Id = 66 };
        public StringMember WIN_221_EDIT_IZV_BELEGNR { get; } = new StringMember() { Id = 67 };
        public CaptionMember WIN_221_PUSHBUTTON_SAMMELRECHNUNG { get; } = new CaptionMember() { Id = 68, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_NEU { get; } = new CaptionMember() { Id = 69, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_LOE { get; } = new CaptionMember() { Id = 70, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_FIND { get; } = new CaptionMember() { Id = 71, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_DUP { get; } = new CaptionMember() { Id = 72, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_MASSENZAHLUNG { get; } = new CaptionMember() { Id = 73, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_MEDA { get; } = new CaptionMember() { Id = 74, Default = "" };
        /// <summary>
        /// This entry is declared as an SListMember rather than a CaptionMember, so it is created
        /// without a Default. Its Id 75 still sits in the ascending sequence between the caption
        /// members with Ids 74 and 76.
        /// </summary>
        public SListMember WIN_221_PUSHBUTTON_LISTE { get; } = new SListMember() { Id = 75 };
        public CaptionMember WIN_221_PUSHBUTTON_REPORT { get; } = new CaptionMember() { Id = 76, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_DRUCK { get; } = new CaptionMember() { Id = 77, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_TOP { get; } = new CaptionMember() { Id = 78, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_PREV10 { get; } = new CaptionMember() { Id = 79, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_PREV { get; } = new CaptionMember() { Id = 80, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_NEXT { get; } = new CaptionMember() { Id = 81, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_NEXT10 { get; } = new CaptionMember() { Id = 82, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_BOT { get; } = new CaptionMember() { Id = 83, Default = "" };
        public CaptionMember WIN_221_PUSHBUTTON_SPEI { get; } = new CaptionMember() { Id = 84, Default = "" };
        public StringMember WIN_221_TEXT_20 { get; } = new StringMember() { Id = 85 };
        public StringMember WIN_221_TEXT_NAE_FAELL { get; } = new StringMember() { Id = 86 };
        public StringMember WIN_221_TEXT_IZV_BETRAG { get; } = new StringMember() { Id = 87 };
        public StringMember WIN_221_TEXT_IZV_ANAME { get; } = new StringMember() { Id = 88 };
        public StringMember WIN_221_TEXT_IZV_ABLZ { get; } = new StringMember() { Id = 89 };
        public StringMember WIN_221_TEXT_IZV_ABIC { get; } = new StringMember() { Id = 90 };
        public StringMember WIN_221_TEXT_IZV_ABNKNAME { get; } = new StringMember() { Id = 91 };
        public StringMember WIN_221_TEXT_IZV_EBNKNAME { get; } = new StringMember() { Id = 92 };
        public StringMember WIN_221_TEXT_165 { get; } = new StringMember() { Id = 93 };
        public StringMember WIN_221_TEXT_171 { get; } = new StringMember() { Id = 94 };
        public StringMember WIN_221_TEXT_172 { get; } = new StringMember() { Id = 95 };
        public StringMember WIN_221_TEXT_166 { get; } = new StringMember() { Id = 96 };
        public StringMember WIN_221_TEXT_IZV_AKTONR { get; } = new StringMember() { Id = 97 };
        public StringMember WIN_221_TEXT_IZV_AIBAN { get; } = new StringMember() { Id = 98 };
        public StringMember WIN_221_TEXT_191 { get; } = new StringMember() { Id = 99 };
        /// <summary>
        /// This is a CaptionMember with Id 100. The StringMember entries that follow, with Ids 101
        /// to 104, continue the numbering without a gap.
        /// </summary>
        public CaptionMember WIN_221_GROUPBOX_SUMMEN { get; } = new CaptionMember() { Id = 100, Default = "" };
        public StringMember WIN_221_TEXT_ANZ_UEB { get; } = new StringMember() { Id = 101 };
        public StringMember WIN_221_TEXT_SUM_UEB { get; } = new StringMember() { Id = 102 };
        public StringMember WIN_221_TEXT_ANZ_LAST { get; } = new StringMember() { Id = 103 };
        public StringMember WIN_221_TEXT_SUM_LAST { get; } = new StringMember() { Id = 104 };
        public StringMember WIN_221_TEXT_200 { get; } = new StringMember() { Id = 105 };
        public StringMember WIN_221_TEXT_IZV_EBNKNAME_2 { get; } = new StringMember() { Id = 106 };
        public StringMember WIN_221_TEXT_SALDO1 { get; } = new StringMember() { Id = 107 };
        public StringMember WIN_221_TEXT_SALDO2 { get; } = new StringMember() { Id = 108 };
        public StringMember WIN_221_EDIT_IZV_REF_MANDAT { get; } = new StringMember() { Id = 109 };
        public StringMember WIN_221_EDIT_IZV_DATUM_MANDAT { get; } = new StringMember() { Id = 110 };
        public StringMember WIN_221_TEXT_187 { get; } = new StringMember() { Id = 111 };
        public CheckbuttonMember WIN_221_CHECKBOX_MEDA { get; } = new CheckbuttonMember() { Id = 112 };
        public StringMember WIN_221_TEXT_KREDITLINIE1 { get; } = new StringMember() { Id = 113 };
        public StringMember WIN_221_TEXT_KREDITLINIE2 { get; } = new StringMember() { Id = 114 };
        public StringMember WIN_221_TEXT_206 { get; } = new StringMember() { Id = 115 };
        public StringMember WIN_221_TEXT_VERSANDDATUM { get; } = new StringMember() { Id = 116 };
        public StringMember WIN_221_TEXT_216 { get; } = new StringMember() { Id = 117 };
        public StringMember WIN_221_TEXT_VERSANDUHRZEIT { get; } = new StringMember() { Id = 118 };
        /// <summary>
        /// This is the last member. Id 119 is the highest in use, and with the gap at 2 the class
        /// declares 118 members.
        /// </summary>
        public StringMember WIN_221_TEXT_218 { get; } = new StringMember() { Id = 119 };

        /// <summary>
        /// The base constructor receives String.Empty before this body runs. The member
        /// initializers above have already run at that point, because C# runs instance initializers
        /// ahead of the base constructor call.
        /// </summary>
        public Win221DummyBackendViewModel():base(System.String.Empty)
        {
            // The helper field comes from the base type and is assigned only after base
            // construction has finished, so the base constructor cannot see this BackendHelper.
            // The helper is built from this fully initialized instance, together with an empty
            // string as its second argument.
            this.helper = new BackendHelper(this, "");
        }
    }
}
