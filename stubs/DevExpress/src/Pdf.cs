// Stand-in for DevExpress PDF (DevExpress.Pdf, DevExpress.Xpf.PdfViewer), written from the
// project's callers. WPF does not run here and no PDF library is at hand: a document processor
// keeps its pages in memory and measures text with System.Drawing, but writes, draws and prints
// nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.Mvvm.UI;

namespace DevExpress.Pdf
{
    /// <summary>Page sizes in points (1/72 inch).</summary>
    public static class PdfPaperSize
    {
        public static PdfRectangle A4 => new PdfRectangle(0, 0, 595, 842);
    }

    public enum PdfStringAlignment
    {
        Near,
        Center,
        Far,
    }

    [Flags]
    public enum PdfStringFormatFlags
    {
        NoWrap = 1,
    }

    public enum PdfStringTrimming
    {
        None,
        EllipsisCharacter,
    }

    public class PdfStringFormat
    {
        public static PdfStringFormat GenericDefault => new PdfStringFormat();

        public PdfStringAlignment Alignment { get; set; }

        public PdfStringAlignment LineAlignment { get; set; }

        public PdfStringFormatFlags FormatFlags { get; set; }

        public PdfStringTrimming Trimming { get; set; }
    }

    public class PdfRectangle
    {
        public PdfRectangle(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }

        public double Left { get; }

        public double Bottom { get; }

        public double Right { get; }

        public double Top { get; }

        public double Width => Right - Left;

        public double Height => Top - Bottom;
    }

    public class PdfPage
    {
        internal PdfPage(PdfRectangle mediaBox)
        {
            MediaBox = mediaBox;
        }

        public PdfRectangle MediaBox { get; }
    }

    public class PdfDocument
    {
        public IList<PdfPage> Pages { get; } = new List<PdfPage>();

        public string Title { get; set; }
    }

    public class PdfPrinterSettings
    {
        public PrinterSettings Settings { get; } = new PrinterSettings();
    }

    public class PdfPrintPageEventArgs : EventArgs
    {
        public PdfPrintPageEventArgs(int pageNumber, int pageCount)
        {
            PageNumber = pageNumber;
            PageCount = pageCount;
        }

        public int PageNumber { get; }

        public int PageCount { get; }
    }

    /// <summary>Drawing on PDF pages; text is measured with System.Drawing, nothing is drawn.</summary>
    public class PdfGraphics : IDisposable
    {
        internal PdfGraphics()
        {
        }

        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRect, PdfStringFormat format)
        {
        }

        public void DrawString(string text, Font font, Brush brush, float x, float y, PdfStringFormat format)
        {
        }

        public void DrawString(string text, Font font, Brush brush, float x, float y)
        {
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
        }

        public void FillRectangle(Brush brush, RectangleF rect)
        {
        }

        public void DrawImage(Image image, RectangleF bounds)
        {
        }

        public SizeF MeasureString(string text, Font font, PdfStringFormat format, double dpiX, double dpiY)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.PageUnit = GraphicsUnit.Point;
                return graphics.MeasureString(text ?? string.Empty, font);
            }
        }

        public SizeF MeasureString(string text, Font font, SizeF layoutArea, PdfStringFormat format, double dpiX, double dpiY)
        {
            return MeasureString(text, font, format, dpiX, dpiY);
        }

        public void AddToPageForeground(PdfPage page, double dpiX, double dpiY)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Creates PDF documents page by page; the pages are kept, nothing is written or printed.</summary>
    public class PdfDocumentProcessor : IDisposable
    {
        public event EventHandler<PdfPrintPageEventArgs> PrintPage;

        public PdfDocument Document { get; private set; }

        public void CreateEmptyDocument(Stream stream)
        {
            Document = new PdfDocument();
        }

        public void CreateEmptyDocument(string path)
        {
            Document = new PdfDocument();
        }

        public PdfGraphics CreateGraphics()
        {
            return new PdfGraphics();
        }

        public void RenderNewPage(PdfRectangle pageSize, PdfGraphics graphics, double dpiX, double dpiY)
        {
            Document.Pages.Add(new PdfPage(pageSize));
        }

        public void Print(PdfPrinterSettings printerSettings)
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public enum PdfViewerStringId
    {
        SaveFileDialogPdfFileExtension,
        SaveFileDialogPDFFilesFilter,
    }

    public static class PdfViewerLocalizer
    {
        public static string GetString(PdfViewerStringId id)
        {
            return id.ToString();
        }
    }

    /// <summary>Shows a PDF document (DocumentSource); nothing is shown here.</summary>
    public class PdfViewerControl : System.Windows.Controls.Control
    {
        public static readonly System.Windows.DependencyProperty DocumentSourceProperty =
            System.Windows.DependencyProperty.Register("DocumentSource", typeof(object), typeof(PdfViewerControl), new System.Windows.PropertyMetadata(null));

        public object DocumentSource
        {
            get { return GetValue(DocumentSourceProperty); }
            set { SetValue(DocumentSourceProperty, value); }
        }

        protected virtual SaveFileDialogService CreateDefaultSaveFileDialogService()
        {
            return new SaveFileDialogService();
        }

        protected virtual void SaveAs()
        {
        }
    }
}
