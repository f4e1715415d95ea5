// Stand-in for DevExpress printing (DevExpress.Xpf.Printing and its sub-namespaces, DevExpress.XtraPrinting
// and its sub-namespaces), written from the project's callers. WPF does not run here: links hold their
// templates, data and page settings; building a document (it finishes at once) takes down what it
// shows: each template with its data and a printed grid's rows as text, in print order, not split
// into pages. The document preview shows that document; nothing is printed (there is no printer
// here), exported or mailed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing.Native.Lines;
using DevExpress.Xpf.Printing.PreviewControl;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraPrinting
{
    /// <summary>Resolutions (dots per inch) of the units that sizes are given in.</summary>
    public static class GraphicsDpi
    {
        public const float HundredthsOfAnInch = 100f;
        public const float Document = 300f;
    }

    public enum ExportFormat
    {
        Pdf,
        Htm,
        Rtf,
        Docx,
        Xls,
        Xlsx,
        Csv,
    }

    public enum XlsExportMode
    {
        SingleFile,
        SingleFilePageByPage,
    }

    public enum XlsxExportMode
    {
        SingleFile,
        SingleFilePageByPage,
    }

    public abstract class ExportOptionsBase
    {
    }

    public class HtmlExportOptions : ExportOptionsBase
    {
    }

    public class RtfExportOptions : ExportOptionsBase
    {
    }

    public class DocxExportOptions : ExportOptionsBase
    {
    }

    public class CsvExportOptions : ExportOptionsBase
    {
    }

    public abstract class XlExportOptionsBase : ExportOptionsBase
    {
        public bool ShowGridLines { get; set; }

        public bool RawDataMode { get; set; }
    }

    public class XlsExportOptions : XlExportOptionsBase
    {
        public XlsExportMode ExportMode { get; set; }
    }

    public class XlsxExportOptions : XlExportOptionsBase
    {
        public XlsxExportMode ExportMode { get; set; }
    }

    /// <summary>The export options of a printing system, one per format.</summary>
    public class ExportOptions
    {
        public XlsExportOptions Xls { get; } = new XlsExportOptions();

        public XlsxExportOptions Xlsx { get; } = new XlsxExportOptions();
    }

    public class EmailOptions
    {
        public string RecipientAddress { get; set; } = string.Empty;

        public string RecipientAddressPrefix { get; set; } = string.Empty;

        public string RecipientName { get; set; } = string.Empty;

        public List<Recipient> AdditionalRecipients { get; } = new List<Recipient>();

        public string Subject { get; set; } = string.Empty;

        public string Body { get; set; } = string.Empty;
    }

    public class Recipient
    {
        public string Prefix { get; set; }

        public string ContactName { get; set; }

        public string Address { get; set; }
    }

    public class RecipientCollection : Collection<Recipient>
    {
        public void AddRange(IEnumerable<Recipient> recipients)
        {
            foreach (var recipient in recipients)
            {
                Add(recipient);
            }
        }
    }

    /// <summary>The document a printing system built.</summary>
    public class Document
    {
        public float ScaleFactor { get; set; } = 1f;

        public int AutoFitToPagesWidth { get; set; }
    }

    /// <summary>
    /// Page settings: paper, orientation and margins (hundredths of an inch); the F margins and
    /// the margins and page size of Assign are in document units (three hundredths of an inch).
    /// </summary>
    public class XtraPageSettingsBase
    {
        public string PrinterName { get; set; }

        public PaperKind PaperKind { get; set; } = PaperKind.A4;

        public bool Landscape { get; set; }

        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);

        public float TopMarginF => Margins.Top * 3f;

        public float BottomMarginF => Margins.Bottom * 3f;

        public float LeftMarginF => Margins.Left * 3f;

        public float RightMarginF => Margins.Right * 3f;

        public Rectangle Bounds => new Rectangle(Point.Empty, PaperSize);

        public Size UsablePageSizeInPixels => new Size(
            PaperSize.Width - Margins.Left - Margins.Right,
            PaperSize.Height - Margins.Top - Margins.Bottom);

        private Size PaperSize
        {
            get
            {
                var size = PaperSizeCalculator.CalculatePaperSize(PaperKind);
                return Landscape ? new Size(size.Height, size.Width) : size;
            }
        }

        /// <summary>
        /// pageSize is not kept here, so a custom paper size is lost, whereas DevExpress takes the
        /// page size into the settings as well.
        /// </summary>
        public void Assign(MarginsF margins, PaperKind paperKind, SizeF pageSize, bool landscape)
        {
            Margins = new Margins((int)Math.Round(margins.Left / 3f), (int)Math.Round(margins.Right / 3f),
                (int)Math.Round(margins.Top / 3f), (int)Math.Round(margins.Bottom / 3f));
            PaperKind = paperKind;
            Landscape = landscape;
        }

        public void SaveToStream(Stream stream)
        {
            var writer = new StreamWriter(stream);
            writer.WriteLine(string.Join(";", PrinterName, PaperKind, Landscape, Margins.Left, Margins.Right, Margins.Top, Margins.Bottom));
            writer.Flush();
        }

        public void RestoreFromStream(Stream stream)
        {
            var parts = (new StreamReader(stream).ReadLine() ?? string.Empty).Split(';');
            if (parts.Length != 7)
            {
                return;
            }
            PrinterName = parts[0];
            PaperKind = (PaperKind)Enum.Parse(typeof(PaperKind), parts[1]);
            Landscape = bool.Parse(parts[2]);
            Margins = new Margins(int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]), int.Parse(parts[6]));
        }
    }

    public class PrintingSystemBase
    {
        public static string UserName => Environment.UserName;
    }

    /// <summary>Builds and holds the document of a link; here the document has no pages.</summary>
    public class PrintingSystem : PrintingSystemBase
    {
        public event EventHandler ScaleFactorChanged;

        public event EventHandler AfterBuildPages;

        public event EventHandler<PrintDocumentEventArgs> StartPrint;

        public event EventHandler<ExceptionEventArgs> CreateDocumentException;

        public XtraPageSettingsBase PageSettings { get; } = new XtraPageSettingsBase();

        public Document Document { get; } = new Document();

        public ExportOptions ExportOptions { get; } = new ExportOptions();

        /// <summary>
        /// Always 0 in this stub, since no pages are built; in DevExpress it is the page count of
        /// the document the link built.
        /// </summary>
        public int PageCount => 0;

        internal void OnAfterBuildPages()
        {
            AfterBuildPages?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId
    {
        SendOptionsDlg_Subject,
    }

    public static class PreviewLocalizer
    {
        public static string GetString(PreviewStringId id)
        {
            // Gives the id's member name in this stub, unlike DevExpress, whose localizer returns
            // the display text for the id.
            return id.ToString();
        }
    }
}

namespace DevExpress.XtraPrinting.Native
{
    public enum PageOrientation
    {
        Auto,
    }

    public class MarginsF
    {
        public float Left { get; set; }

        public float Right { get; set; }

        public float Top { get; set; }

        public float Bottom { get; set; }
    }

    public static class PaperSizeCalculator
    {
        /// <summary>The size of a paper kind in hundredths of an inch (portrait).</summary>
        public static Size CalculatePaperSize(PaperKind paperKind)
        {
            switch (paperKind)
            {
                case PaperKind.Letter:
                    return new Size(850, 1100);
                case PaperKind.A3:
                    return new Size(1169, 1654);
                case PaperKind.A5:
                    return new Size(583, 827);
                default:
                    return new Size(827, 1169);
            }
        }
    }

    public static class GraphicsUnitConverter
    {
        /// <summary>Converts a size from one resolution (dots per inch) to another.</summary>
        public static object Convert(Size size, float fromDpi, float toDpi)
        {
            return new SizeF(size.Width * toDpi / fromDpi, size.Height * toDpi / fromDpi);
        }
    }

    public static class ProcessLaunchHelper
    {
        public static void StartProcess(string fileName, bool waitForExit)
        {
            var process = System.Diagnostics.Process.Start(fileName);
            if (waitForExit)
            {
                process?.WaitForExit();
            }
        }
    }

    /// <summary>Mail through the system mail client; there is none here, so nothing is sent.</summary>
    public static class MAPI
    {
        public static void SendMail(IntPtr owner, string[] files, string subject, string body, RecipientCollection recipients)
        {
        }
    }
}

namespace DevExpress.Xpf.Printing.Native.Lines
{
    /// <summary>One line of an export options dialog.</summary>
    public abstract class LineBase
    {
    }
}

namespace DevExpress.Xpf.Printing.PreviewControl
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public class PrintDocumentEventArgs : EventArgs
    {
    }
}

namespace DevExpress.Xpf.Printing
{
    public enum PrintingStringId
    {
        ExportOptionsDlg_Format_Pdf,
        ExportOptionsDlg_WindowTitle,
        FileTypePdf,
        PageSetupDlg_Title,
        SendOptionsDlg_WindowTitle,
    }

    public static class PrintingLocalizer
    {
        public static string GetString(PrintingStringId id)
        {
            // Gives the id's member name in this stub, unlike DevExpress, whose localizer returns
            // the display text for the id.
            return id.ToString();
        }
    }

    public enum NewDocumentViewerThemeKeys
    {
        DialogStyle,
        ExportOptionsDialog,
        PageSetupDialogService,
        SendOptionsDialog,
    }

    /// <summary>Resource key of a document viewer style of a theme.</summary>
    public class NewDocumentViewerThemeKeyExtension : ThemeKeyExtensionBase<NewDocumentViewerThemeKeys>
    {
    }

    /// <summary>A control that a link can print (a grid view).</summary>
    public interface IPrintableControl
    {
    }

    public class CreateAreaEventArgs : EventArgs
    {
        public CreateAreaEventArgs(int detailIndex)
        {
            DetailIndex = detailIndex;
        }

        public int DetailIndex { get; }

        public object Data { get; set; }
    }

    /// <summary>One part of a built document: a template shown with its data, or a table of text
    /// (its first row the headers).</summary>
    internal sealed class DocumentPart
    {
        internal DocumentPart(DataTemplate template, object data)
        {
            Template = template;
            Data = data;
        }

        internal DocumentPart(List<string[]> rows)
        {
            Rows = rows;
        }

        internal DataTemplate Template { get; }

        internal object Data { get; }

        internal List<string[]> Rows { get; }
    }

    /// <summary>What a print template is shown with: the link's data as Content.</summary>
    internal sealed class PrintContent
    {
        internal PrintContent(object content)
        {
            Content = content;
        }

        public object Content { get; }
    }

    /// <summary>Something to print: builds a document in its printing system and exports it.</summary>
    public abstract class LinkBase
    {
        private readonly PrintingSystem printingSystem = new PrintingSystem();

        public event EventHandler CreateDocumentFinished;

        public PrintingSystem PrintingSystem => printingSystem;

        public string DocumentName { get; set; }

        public bool Landscape
        {
            get { return printingSystem.PageSettings.Landscape; }
            set { printingSystem.PageSettings.Landscape = value; }
        }

        public PaperKind PaperKind
        {
            get { return printingSystem.PageSettings.PaperKind; }
            set { printingSystem.PageSettings.PaperKind = value; }
        }

        public Margins Margins
        {
            get { return printingSystem.PageSettings.Margins; }
            set { printingSystem.PageSettings.Margins = value; }
        }

        /// <summary>The document the last CreateDocument built: its parts in print order.</summary>
        internal List<DocumentPart> Parts { get; private set; }

        /// <summary>Builds the document (its parts, not split into pages); the build finishes at once.</summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            // buildPagesInBackground is ignored in this stub: the document is built on the calling
            // thread, and CreateDocumentFinished is raised before this returns. In DevExpress,
            // passing true builds pages in the background and finishes later.
            var parts = new List<DocumentPart>();
            BuildDocument(parts);
            Parts = parts;
            AfterBuildPages();
        }

        internal virtual void BuildDocument(List<DocumentPart> parts)
        {
        }

        public void StopPageBuilding()
        {
        }

        /// <summary>
        /// Sends nothing to a printer, unlike DevExpress, which prints the built document on the
        /// named printer.
        /// </summary>
        public void PrintDirect(string printerName)
        {
        }

        /// <summary>
        /// This and the other export methods below write no file or stream, unlike DevExpress,
        /// which exports the built document in that format.
        /// </summary>
        public void ExportToXls(string filePath, XlsExportOptions options)
        {
        }

        public void ExportToXls(Stream stream, XlsExportOptions options)
        {
        }

        public void ExportToXlsx(string filePath, XlsxExportOptions options)
        {
        }

        public void ExportToCsv(string filePath, CsvExportOptions options)
        {
        }

        public void ExportToDocx(string filePath, DocxExportOptions options)
        {
        }

        public void ExportToHtml(string filePath, HtmlExportOptions options)
        {
        }

        public void ExportToRtf(string filePath, RtfExportOptions options)
        {
        }

        private void AfterBuildPages()
        {
            printingSystem.OnAfterBuildPages();
            CreateDocumentFinished?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A link printed through templates: report header/footer, page header/footer and details.</summary>
    public class TemplatedLink : LinkBase
    {
        public DataTemplate ReportHeaderTemplate { get; set; }

        public object ReportHeaderData { get; set; }

        public DataTemplate ReportFooterTemplate { get; set; }

        public object ReportFooterData { get; set; }

        public DataTemplate PageHeaderTemplate { get; set; }

        public object PageHeaderData { get; set; }

        public DataTemplate PageFooterTemplate { get; set; }

        public object PageFooterData { get; set; }

        public DataTemplate DetailTemplate { get; set; }

        /// <summary>Page header, report header, details, report footer and page footer.</summary>
        internal override void BuildDocument(List<DocumentPart> parts)
        {
            Add(parts, PageHeaderTemplate, PageHeaderData);
            Add(parts, ReportHeaderTemplate, ReportHeaderData);
            BuildDetails(parts);
            Add(parts, ReportFooterTemplate, ReportFooterData);
            Add(parts, PageFooterTemplate, PageFooterData);
        }

        internal virtual void BuildDetails(List<DocumentPart> parts)
        {
        }

        internal static void Add(List<DocumentPart> parts, DataTemplate template, object data)
        {
            if (template != null)
            {
                parts.Add(new DocumentPart(template, data));
            }
        }
    }

    /// <summary>Prints DetailTemplate DetailCount times; CreateDetail supplies the data of each detail.</summary>
    public class SimpleLink : TemplatedLink
    {
        public SimpleLink(DataTemplate detailTemplate, int detailCount)
        {
            DetailTemplate = detailTemplate;
            DetailCount = detailCount;
        }

        public event EventHandler<CreateAreaEventArgs> CreateDetail;

        public int DetailCount { get; }

        /// <summary>Each detail with the data CreateDetail gives it.</summary>
        internal override void BuildDetails(List<DocumentPart> parts)
        {
            for (var i = 0; i < DetailCount; i++)
            {
                var e = new CreateAreaEventArgs(i);
                RaiseCreateDetail(e);
                Add(parts, DetailTemplate, e.Data);
            }
        }

        private void RaiseCreateDetail(CreateAreaEventArgs e)
        {
            CreateDetail?.Invoke(this, e);
        }
    }

    /// <summary>Prints DetailTemplate for each item of CollectionView.</summary>
    public class CollectionViewLink : TemplatedLink
    {
        public ICollectionView CollectionView { get; set; }

        internal override void BuildDetails(List<DocumentPart> parts)
        {
            foreach (var item in (IEnumerable)CollectionView ?? Enumerable.Empty<object>())
            {
                Add(parts, DetailTemplate, item);
            }
        }
    }

    public class PrintableControlLink : TemplatedLink
    {
        public PrintableControlLink(IPrintableControl printableControl)
        {
            PrintableControl = printableControl;
        }

        internal IPrintableControl PrintableControl { get; }

        /// <summary>A printed grid view: its rows as text, under the captions of its visible
        /// columns (without any, of the rows' properties).</summary>
        internal override void BuildDetails(List<DocumentPart> parts)
        {
            var grid = (PrintableControl as DevExpress.Xpf.Grid.DataViewBase)?.Grid;
            if (grid == null)
            {
                return;
            }
            var columns = grid.Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.FieldName)).OrderBy(c => c.VisibleIndex).ToList();
            var rows = Enumerable.Range(0, grid.VisibleRowCount).Select(grid.GetRow).ToList();
            var properties = rows.Count == 0 ? new PropertyDescriptorCollection(null) : TypeDescriptor.GetProperties(rows[0]);
            var table = new List<string[]>
            {
                columns.Count > 0 ? columns.Select(c => c.HeaderCaption?.ToString() ?? c.FieldName).ToArray()
                    : properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray(),
            };
            for (var i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                table.Add(columns.Count > 0 ? columns.Select(c => grid.GetCellDisplayText(i, c)).ToArray()
                    : properties.Cast<PropertyDescriptor>().Select(p => p.GetValue(row)?.ToString() ?? string.Empty).ToArray());
            }
            parts.Add(new DocumentPart(table));
        }
    }

    /// <summary>Prints its links one after another.</summary>
    public class CompositeLink : TemplatedLink
    {
        public CompositeLink(IEnumerable<TemplatedLink> links)
        {
            Links = new ObservableCollection<TemplatedLink>(links);
        }

        public ObservableCollection<TemplatedLink> Links { get; }

        internal override void BuildDetails(List<DocumentPart> parts)
        {
            foreach (var link in Links)
            {
                link.BuildDocument(parts);
            }
        }
    }

    /// <summary>
    /// The preview of a document (DocumentSource, a link): shows the document the link built, each
    /// template with its data and a grid's rows as a table, on one white sheet, anew whenever the
    /// link builds its document.
    /// </summary>
    public class DocumentPreviewControl : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty DocumentSourceProperty =
            DependencyProperty.Register("DocumentSource", typeof(object), typeof(DocumentPreviewControl),
                new PropertyMetadata(null, (d, e) => ((DocumentPreviewControl)d).OnDocumentSourceChanged(e.OldValue as LinkBase, e.NewValue as LinkBase)));

        private readonly StackPanel sheet = new StackPanel { Background = System.Windows.Media.Brushes.White, Margin = new Thickness(8) };

        public DocumentPreviewControl()
        {
            Template = new ControlTemplate(typeof(DocumentPreviewControl)) { VisualTree = new FrameworkElementFactory(typeof(ScrollViewer), "PART_Host") };
        }

        public object DocumentSource
        {
            get { return GetValue(DocumentSourceProperty); }
            set { SetValue(DocumentSourceProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var host = (ScrollViewer)GetTemplateChild("PART_Host");
            host.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            host.Content = sheet;
        }

        private void OnDocumentSourceChanged(LinkBase oldLink, LinkBase newLink)
        {
            if (oldLink != null)
            {
                oldLink.CreateDocumentFinished -= OnDocumentBuilt;
            }
            if (newLink != null)
            {
                newLink.CreateDocumentFinished += OnDocumentBuilt;
            }
            ShowDocument();
        }

        private void OnDocumentBuilt(object sender, EventArgs e)
        {
            Dispatcher.Invoke(ShowDocument);
        }

        private void ShowDocument()
        {
            sheet.Children.Clear();
            foreach (var part in (DocumentSource as LinkBase)?.Parts ?? new List<DocumentPart>())
            {
                sheet.Children.Add(part.Rows == null
                    ? new ContentPresenter { Content = new PrintContent(part.Data), ContentTemplate = part.Template }
                    : ShowTable(part.Rows));
            }
        }

        /// <summary>A table of text, a column per cell of the rows, the first row in bold.</summary>
        private static UIElement ShowTable(List<string[]> rows)
        {
            var table = new System.Windows.Controls.Grid();
            for (var column = 0; column < rows.Max(r => r.Length); column++)
            {
                table.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }
            for (var row = 0; row < rows.Count; row++)
            {
                table.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                for (var column = 0; column < rows[row].Length; column++)
                {
                    var cell = new TextBlock { Text = rows[row][column], Margin = new Thickness(0, 0, 12, 0), FontWeight = row == 0 ? FontWeights.Bold : FontWeights.Normal };
                    System.Windows.Controls.Grid.SetRow(cell, row);
                    System.Windows.Controls.Grid.SetColumn(cell, column);
                    table.Children.Add(cell);
                }
            }
            return table;
        }
    }

    public class ComboBoxItemWrapper
    {
        public ComboBoxItemWrapper(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class PageSetupDialogShowingEventArgs : RoutedEventArgs
    {
        public PageSetupDialogShowingEventArgs(DevExpress.Pdf.PdfPrinterSettings printerSettings)
        {
            PrinterSettings = printerSettings;
        }

        public DevExpress.Pdf.PdfPrinterSettings PrinterSettings { get; }
    }

    /// <summary>The page setup dialog's model: a copy of page settings, margins in Unit.</summary>
    public class PageSetupViewModel
    {
        public PageSetupViewModel(XtraPageSettingsBase pageSettings, GraphicsUnit unit)
        {
            Unit = unit;
            PaperKind = pageSettings.PaperKind;
            Landscape = pageSettings.Landscape;
            // Page settings keep hundredths of an inch.
            var factor = unit == GraphicsUnit.Millimeter ? 0.254f : 1f;
            TopMargin = pageSettings.Margins.Top * factor;
            BottomMargin = pageSettings.Margins.Bottom * factor;
            LeftMargin = pageSettings.Margins.Left * factor;
            RightMargin = pageSettings.Margins.Right * factor;
        }

        public GraphicsUnit Unit { get; }

        public virtual PaperKind PaperKind { get; set; }

        public virtual bool Landscape { get; set; }

        public virtual float TopMargin { get; set; }

        public virtual float BottomMargin { get; set; }

        public virtual float LeftMargin { get; set; }

        public virtual float RightMargin { get; set; }
    }

    /// <summary>The model of an export or send dialog: format, options and file.</summary>
    public abstract class ExportOptionsViewModelBase
    {
        protected ExportOptionsViewModelBase(PrintingSystem printingSystem, ExportFormat exportFormat)
        {
            ExportFormat = exportFormat;
            switch (exportFormat)
            {
                case ExportFormat.Xls:
                    ExportOptions = printingSystem.ExportOptions.Xls;
                    break;
                case ExportFormat.Xlsx:
                    ExportOptions = printingSystem.ExportOptions.Xlsx;
                    break;
                case ExportFormat.Htm:
                    ExportOptions = new HtmlExportOptions();
                    break;
                case ExportFormat.Rtf:
                    ExportOptions = new RtfExportOptions();
                    break;
                case ExportFormat.Docx:
                    ExportOptions = new DocxExportOptions();
                    break;
                case ExportFormat.Csv:
                    ExportOptions = new CsvExportOptions();
                    break;
            }
        }

        public ExportFormat ExportFormat { get; set; }

        public ExportOptionsBase ExportOptions { get; }

        public string FileName { get; set; }

        public LineBase[] ExportOptionLines { get; private set; } = new LineBase[0];

        public UICommand SubmitCommand { get; } = new UICommand { Id = MessageResult.OK, IsDefault = true };
    }

    public class ExportOptionsViewModel : ExportOptionsViewModelBase
    {
        protected ExportOptionsViewModel(PrintingSystem printingSystem, ExportFormat exportFormat)
            : base(printingSystem, exportFormat)
        {
        }

        public bool OpenFileAfterExport { get; set; }

        public static ExportOptionsViewModel Create(PrintingSystem printingSystem, ExportFormat exportFormat, IEnumerable<ExportFormat> hiddenExportFormats)
        {
            return new ExportOptionsViewModel(printingSystem, exportFormat);
        }
    }

    public class SendOptionsViewModel : ExportOptionsViewModelBase
    {
        protected SendOptionsViewModel(PrintingSystem printingSystem, ExportFormat exportFormat)
            : base(printingSystem, exportFormat)
        {
        }

        public static SendOptionsViewModel Create(PrintingSystem printingSystem, ExportFormat exportFormat, IEnumerable<ExportFormat> hiddenExportFormats)
        {
            return new SendOptionsViewModel(printingSystem, exportFormat);
        }
    }

    public class PrinterItem
    {
        public PrinterItem(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
    }

    /// <summary>The model of a print dialog: the installed printers.</summary>
    public class PrintOptionsViewModel
    {
        private PrintOptionsViewModel(PrintingSystem printingSystem)
        {
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                PrinterItems.Add(new PrinterItem(printer));
            }
        }

        public List<PrinterItem> PrinterItems { get; } = new List<PrinterItem>();

        public static PrintOptionsViewModel Create(PrintingSystem printingSystem)
        {
            return new PrintOptionsViewModel(printingSystem);
        }
    }
}
