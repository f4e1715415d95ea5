/*
 * Window message numbers for exchanging text, data and status between windows. SETTEXT, COPYDATA
 * and USER carry the standard Win32 values, and every other member is an offset from USER, which
 * places it in the application-defined message range. The struct matches the field layout of the
 * Win32 COPYDATASTRUCT sent with WM_COPYDATA.
 */
namespace ProfiCash.Helpers
{
    public enum WM
    {
        SETTEXT = 0x0C,
        COPYDATA = 0x004A,

        USER = 0x0400,
        /// <summary>
        /// Offsets are fixed numbers, so HBCI_STOP is 0x0400 + 51 = 1075. Sender and receiver must
        /// agree on each offset exactly.
        /// </summary>
        HBCI_STOP = USER + 51,
        HBCI_STOPPED = USER + 52,
        HBCI_DO = USER + 53,
        HBCI_DONE = USER + 54,
        HBCI_STARTED = USER + 55,
        HBCI_SIGN = USER + 56,
        HBCI_CANCEL = USER + 57,

        W171_SET_TEXTEDIT = USER + 59,
        W171_NO_CANCEL = USER + 60,

        EBICS_STARTED = USER + 70,
        EBICS_STOPPED = USER + 71,
        EBICS_DO = USER + 72,
        EBICS_CANCEL = USER + 73,
        EBICS_DONE = USER + 74,
        EBICS_STOP = USER + 75,

        WPCUPD = USER + 100,
        WPCUPD_CHECK = USER + 101,

        WM_HBCI_VOP_RESP = USER + 132,
        WM_HBCI_VOP_RESP_CHECK = USER + 133,
        WM_HBCI_VOP_STATUS = USER + 134,
        WM_HBCI_VOP_TIMEOUT = USER + 135,
        WM_HBCI_VOP_STOP = USER + 136
    }

    /// <summary>
    /// Field order and types must stay as declared for native marshalling. cbData is the byte count
    /// of the buffer that lpData points to.
    /// </summary>
    public struct COPYDATACONSTRUCT
    {
        public nint dwData;
        public int cbData;
        public nint lpData;
    }
}
