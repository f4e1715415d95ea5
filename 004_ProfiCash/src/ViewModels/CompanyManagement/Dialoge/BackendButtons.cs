namespace ProfiCash.ViewModels.CompanyManagement.Dialoge
{
    /// <summary>
    /// Control Ids of the OK and Cancel push buttons that the backend dialogs share (1 and 2, as
    /// the DLG_*_PUSHBUTTON_OK/CANCEL members of the other dialogs have them).
    /// </summary>
    public enum BackendButtons
    {
        BUTTON_OK = 1,
        BUTTON_CANCEL = 2
    }
}
