/*
 * Extends the DevExpress PDF viewer so its save dialogs propose DefaultFileName. SaveAs is
 * replaced: it shows its own PDF-only dialog and copies the in-memory document into the chosen
 * file.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.PdfViewer;
using DevExpress.XtraPrinting.Native;
using DevExpress.Xpf.Printing;
using System.IO;

namespace ProfiCash.Common
{
    public class CustomPdfViewerControlEx : PdfViewerControl
    {
        /// <summary>
        /// Defaults to empty; it is read each time a dialog is created, so later changes apply to
        /// the next save.
        /// </summary>
        public static readonly DependencyProperty DefaultFileNameProperty =
            DependencyProperty.Register("DefaultFileName",
            typeof(string),
            typeof(CustomPdfViewerControlEx),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty PageOrientationProperty =
            DependencyProperty.Register("PageOrientation",
            typeof(PageOrientation),
            typeof(CustomPdfViewerControlEx),
            new FrameworkPropertyMetadata(PageOrientation.Auto, FrameworkPropertyMetadataOptions.None,
                (obj, args) => ((CustomPdfViewerControlEx)obj).OnPageOrientationChanged(
                    (PageOrientation)args.OldValue, (PageOrientation)args.NewValue)));

        public string DefaultFileName
        {
            get { return (string)GetValue(DefaultFileNameProperty); }
            set { SetValue(DefaultFileNameProperty, value); }
        }

        /// <summary>
        /// Dialog the base viewer creates by default, using the viewer's localized PDF extension
        /// and filter.
        /// </summary>
        protected override SaveFileDialogService CreateDefaultSaveFileDialogService()
        {
            return new SaveFileDialogService()
            {
                DefaultExt = PdfViewerLocalizer.GetString(PdfViewerStringId.SaveFileDialogPdfFileExtension),
                Filter = PdfViewerLocalizer.GetString(PdfViewerStringId.SaveFileDialogPDFFilesFilter),
                DefaultFileName = DefaultFileName
            };
        }

        private void OnPageOrientationChanged(PageOrientation oldValue, PageOrientation newValue)
        {
        }

        protected override void SaveAs()
        {
            var defaultExtension = "pdf";
            // Builds a single filter entry of the form label (*.pdf)|*.pdf from the localized PDF
            // file type name.
            var filters = PrintingLocalizer.GetString(PrintingStringId.FileTypePdf) + " (*." + defaultExtension + ")|*." + defaultExtension;
            var saveFileDialogService = new SaveFileDialogService() { DefaultExt = defaultExtension, Filter = filters, DefaultFileName = DefaultFileName };
            bool? result = ((ISaveFileDialogService)saveFileDialogService).ShowDialog((Action<CancelEventArgs>)null, (IFileInfo)null);
            // Only true means the user confirmed; false or null skips saving.
            if (result == true)
            {
                // The document is written only when DocumentSource is a MemoryStream; any other
                // source makes the save do nothing.
                var mem = DocumentSource as MemoryStream;
                if (mem != null)
                {
                    var fileName = ((ISaveFileDialogService)saveFileDialogService).File.GetFullName();
                    // File.Create replaces an existing file of that name.
                    var savefile = File.Create(fileName);
                    // Rewinding first copies the whole document even if the stream was read
                    // before.
                    mem.Position = 0;
                    mem.CopyTo(savefile);
                    savefile.Flush();
                    savefile.Close();
                }
            }
        }
    }
}
