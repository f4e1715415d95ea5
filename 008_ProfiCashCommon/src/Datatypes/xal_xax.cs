/*
 * Declares managed mirrors of native records, a callback type and a document type list, used to
 * pass data to and from a native library through P/Invoke. The structs use the default sequential
 * layout, so field order here fixes the native byte layout. IntPtr fields carry raw native
 * addresses that the marshaller copies but never follows. Most strings are fixed inline buffers
 * declared with ByValTStr.
 */
using System;
using System.Runtime.InteropServices;

namespace ProfiCash.Common.Datatypes
{
    /// <summary>
    /// Cdecl means the native caller cleans the stack. A delegate handed to native code must stay
    /// referenced on the managed side for as long as native code may call it, or the garbage
    /// collector can reclaim it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FormatFunc(IntPtr line);

    /// <summary>
    /// Inserting, removing or retyping any field shifts every later offset, and the native side
    /// would then read the wrong bytes.
    /// </summary>
    public struct DOC
    {
        public int magic;
        public int page;
        public int ntitles;
        /// <summary>
        /// Only the address is copied. Reading what lies behind titles or lines takes explicit
        /// Marshal calls.
        /// </summary>
        public IntPtr titles;
        public IntPtr last_titles_elem;
        public int nlines;
        public IntPtr lines;
        public IntPtr last_lines_elem;
        public int line_height;
        public int maxwidth;
        public int topline;
        public int horg;
        /// <summary>
        /// Both font fields are embedded by value, so each adds one pointer-sized slot.
        /// </summary>
        public XVT_FNTID font;
        public XVT_FNTID font_fett;

        /// <summary>
        /// SizeConst counts characters including the terminator, so at most 260 characters survive
        /// marshalling, and longer text is cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string dlgbox_title;

        public IntPtr p_rcd;
        public int loeschen;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string datei_dir;

        public int mit_leerzeile;
        public int font_datei_offset;

        /// <summary>
        /// With this 30-character buffer, search text keeps at most 29 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string suchtext;

        public int aktiv;
        public int is_datei;
        /// <summary>
        /// Marshalled as a native function pointer to a FormatFunc.
        /// </summary>
        public FormatFunc listfunc;
        public int Qu;
        public int type;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 252)]
        public string frei;
    }

    public struct DOC_D115_DAT
    {
        public int tag;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string szDaten;

        public int lDaten;
        public int nMode;
    }

    public struct DOC_D158
    {
        public IntPtr dat;
        public int instanz;
        public int ok;

        /// <summary>
        /// The managed array must have exactly 80 elements when marshalled, or marshalling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public byte[] session;
    }

    /// <summary>
    /// The pick list the backend hands to the pick list dialog (DOC_D158 of the native module)
    /// and reads back after it closes. Only the fields the dialog uses are known; their native
    /// order and sizes are not in the repository, so this layout is the program's own. A class,
    /// so that the dialog's changes reach the copy that is written back to the backend.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class DOC_PICKLIST
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string titel;

        public int tag;
        public int mode;
        public int lbox_ctl_id;
        public IntPtr slist;
        public IntPtr slist_old;
        public int index;
        public int AnzTabStops;

        /// <summary>
        /// TabStops must hold exactly 8 ints when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] TabStops;

        public int datum;
        public int bankverwaltet;
        public int chg_datum;
        public int ok;
    }

    public struct DOC_EINGABE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string titel;

        public int dlg_id;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 55)]
        public string f_text1;

        /// <summary>
        /// Each of the four input buffers keeps at most 99 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string eingabe1;

        public int len1;
        public int typ1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 55)]
        public string f_text2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string eingabe2;

        public int len2;
        public int typ2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 55)]
        public string f_text3;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string eingabe3;

        public int len3;
        public int typ3;
        public int clear3;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 55)]
        public string f_text4;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string eingabe4;

        public int len4;
        public int typ4;
        public int ok;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string f_text_checkbox;

        public int checked4;
        public IntPtr pSlist;
    }

    public struct DOC_INFO
    {
        /// <summary>
        /// Padding follows the 2-byte art, so win lands at offset 4 in a 32-bit process or 8 in a
        /// 64-bit one.
        /// </summary>
        public short art;
        public IntPtr win;
        public short resistent;
        public short wait;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string titel;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string text1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string text2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string text3;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string text4;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string text5;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string button;
    }

    /// <summary>
    /// There is no member for 0, so default(DocumentType) matches no name.
    /// </summary>
    public enum DocumentType
    {
        DOC_TYPE_PTK = 1,
        DOC_TYPE_KNTR = 2,
        DOC_TYPE_FUS = 3,
        DOC_TYPE_MND = 4,
        DOC_TYPE_UMND = 5,
        DOC_TYPE_EXP = 6,
        DOC_TYPE_IMP = 7,
        DOC_TYPE_SCH = 8,
        DOC_TYPE_ELV = 9,
        DOC_TYPE_EBPD = 10,
        DOC_TYPE_BRF = 11,
        DOC_TYPE_UMSRPT = 12,
        DOC_TYPE_AUFRPT = 13,
        DOC_TYPE_UNT = 14,
        DOC_TYPE_AUF = 15,
        DOC_TYPE_VPD = 16,
        DOC_TYPE_JOB = 17,
        DOC_TYPE_UMS = 18,
        DOC_TYPE_XML = 19,
        DOC_TYPE_DKI = 20,
        DOC_TYPE_PDF = 21,
        DOC_TYPE_MIT = 22,
        DOC_TYPE_BPC = 23,
        DOC_TYPE_UPC = 24,
        DOC_TYPE_KTO = 25,
        DOC_TYPE_LIC = 26,
        DOC_TYPE_UPG = 27,
        DOC_TYPE_PTKD = 28,
        DOC_TYPE_OTH = 29,
        DOC_TYPE_DFUE = 30,
        DOC_TYPE_PTKBOOK = 31
    }

    public struct LST_NODE
    {
        public IntPtr line;
        public IntPtr next;
    }

    public struct PRINT_RCD
    {
        /// <summary>
        /// With no MarshalAs, this string goes across as a pointer to a separately allocated native
        /// string, not an inline buffer.
        /// </summary>
        public string data;
    }

    public struct XVT_FNTID
    {
        /// <summary>
        /// Its size is the pointer size: 4 bytes in a 32-bit process, 8 in a 64-bit one.
        /// </summary>
        public UIntPtr dummy;
    }

    public struct s_slist
    {
        /// <summary>
        /// Walking the list means reading each element at first, then at each next, with
        /// Marshal.PtrToStructure.
        /// </summary>
        public IntPtr first;
        public int magic;
    }

    public struct s_slist_elt
    {
        public IntPtr next;
        public IntPtr sx;
        public int data;
        public int is_selected;
    }
}
