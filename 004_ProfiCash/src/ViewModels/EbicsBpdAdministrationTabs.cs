namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Tab indexes of the EBICS bank parameter view: the submission deadlines are the third tab,
    /// after the bank parameters and the participants (Captions.EbicsBpdManagement_TAB_*).
    /// </summary>
    public enum EbicsBpdAdministrationTabs
    {
        EinreichungsfristAnpassen = 2
    }
}
