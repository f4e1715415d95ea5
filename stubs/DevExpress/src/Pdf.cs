// Stand-in for DevExpress PDF (DevExpress.Pdf, DevExpress.Xpf.PdfViewer), written from the
// project's callers. WPF does not run here and no PDF library is at hand: the graphics keep the
// text the program draws (measured with System.Drawing; lines, fills and images are not kept), a
// document processor keeps its pages with that text and, when disposed, writes them as a plain
// text-only PDF to its stream or file, and the viewer shows the text of such a PDF page by page.
// Nothing is printed (there is no printer here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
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

        /// <summary>The text on the page, in points from its top left corner.</summary>
        internal List<PdfText> Texts { get; } = new List<PdfText>();
    }

    /// <summary>A text drawn at X, Y (its top left corner) in a font of Size points.</summary>
    internal sealed class PdfText
    {
        internal PdfText(string text, double size, double x, double y)
        {
            Text = text;
            Size = size;
            X = x;
            Y = y;
        }

        internal string Text { get; }

        internal double Size { get; }

        internal double X { get; }

        internal double Y { get; }
    }

    /// <summary>
    /// Writes pages as a PDF whose content is their text only (Helvetica, WinAnsi) and reads the
    /// pages and text back from such a PDF.
    /// </summary>
    internal static class PdfTextFile
    {
        private static readonly Encoding Ansi = Encoding.GetEncoding(1252);

        internal static void Write(Stream stream, IList<PdfPage> pages)
        {
            var offsets = new List<long>();
            var start = stream.Position;
            void Put(string text)
            {
                var bytes = Ansi.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
            void Object(string body)
            {
                offsets.Add(stream.Position - start);
                Put(offsets.Count + " 0 obj\n" + body + "\nendobj\n");
            }
            Put("%PDF-1.4\n");
            Object("<< /Type /Catalog /Pages 2 0 R >>");
            Object("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>");
            Object("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (var page in pages)
            {
                var box = page.MediaBox;
                var content = new StringBuilder();
                foreach (var text in page.Texts)
                {
                    // PDF measures from the bottom left; the baseline lies about 0.9 of the size below the top.
                    content.Append(Invariant("BT /F1 {0:0.###} Tf {1:0.###} {2:0.###} Td (", text.Size, box.Left + text.X, box.Top - text.Y - 0.9 * text.Size))
                        .Append(Regex.Replace(text.Text ?? string.Empty, @"[\\()\r\n]", m => m.Value == "\r" ? "\\r" : m.Value == "\n" ? "\\n" : "\\" + m.Value))
                        .Append(") Tj ET\n");
                }
                Object(Invariant("<< /Type /Page /Parent 2 0 R /MediaBox [{0:0.###} {1:0.###} {2:0.###} {3:0.###}] /Resources << /Font << /F1 3 0 R >> >> /Contents {4} 0 R >>",
                    box.Left, box.Bottom, box.Right, box.Top, offsets.Count + 2));
                Object("<< /Length " + Ansi.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "endstream");
            }
            var xref = stream.Position - start;
            Put("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            offsets.ForEach(offset => Put(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n"));
            Put("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
        }

        /// <summary>The pages of a PDF this class wrote, with their text; none for another file.</summary>
        internal static List<PdfPage> Read(byte[] pdf)
        {
            var pages = new List<PdfPage>();
            var number = @"(-?[\d.]+)";
            var pagePattern = new Regex(@"/MediaBox \[" + number + " " + number + " " + number + " " + number + @"\][^\n]*\nendobj\n\d+ 0 obj\n<< /Length \d+ >>\nstream\n(.*?)endstream", RegexOptions.Singleline);
            var textPattern = new Regex(@"BT /F1 " + number + " Tf " + number + " " + number + @" Td \(((?:\\.|[^\\)])*)\) Tj ET");
            foreach (Match page in pagePattern.Matches(Ansi.GetString(pdf ?? new byte[0])))
            {
                double Number(Group group) => double.Parse(group.Value, CultureInfo.InvariantCulture);
                var box = new PdfRectangle(Number(page.Groups[1]), Number(page.Groups[2]), Number(page.Groups[3]), Number(page.Groups[4]));
                var read = new PdfPage(box);
                foreach (Match text in textPattern.Matches(page.Groups[5].Value))
                {
                    var size = Number(text.Groups[1]);
                    var value = Regex.Replace(text.Groups[4].Value, @"\\(.)", m => m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
                    read.Texts.Add(new PdfText(value, size, Number(text.Groups[2]) - box.Left, box.Top - Number(text.Groups[3]) - 0.9 * size));
                }
                pages.Add(read);
            }
            return pages;
        }

        private static string Invariant(string format, params object[] values)
        {
            return string.Format(CultureInfo.InvariantCulture, format, values);
        }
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

    /// <summary>
    /// Drawing on PDF pages: keeps the text drawn (placed as its format aligns it, measured with
    /// System.Drawing) for the page it is rendered on; lines, fills and images are not kept.
    /// </summary>
    public class PdfGraphics : IDisposable
    {
        private readonly List<PdfText> texts = new List<PdfText>();

        internal PdfGraphics()
        {
        }

        /// <summary>Draws the text in the rectangle, aligned in it as the format says.</summary>
        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRect, PdfStringFormat format)
        {
            var size = MeasureString(text, font, format, 72, 72);
            texts.Add(new PdfText(text, font.SizeInPoints,
                Align(layoutRect.Left, layoutRect.Width - size.Width, format?.Alignment),
                Align(layoutRect.Top, layoutRect.Height - size.Height, format?.LineAlignment)));
        }

        /// <summary>Draws the text at the point, which it starts at, is centred on or ends at as the format says.</summary>
        public void DrawString(string text, Font font, Brush brush, float x, float y, PdfStringFormat format)
        {
            var size = MeasureString(text, font, format, 72, 72);
            texts.Add(new PdfText(text, font.SizeInPoints, Align(x, -size.Width, format?.Alignment), Align(y, -size.Height, format?.LineAlignment)));
        }

        public void DrawString(string text, Font font, Brush brush, float x, float y)
        {
            DrawString(text, font, brush, x, y, null);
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

        /// <summary>Puts the text drawn so far on the page (above what it holds).</summary>
        public void AddToPageForeground(PdfPage page, double dpiX, double dpiY)
        {
            // The graphics draw in units of dpiX/dpiY dots per inch, the page counts points (72 per inch).
            page.Texts.AddRange(texts.Select(t => new PdfText(t.Text, t.Size, t.X * 72 / dpiX, t.Y * 72 / dpiY)));
        }

        public void Dispose()
        {
        }

        /// <summary>Where a text of the given room to spare starts: at start (near), in the middle or at the end (far).</summary>
        private static double Align(double start, double room, PdfStringAlignment? alignment)
        {
            return alignment == PdfStringAlignment.Center ? start + room / 2 : alignment == PdfStringAlignment.Far ? start + room : start;
        }
    }

    /// <summary>
    /// Creates PDF documents page by page; the pages keep the text drawn on them, and disposing the
    /// processor writes them to the stream or file the document was created for. Nothing is
    /// printed: there is no printer here.
    /// </summary>
    public class PdfDocumentProcessor : IDisposable
    {
        private Stream stream;
        private string path;

        public event EventHandler<PdfPrintPageEventArgs> PrintPage;

        public PdfDocument Document { get; private set; }

        public void CreateEmptyDocument(Stream stream)
        {
            Document = new PdfDocument();
            this.stream = stream;
        }

        public void CreateEmptyDocument(string path)
        {
            Document = new PdfDocument();
            this.path = path;
        }

        public PdfGraphics CreateGraphics()
        {
            return new PdfGraphics();
        }

        public void RenderNewPage(PdfRectangle pageSize, PdfGraphics graphics, double dpiX, double dpiY)
        {
            var page = new PdfPage(pageSize);
            graphics.AddToPageForeground(page, dpiX, dpiY);
            Document.Pages.Add(page);
        }

        public void Print(PdfPrinterSettings printerSettings)
        {
        }

        /// <summary>Writes the document to its stream or file.</summary>
        public void Dispose()
        {
            if (Document != null && stream != null)
            {
                PdfTextFile.Write(stream, Document.Pages);
            }
            else if (Document != null && path != null)
            {
                using (var file = File.Create(path))
                {
                    PdfTextFile.Write(file, Document.Pages);
                }
            }
            stream = null;
            path = null;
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

    /// <summary>
    /// Shows a PDF document (DocumentSource, the stream a PdfDocumentProcessor wrote): its pages one
    /// below the other, each with its text where it was drawn.
    /// </summary>
    public class PdfViewerControl : System.Windows.Controls.Control
    {
        public static readonly System.Windows.DependencyProperty DocumentSourceProperty =
            System.Windows.DependencyProperty.Register("DocumentSource", typeof(object), typeof(PdfViewerControl), new System.Windows.PropertyMetadata(null, (d, e) => ((PdfViewerControl)d).ShowPages()));

        private readonly System.Windows.Controls.StackPanel pages = new System.Windows.Controls.StackPanel();

        public PdfViewerControl()
        {
            Template = new System.Windows.Controls.ControlTemplate(typeof(PdfViewerControl))
            {
                VisualTree = new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.ScrollViewer), "PART_Host"),
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var host = (System.Windows.Controls.ScrollViewer)GetTemplateChild("PART_Host");
            host.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            host.Content = pages;
        }

        /// <summary>A white sheet per page (points shown as 1/72 inch), its text placed as drawn.</summary>
        private void ShowPages()
        {
            const double scale = 96.0 / 72.0;
            pages.Children.Clear();
            foreach (var page in DevExpress.Pdf.PdfTextFile.Read((DocumentSource as MemoryStream)?.ToArray()))
            {
                var sheet = new System.Windows.Controls.Canvas
                {
                    Width = page.MediaBox.Width * scale,
                    Height = page.MediaBox.Height * scale,
                    Background = System.Windows.Media.Brushes.White,
                    ClipToBounds = true,
                };
                foreach (var text in page.Texts)
                {
                    var block = new System.Windows.Controls.TextBlock { Text = text.Text, FontSize = text.Size * scale };
                    System.Windows.Controls.Canvas.SetLeft(block, text.X * scale);
                    System.Windows.Controls.Canvas.SetTop(block, text.Y * scale);
                    sheet.Children.Add(block);
                }
                pages.Children.Add(new System.Windows.Controls.Border
                {
                    Child = sheet,
                    BorderBrush = System.Windows.Media.Brushes.Gray,
                    BorderThickness = new System.Windows.Thickness(1),
                    Margin = new System.Windows.Thickness(8),
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                });
            }
        }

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
