namespace ProfiCash.Helpers
{
    /// <summary>
    /// The captions of the buttons of the next message box. Whoever sets other captions for one
    /// message box puts the old ones back afterwards; null means the message box's own caption.
    /// </summary>
    public static class MessageBoxButtonHelper
    {
        public static string YesButtonText { get; set; }

        public static string NoButtonText { get; set; }

        public static string OkButtonText { get; set; }

        public static string CancelButtonText { get; set; }
    }
}
