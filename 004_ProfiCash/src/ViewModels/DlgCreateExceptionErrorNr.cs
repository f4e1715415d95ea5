namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Return codes a view model gives DlgCreateException itself when it refuses to open,
    /// besides the 0, -1 and -2 the dialogs use.
    /// </summary>
    public static class DlgCreateExceptionErrorNr
    {
        /// <summary>
        /// No account the screen needs exists.
        /// </summary>
        public const int NoAccounts = -3;
    }
}
