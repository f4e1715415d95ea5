namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Native dialog buttons: Update is what dlg_button answers when a save was confirmed, Print
    /// is the id of the print button.
    /// </summary>
    public enum Buttons
    {
        Update = 2,
        Print = 3
    }
}
