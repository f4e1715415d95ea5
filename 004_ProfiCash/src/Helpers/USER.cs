namespace ProfiCash.Helpers
{
    /// <summary>
    /// Windows message IDs. Custom ones are offsets from USER (0x0400); for example, HBCI_STOP is
    /// 0x0400 + 51 = 0x0433.
    /// </summary>
    public enum WM
    {
        SETTEXT = 0x0C,
        COPYDATA = 0x004A,

        USER = 0x0400,
        HBCI_STOP = 0x0400 + 51,
        HBCI_STOPPED = 0x0400 + 52,
        HBCI_DO = 0x0400 + 53,
        HBCI_DONE = 0x0400 + 54,
        HBCI_STARTED = 0x0400 + 55,
        HBCI_SIGN = 0x0400 + 56,
        HBCI_CANCEL = 0x0400 + 57,

        W171_SET_TEXTEDIT = 0x0400 + 59,
        W171_NO_CANCEL = 0x0400 + 60,

        EBICS_STARTED = 0x0400 + 70,
        EBICS_STOPPED = 0x0400 + 71,
        EBICS_DO = 0x0400 + 72,
        EBICS_CANCEL = 0x0400 + 73,
        EBICS_DONE = 0x0400 + 74,
        EBICS_STOP = 0x0400 + 75,

        WPCUPD = 0x0400 + 100,
        WPCUPD_CHECK = 0x0400 + 101,

        WM_HBCI_VOP_RESP = 0x0400 + 132,
        WM_HBCI_VOP_RESP_CHECK = 0x0400 + 133,
        WM_HBCI_VOP_STATUS = 0x0400 + 134,
        WM_HBCI_VOP_TIMEOUT = 0x0400 + 135,
        WM_HBCI_VOP_STOP = 0x0400 + 136
    }

    /// <summary>
    /// Field order and types follow the Win32 COPYDATASTRUCT sent with COPYDATA.
    /// </summary>
    public struct COPYDATACONSTRUCT
    {
        public nint dwData;
        public int cbData;
        public nint lpData;
    }
}
