namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Control Ids of the native dialog 224 (EBICS bank parameter data): the Ids of the
    /// EbicsBpdAdministrationViewModel members of the same names.
    /// </summary>
    public enum DLG_224_DatabaseNativeValue
    {
        DLG_224_PUSHBUTTON_BPD_AENDERN = 5,
        DLG_224_EDIT_KND_ID = 8,
        DLG_224_EDIT_BLZ = 10,
        DLG_224_EDIT_HOSTNAME_EBICS = 15,
        DLG_224_EDIT_URL = 17,
        DLG_224_PUSHBUTTON_BPD_LOESCHEN = 21,
        DLG_224_PUSHBUTTON_BPD_CLR = 22,
        DLG_224_LBOX_ZUGEL_ANWENDER = 26,
        DLG_224_LBOX_NICHT_ZUGEL_ANWENDER = 28,
        DLG_224_PUSHBUTTON_ANW_HINZU = 29,
        DLG_224_PUSHBUTTON_ANW_LOESCHEN = 30,
        DLG_224_PUSHBUTTON_ANW_AENDERN = 39
    }
}
