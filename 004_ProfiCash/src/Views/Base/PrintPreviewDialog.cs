using DevExpress.Xpf.Core;

namespace ProfiCash.Views.Base
{
    /// <summary>
    /// The dialog service of the main window that shows print previews modally. Callers ask the
    /// main window view model for it by its name, "PrintPreviewDialog".
    /// </summary>
    public class PrintPreviewDialog : DialogService
    {
        public PrintPreviewDialog()
        {
            Name = nameof(PrintPreviewDialog);
        }
    }
}
