/*
 * Draws the content of a DevExpress printing link into a PDF with DevExpress.Pdf graphics by its
 * own layout code, and can also send the finished document to a printer. CreatePdf reads paper
 * size and margins from the link and loads the header logos. It then walks the link tree on the UI
 * thread, choosing overloads by runtime type, and renders evaluated template elements (Grid,
 * StackPanel, TextEdit) and DevExpress table views. Tables wider than a page are split into
 * slices: each slice has its own PdfGraphics in CurrentRenderContexts, all slices share one
 * vertical position, and each becomes a separate PDF page when the band is closed. Once every
 * content page exists, a second pass stamps page headers and footers with the final page count,
 * and the link's AfterBuildPages step runs last.
 */
using Caliburn.Micro;
using DevExpress.Pdf;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace ProfiCash.Helpers {
    /// <summary>
    /// Instance state carries over from one CreatePdf call to the next: the font, pen, brush and
    /// converter caches, the group depth and the group handle stack; only the slice graphics are
    /// cleared, by CloseRenderContexts at the end of each content pass.
    /// </summary>
    public class PrintGridCreator {
        /// <summary>
        /// When true, CreateRenderContexts reserves HeaderHeight at the top and FooterHeight at the
        /// bottom of every page, and RenderHeadersAndFooters draws into that space.
        /// </summary>
        private bool IsShowPageHeaderAndFooter = true;

        /// <summary>
        /// The link being rendered; RenderPdf sets it before ReadLogos and the page headers read
        /// its DocumentName, and InvokeCreateDocumentFinishedEvent uses it at the end.
        /// </summary>
        private TemplatedLink DocumentLink;
        /// <summary>
        /// One entry per horizontal slice of a table wider than a page: each slice has its own
        /// PdfGraphics and current left edge (XPos). All slices share YPos, RightEdge and
        /// BottomEdge, so a row drawn across slices lands at the same height on each page. Graphics
        /// is null between content passes; ColumnWidth.DesiredPage indexes into this array.
        /// </summary>
        private ((PdfGraphics Graphics, float XPos)[] Graphics, float YPos, float RightEdge, float BottomEdge) CurrentRenderContexts;

        /// <summary>
        /// Depth of the group rows currently open in RenderGrid; OpenGroup raises it by one and
        /// CloseGroups lowers it down to a target level.
        /// </summary>
        private int CurrentGroupingIndex;
        /// <summary>
        /// Row handles of open group rows, pushed by OpenGroup and popped by RenderGroupSummary, so
        /// each group summary reads the values of the group it closes.
        /// </summary>
        private Stack<int> OpenGroupRowHandles = new Stack<int>();

        /// <summary>
        /// Page count after the content pass; RenderPageFooter prints it as the total and RenderPdf
        /// copies it into PageCount.
        /// </summary>
        private int TotalPages;

        /// <summary>
        /// Page rectangle in points (1/72 inch), replaced for each document by
        /// SetPaperSettingsFromLink.
        /// </summary>
        private PdfRectangle Paper;
        /// <summary>
        /// Page margins in points, also replaced for each document from the link.
        /// </summary>
        private (float Top, float Right, float Bottom, float Left) PageMargins;
        private string PrintDate = string.Empty;
        private string PrintUserInformation = string.Empty;

        private string DefaultFontFamily;
        private float DefaultFontSize;
        /// <summary>
        /// RenderControl(TableView) multiplies this by the ratio of printable width to the table's
        /// on-screen width and restores it after the table.
        /// </summary>
        private float HorizontalScaleFactor;
        private float FontScaleFactor;
        /// <summary>
        /// Points by which each open group level shifts the first column of a grouped table to the
        /// right.
        /// </summary>
        private float GroupIndentionWidth;

        /// <summary>
        /// Height reserved above the content on every page; ReadLogos recomputes it from the logos
        /// and the title before any content is laid out.
        /// </summary>
        private float HeaderHeight;
        /// <summary>
        /// Horizontal position at which the document title is centred, set by ReadLogos.
        /// </summary>
        private float HeaderCenter;

        private float FooterHeight;

        /// <summary>
        /// Caches keyed by colour string or font tuple, so each distinct pen, brush and font is
        /// created once per instance and reused for every cell.
        /// </summary>
        private Dictionary<string, System.Drawing.Pen> KnownPens;
        private Dictionary<string, SolidBrush> KnownBrushes;
        private Dictionary<(string, float, System.Drawing.FontStyle), System.Drawing.Font> KnownFonts;
        /// <summary>
        /// Converters from the Foreground binding of a column's print cell style, and those created
        /// by GetConverterForColumn, cached per column.
        /// </summary>
        private Dictionary<GridColumn, IValueConverter> KnownConverters;
        /// <summary>
        /// Converters from the Text binding of a column's print cell style, cached per column.
        /// </summary>
        private Dictionary<GridColumn, IValueConverter> KnownTextConverters;

        /// <summary>
        /// Logo images with their bounds in points; Image stays null when no file exists or loading
        /// fails, and the header code checks for that before drawing.
        /// </summary>
        private (System.Drawing.Image Image, RectangleF Bounds) BankLogo;
        private (System.Drawing.Image Image, RectangleF Bounds) PCLogo;

        /// <summary>
        /// Used only for direct printing; the printer name comes from the stored application
        /// setting.
        /// </summary>
        private PdfPrinterSettings PrinterSettings;

        /// <summary>
        /// Sets defaults that RenderPdf later overrides from the link; GetPrinterSettings(false)
        /// only copies a stored printer name and never opens the dialog.
        /// </summary>
        public PrintGridCreator() {
            // initialize instance
            Paper = PdfPaperSize.A4;
            PageMargins = (14.2f, 14.2f, 14.2f, 14.2f);
            DefaultFontFamily = "Segoe UI";
            DefaultFontSize = 9f;
            // Provisional header and footer heights: 2.5 × 9 + 5 = 27.5 points. ReadLogos
            // recomputes HeaderHeight, while FooterHeight keeps this value.
            HeaderHeight = 2.5f * DefaultFontSize + 5f;
            HeaderCenter = (float)(Paper.Width / 2d);
            FooterHeight = 2.5f * DefaultFontSize + 5f;
            KnownPens = new Dictionary<string, System.Drawing.Pen>();
            KnownBrushes = new Dictionary<string, SolidBrush>();
            KnownFonts = new Dictionary<(string, float, System.Drawing.FontStyle), System.Drawing.Font>();
            KnownConverters = new Dictionary<GridColumn, IValueConverter>();
            KnownTextConverters = new Dictionary<GridColumn, IValueConverter>();
            BankLogo.Image = null;
            PCLogo.Image = null;
            const float PaperDotsPerInch = 595.2756f;
            // Ratio of the current paper width to the constant; it is 1 when the paper width
            // equals the constant.
            HorizontalScaleFactor = (float)(Paper.Width / PaperDotsPerInch);
            // With the 9-point default font this gives 0.9.
            FontScaleFactor = DefaultFontSize / 10f;
            GroupIndentionWidth = 15f;
            PrinterSettings = new PdfPrinterSettings();
            GetPrinterSettings(false);
            DirectPrintedToPrinter = false;
        }

        /// <summary>
        /// True only after processor.Print ran in the last RenderPdf call; every render starts by
        /// setting it to false.
        /// </summary>
        public bool DirectPrintedToPrinter { get; private set; }


        /// <summary>
        /// Returns false only when a printer is needed (printDirect), none is stored, and the
        /// setting is still empty after the dialog. With no stored name and printDirect false it
        /// returns true and leaves PrinterName unchanged.
        /// </summary>
        private bool GetPrinterSettings(bool printDirect) {
            bool result = true;

            if (!string.IsNullOrEmpty(ProfiCash.Properties.Settings.Default.PrinterSettingsControlList)) {
                PrinterSettings.Settings.PrinterName = Settings.Default.PrinterSettingsControlList;
            }
            else if (printDirect) {
                // The setting is read again once the dialog returns; an empty value means no
                // printer was chosen.
                IoC.Get<IMainWindowViewModel>().ShowPrinterSettingsDialog();

                if (string.IsNullOrEmpty(Settings.Default.PrinterSettingsControlList)) {
                    result = false;
                }
                else {
                    PrinterSettings.Settings.PrinterName = Settings.Default.PrinterSettingsControlList;
                }
            }
            return result;
        }

        /// <summary>
        /// WPF measures in device-independent units of 1/96 inch and the PDF graphics here use
        /// points of 1/72 inch, so 72 / 96 = 0.75; a 20-unit header becomes 15 points.
        /// </summary>
        private float FromScreenToPrintDots(float screenDots) {
            return screenDots * 0.75f;
        }

        private float FromScreenToPrintDots(double screenDots) {
            return FromScreenToPrintDots((float)screenDots);
        }

        /// <summary>
        /// Page count of the last rendered document, set after rendering finishes.
        /// </summary>
        public int PageCount { get; private set; }
        /// <summary>
        /// Elements already built from the link's header, detail and footer templates, looked up by
        /// template while rendering and cleared at the end of RenderPdf.
        /// </summary>
        public Dictionary<DataTemplate, FrameworkElement> EvaluatedTemplates { get; set; }

        /// <summary>
        /// The returned MemoryStream holds the PDF written by the document processor; with
        /// printDirect the document is also sent to the configured printer.
        /// </summary>
        public MemoryStream CreatePdf(TemplatedLink link, Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates, bool printDirect = false) {
            return RenderPdf(link, evaluatedTemplates, printDirect);
        }

        /// <summary>
        /// Order matters: paper and margins must be known before ReadLogos places the logos and
        /// before the first slice is created, and DocumentLink must be set before ReadLogos
        /// measures the title.
        /// </summary>
        private MemoryStream RenderPdf(TemplatedLink link, Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates, bool printDirect = false) {
            SetPaperSettingsFromLink(link);

            // The caller's dictionary instance is kept, not copied, so the Clear at the end also
            // empties the caller's dictionary.
            EvaluatedTemplates = evaluatedTemplates ?? new Dictionary<DataTemplate, FrameworkElement>();
            DirectPrintedToPrinter = false;

            DocumentLink = link;

            // Captured once so that every footer of the document shows the same time, as
            // day.month.year with 24-hour hours and minutes.
            PrintDate = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
            PrintUserInformation = GetFooterLineContent();

            var stream = new MemoryStream();
            using (var processor = new PdfDocumentProcessor()) {
                processor.CreateEmptyDocument(stream);
                processor.Document.Title = link.DocumentName;

                // This graphics object is only used by ReadLogos to measure the title; nothing
                // drawn with it reaches a page.
                using (PdfGraphics graphics = processor.CreateGraphics()) {
                    ReadLogos(graphics);
                }

                // WPF elements may only be read on the thread that owns them, so all layout and
                // drawing goes through the application dispatcher. Headers and footers come after
                // the content pass because they print the total page count.
                Application.Current.Dispatcher.Invoke(() => {
                    RenderContentPages(processor);
                    TotalPages = processor.Document.Pages.Count;

                    RenderHeadersAndFooters(processor);
                });


                // Printing uses the finished document still held by the processor, before the
                // processor is disposed.
                if (printDirect) {

                    bool printerSettingsOkay = GetPrinterSettings(printDirect);
                    // The dialog is shown a second time only when a stored printer is unusable;
                    // if no printer was chosen or it is still invalid an error is shown and
                    // DirectPrintedToPrinter stays false.
                    if ((printerSettingsOkay && PrinterSettings.Settings != null) && PrinterSettings.Settings.IsValid) {
                        processor.Print(PrinterSettings);
                        DirectPrintedToPrinter = true;
                    }
                    else {
                        if (printerSettingsOkay) {
                            IoC.Get<IMainWindowViewModel>().ShowPrinterSettingsDialog();
                            printerSettingsOkay = GetPrinterSettings(printDirect);
                        }
                        if (!printerSettingsOkay || !PrinterSettings.Settings.IsValid) {
                            IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(Captions.PrinterSettings_NoPrinterSelected, Captions.RibbonButton_PrinterSettingsCaption);
                            DirectPrintedToPrinter = false;
                        }
                        else {
                            processor.Print(PrinterSettings);
                            DirectPrintedToPrinter = true;
                        }
                    }
                }
            }

            // Clears the template cache, publishes the page count, then runs the link's post-build
            // step.
            EvaluatedTemplates.Clear();
            PageCount = TotalPages;
            InvokeCreateDocumentFinishedEvent();

            return stream;
        }

        /// <summary>
        /// Called first in every render, so content width, page breaks and logo positions all use
        /// the link's own page setup.
        /// </summary>
        private void SetPaperSettingsFromLink(TemplatedLink link) {
            // Retrieve the page margins stored in hundredth's of an inch and convert them to printer dots (as 72 dpi)
            PageMargins = (link.Margins.Top * 0.72f, link.Margins.Right * 0.72f, link.Margins.Bottom * 0.72f, link.Margins.Left * 0.72f);
            // retrieve the page size stored in hundredth's on an inch ...
            Rectangle pageBounds = link.PrintingSystem.PageSettings.Bounds;
            // For example, 827 hundredths of an inch × 0.72 = 595.44 points.
            float width = pageBounds.Width * 0.72f;   // ... and convert them to printer dots (as 72 dpi)
            float height = pageBounds.Height * 0.72f; // ... and convert them to printer dots (as 72 dpi)
            Paper = new PdfRectangle(0, 0, width, height);
        }

        /// <summary>
        /// Calls the non-public AfterBuildPages method declared on LinkBase with DocumentLink as
        /// the instance. A delegate built from the method's function pointer runs exactly
        /// LinkBase's implementation instead of dispatching to an override. Like the rendering, it
        /// runs through the dispatcher.
        /// </summary>
        private void InvokeCreateDocumentFinishedEvent() {
            if (DocumentLink != null) {
                Application.Current.Dispatcher.Invoke(() => {
                    System.Reflection.MethodInfo mi = typeof(LinkBase).GetMethod("AfterBuildPages", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    IntPtr ptr = mi.MethodHandle.GetFunctionPointer();
                    System.Action action = (System.Action)Activator.CreateInstance(typeof(System.Action), DocumentLink, ptr);
                    action();
                });
            }
        }

        /// <summary>
        /// Builds the centre footer text from the application title and version, the user value and
        /// the company name, joined by '/'. With no current user both trailing parts stay empty, so
        /// the text is the title followed by '//'.
        /// </summary>
        private string GetFooterLineContent() {
            string userValue = String.Empty;
            string themeName = String.Empty;

            IUser user = IoC.Get<IUserService>().GetCurrentUser();
            if (user != null) {
                var company = IoC.Get<ICompanyService>().GetByPK(user.FrmNr);
                themeName = company.Name;
                userValue = user.UserValue;
            }
            return VersionHelper.ApplicationTitleAndVersion + "/" + userValue + "/" + themeName;
        }

        /// <summary>
        /// Creates the first slice only if none is open, renders the whole link tree, then closes
        /// the contexts so that the last band of slices becomes PDF pages.
        /// </summary>
        private void RenderContentPages(PdfDocumentProcessor processor) {
            GuaranteeRenderContext(processor);

            RenderLink(processor, DocumentLink);

            CloseRenderContexts(processor);
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time, so the CompositeLink, SimpleLink or
        /// PrintableControlLink overload is picked by the link's actual type.
        /// </summary>
        private void RenderLink(PdfDocumentProcessor processor, LinkBase link) {
            RenderLink(processor, (dynamic)link);
        }

        /// <summary>
        /// Renders the child links in order. PrintableControlLink draws its own report header and
        /// footer, and SimpleLink draws its footer inside its overload, so the header and footer
        /// calls here skip those types to avoid drawing them twice.
        /// </summary>
        private void RenderLink(PdfDocumentProcessor processor, CompositeLink link) {
            foreach (TemplatedLink l in link.Links) {
                if (!(l is PrintableControlLink)) {
                    RenderLinkHeader(processor, l);
                }
                RenderLink(processor, l);
                if (!(l is PrintableControlLink) && !(l is SimpleLink)) {
                    RenderLinkFooter(processor, l);
                }
            }
        }

        /// <summary>
        /// Draws the evaluated detail template element and then the link's footer; nothing at all
        /// is drawn when the detail template was not evaluated beforehand.
        /// </summary>
        private void RenderLink(PdfDocumentProcessor processor, SimpleLink link) {
            if (link.DetailTemplate != null && EvaluatedTemplates.ContainsKey(link.DetailTemplate)) {
                FrameworkElement element = EvaluatedTemplates[link.DetailTemplate];
                RenderControl(processor, (dynamic)element);

                RenderLinkFooter(processor, link);
            }
        }

        /// <summary>
        /// The printable control sits in a non-public PrintableControl property of the link and is
        /// read by reflection; dispatch on its runtime type picks the matching RenderControl
        /// overload.
        /// </summary>
        private void RenderLink(PdfDocumentProcessor processor, PrintableControlLink link) {
            RenderLinkHeader(processor, link);

            PropertyInfo pi = link.GetType().GetProperty("PrintableControl", BindingFlags.NonPublic | BindingFlags.Instance);
            IPrintableControl control = (IPrintableControl)pi.GetValue(link);

            RenderControl(processor, (dynamic)control);

            RenderLinkFooter(processor, link);
        }

        /// <summary>
        /// Header and footer templates are drawn only when their element was evaluated into
        /// EvaluatedTemplates; any other template is skipped without notice.
        /// </summary>
        private void RenderLinkHeader(PdfDocumentProcessor processor, TemplatedLink link) {
            if (link.ReportHeaderTemplate != null && EvaluatedTemplates.ContainsKey(link.ReportHeaderTemplate)) {
                FrameworkElement element = EvaluatedTemplates[link.ReportHeaderTemplate];

                RenderControl(processor, (dynamic)element);
            }
        }

        private void RenderLinkFooter(PdfDocumentProcessor processor, TemplatedLink link) {
            if (link.ReportFooterTemplate != null && EvaluatedTemplates.ContainsKey(link.ReportFooterTemplate)) {
                FrameworkElement element = EvaluatedTemplates[link.ReportFooterTemplate];

                RenderControl(processor, (dynamic)element);
            }
        }

        /// <summary>
        /// Fallback for dynamic dispatch: an element type without its own overload (Grid,
        /// StackPanel, TextEdit, TableView) stops rendering with NotSupportedException.
        /// </summary>
        private void RenderControl(PdfDocumentProcessor processor, FrameworkElement element) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Renders a WPF Grid row by row. Column widths and slice assignment are fixed first; each
        /// row's height is its tallest wrapped cell, and a row that does not fit below YPos starts
        /// a new band of slices. Children are drawn into their column's slice, and YPos advances by
        /// the row height after each row.
        /// </summary>
        private void RenderControl(PdfDocumentProcessor processor, Grid grid) {
            int rowCount = grid.RowDefinitions.Count;
            ColumnWidth[] columnWidths = GetColumnWidths(grid);
            // Slice count is the highest DesiredPage plus one; columns on slices 0, 0 and 1 need
            // two graphics objects.
            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            ExtendRenderContexts(processor, numberOfPages);

            for (int row = 0; row < rowCount; row++) {
                float rowHeight = GetRowHeight(grid, row, columnWidths);
                if (!FitsOnCurrentPage(rowHeight)) {
                    CreateRenderContexts(processor, numberOfPages);
                }

                // Children are matched by the attached Grid.Row, so an element spanning several
                // rows is drawn only in its first row.
                foreach (UIElement child in grid.Children.Cast<UIElement>().Where(x => Grid.GetRow(x) == row)) {
                    int column = Grid.GetColumn(child);
                    // For a Grid the DesiredColumnIndex equals the column's own index, so this
                    // finds the slice of the child's column.
                    byte page = columnWidths.First(x => x.DesiredColumnIndex == column).DesiredPage;
                    var p = CurrentRenderContexts.Graphics[page];

                    if (child is TextEdit) {
                        TextEdit textEdit = child as TextEdit;

                        System.Drawing.Font font = GetFont(textEdit);
                        SolidBrush foreBrush = ToSolidBrush(textEdit);

                        string text = textEdit.DisplayText;
                        PdfStringFormat format = new PdfStringFormat();

                        // Only right alignment is mapped; every other alignment is drawn
                        // left-aligned.
                        if (textEdit.HorizontalContentAlignment == System.Windows.HorizontalAlignment.Right) {
                            format.Alignment = PdfStringAlignment.Far;
                        }

                        float left = p.XPos + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left);
                        // Adds the widths of all earlier columns on the same slice: with columns 0
                        // and 1 on slice 0 at 80 and 120 points, a child in column 2 on slice 0
                        // starts 200 points after the slice's XPos plus its own left margin and
                        // padding.
                        left += columnWidths.Where((x, idx) => idx < column).Where(x => x.DesiredPage == page).Sum(x => x.DesiredWidth);
                        float y = CurrentRenderContexts.YPos + FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top);
                        float columnWidth = columnWidths.First(x => x.OriginalColumnIndex == column).DesiredWidth;
                        // A spanning element's width includes the following columns; span 2
                        // starting in column 1 adds the width of column 2.
                        int columnSpan = (int)child.GetValue(Grid.ColumnSpanProperty);
                        for (int i = 1; i < columnSpan; i++) {
                            columnWidth += columnWidths.First(x => x.OriginalColumnIndex == (column + i)).DesiredWidth;
                        }
                        columnWidth -= FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
                        float height = rowHeight - FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);

                        RectangleF bounds = new RectangleF(left, y, columnWidth, rowHeight);

                        p.Graphics.DrawString(text, font, foreBrush, bounds, format);
                    }
                    else if (child is Separator) {
                        System.Drawing.Pen pen = GetPen("Black");
                        CurrentRenderContexts.YPos = CurrentRenderContexts.YPos + 3f;
                        RenderHorizontalRule(pen);
                        CurrentRenderContexts.YPos = CurrentRenderContexts.YPos + 3f;
                    }
                    else {
                        // Any other child type stops the document with NotSupportedException.
                        throw new NotSupportedException();
                    }
                }

                CurrentRenderContexts.YPos += rowHeight;
            }
        }

        /// <summary>
        /// Builds width data for a WPF Grid: absolute columns use their set width in points, auto
        /// columns the widest measured text, and star columns get no content width but are marked
        /// Star so spare width can go to them. Every column has a 10-point minimum;
        /// DistributeColumnsToPages then picks slices and final widths.
        /// </summary>
        private ColumnWidth[] GetColumnWidths(Grid grid) {
            int columnCount = grid.ColumnDefinitions.Count;
            ColumnWidth[] columnWidths = new ColumnWidth[columnCount];
            for (int i = 0; i < columnCount; i++) {
                GridLength cw = grid.ColumnDefinitions[i].Width;
                var columnWidth = new ColumnWidth();

                columnWidth.MinWidth.Value = 10f;

                if (cw.IsAbsolute) {
                    columnWidth.ContentWidth.Value = FromScreenToPrintDots(cw.Value);
                }
                else if (cw.IsAuto) {
                    columnWidth.ContentWidth.Value = GetColumnWidth(grid, i);
                    columnWidth.ContentWidth.Unit = WidthUnit.Pixel;
                }
                else if (cw.IsStar) {
                    columnWidth.ContentWidth.Unit = WidthUnit.Star;
                }

                columnWidth.OriginalColumnIndex = i;
                columnWidth.DesiredColumnIndex = i;
                columnWidths[i] = columnWidth;
            }
            return DistributeColumnsToPages(columnWidths);
        }

        /// <summary>
        /// Builds width data for a DevExpress grid in collection order. Hidden columns get zero
        /// minimum, maximum and content width, so they end with no width and are skipped when
        /// drawing. The first visible column's minimum also reserves GroupIndentionWidth per
        /// grouped level: two grouped levels and a MinWidth of 40 give 2 × 15 + 30 = 60 points.
        /// </summary>
        private ColumnWidth[] GetColumnWidths(GridControl grid) {
            int columnCount = grid.Columns.Count;
            ColumnWidth[] columnWidths = new ColumnWidth[columnCount];
            int presetGroupCount = grid.ActualGroupCount;
            float presetGroupIndention = presetGroupCount * GroupIndentionWidth;
            bool isFirstVisibleColumn = true;
            for (int i = 0; i < columnCount; i++) {
                GridColumn gridColumn = grid.Columns[i];
                var columnWidth = new ColumnWidth();

                columnWidth.ContentWidth.Unit = WidthUnit.Pixel;

                if (!gridColumn.Visible) {
                    columnWidth.MinWidth.Value = 0f;
                    columnWidth.MaxWidth.Value = 0f;
                    columnWidth.ContentWidth.Value = 0;
                }
                else {
                    if (isFirstVisibleColumn) {
                        columnWidth.MinWidth.Value = presetGroupIndention;
                        isFirstVisibleColumn = false;
                    }
                    columnWidth.MinWidth.Value += Math.Max(10f, FromScreenToPrintDots((float)gridColumn.MinWidth));
                    // An unlimited MaxWidth becomes positive infinity; a finite one is converted
                    // to points.
                    columnWidth.MaxWidth.Value += !double.IsInfinity(gridColumn.MaxWidth) ? FromScreenToPrintDots((float)gridColumn.MaxWidth) : float.PositiveInfinity;
                    columnWidth.ContentWidth.Value = GetColumnWidth(grid, i);
                }

                columnWidth.OriginalColumnIndex = i;
                // Drawing order follows the grid's VisibleIndex, not the collection order.
                columnWidth.DesiredColumnIndex = gridColumn.VisibleIndex;
                columnWidths[i] = columnWidth;
            }
            return DistributeColumnsToPages(columnWidths);
        }

        /// <summary>
        /// Assigns each column to a slice and then sets its DesiredWidth. Slice 0 starts at the
        /// current, possibly indented, left edge; later slices get the full content width. If the
        /// summed minimum widths fit on slice 0 every column stays there; otherwise columns are
        /// walked in display order and placed greedily, each aiming at its minimum plus a share of
        /// the spare width proportional to its content width.
        /// </summary>
        private ColumnWidth[] DistributeColumnsToPages(ColumnWidth[] columnWidths) {
            float availablePageWidth = GetPageContentWidth();
            float availableWidthOnCurrentPage = CurrentRenderContexts.RightEdge - CurrentRenderContexts.Graphics[0].XPos;

            float requiredWidth = columnWidths.Sum(x => x.MinWidth.Value);
            float idealWidth = columnWidths.Sum(x => x.ContentWidth.Value);
            byte numberOfPages = (byte)CurrentRenderContexts.Graphics.Length;

            // For example, 500 points left on the current slice, 560 per page and 800 required
            // give 1 + ceil(300 / 560) = 2 slices.
            int requiredNumberOfPages = requiredWidth < availableWidthOnCurrentPage
                ? 1 // All columns fit on the current page, no need for further distribution
                : 1 + (int)Math.Ceiling((requiredWidth - availableWidthOnCurrentPage) / availablePageWidth);

            if (requiredWidth <= availableWidthOnCurrentPage) {
                for (int i = 0, len = columnWidths.Length; i < len; i++) {
                    columnWidths[i].DesiredPage = 0;
                }
            }
            else {
                // Spare width over all those slices: in the example (2 - 1) × 560 + 500 - 800 =
                // 260 points, shared out by content width below.
                float remainingWidth = (requiredNumberOfPages - 1) * availablePageWidth + availableWidthOnCurrentPage - requiredWidth;

                byte pageNumber = 0;
                float availableWidth = availableWidthOnCurrentPage;
                float accumulatedTargetWidth = 0;

                foreach (ColumnWidth column in columnWidths.OrderBy(x => x.DesiredColumnIndex)) {
                    // A column with 100 of 400 total content width and a 20-point minimum aims at
                    // 20 + 260 × 0.25 = 85 points.
                    float idealShare = column.ContentWidth.Value / idealWidth;
                    float computedTargetWidth = column.MinWidth.Value + remainingWidth * idealShare;

                    if (availableWidth >= computedTargetWidth) {
                        column.DesiredPage = pageNumber;
                        availableWidth -= computedTargetWidth;
                        accumulatedTargetWidth += column.MinWidth.Value;
                    }
                    else {
                        // For example, 50 points left for an 85-point target gives 0.59, which
                        // counts as filled enough.
                        bool filledEnough = availableWidth / computedTargetWidth >= 0.5f;
                        bool fitAllInAnotherPage = accumulatedTargetWidth + column.MinWidth.Value <= availableWidth;

                        // When it doesn't fit, only move to the next page when it fill it's enough (i.e. more then half of the required
                        // space is available) and the (minimum) required width of the later columns fit on the current page anyhow.
                        if (filledEnough && fitAllInAnotherPage) {
                            column.DesiredPage = pageNumber;
                            pageNumber++;
                            availableWidth = availablePageWidth;
                            accumulatedTargetWidth = 0;
                        }
                        else {
                            // Otherwise the column opens the next slice and takes its target width
                            // out of it.
                            pageNumber++;
                            column.DesiredPage = pageNumber;
                            availableWidth = availablePageWidth - computedTargetWidth;
                            accumulatedTargetWidth = column.MinWidth.Value;
                        }
                    }
                }
            }

            // Second pass sizes the columns of each slice; the slice count is recomputed from the
            // final assignment.
            numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            for (byte page = 0; page <= numberOfPages; page++) {
                float availableWidth = page == 0 ? CurrentRenderContexts.RightEdge - CurrentRenderContexts.Graphics[0].XPos : availablePageWidth;
                float requiredWidhSum = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.MinWidth.Value);
                // The ideal width of a column is the larger of its minimum and its content width.
                float idealWidthSum = columnWidths.Where(x => x.DesiredPage == page).Sum(x => Math.Max(x.MinWidth.Value, x.ContentWidth.Value));

                // When the ideal widths fit, the spare width is handed out, to the star columns of
                // this slice if it has any, otherwise in proportion to all columns with content.
                // When they do not fit, FitColumnsProportinallyOnPage squeezes the widths.
                if (idealWidthSum < availableWidth) {
                    float freeWidth = availableWidth - idealWidthSum;
                    if (columnWidths.Any(x => x.ContentWidth.Unit == WidthUnit.Star)) {
                        // Counts star columns on this slice only, while the outer test looks at
                        // all columns, so a slice without star columns still stretches
                        // proportionally.
                        int starColumns = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.ContentWidth.Unit == WidthUnit.Star ? 1 : 0);
                        if (starColumns == 0) {
                            StretchColumnsProportionallyOnPage(ref columnWidths, page, freeWidth, idealWidthSum);
                        }
                        else {
                            // For example, 90 free points and 3 star columns give each star column
                            // 30 points above its minimum.
                            float starWidth = freeWidth / starColumns;
                            StretchStarColumnsOnPage(ref columnWidths, page, starWidth);
                        }
                    }
                    else {
                        StretchColumnsProportionallyOnPage(ref columnWidths, page, freeWidth, idealWidthSum);
                    }
                }
                else {
                    FitColumnsProportinallyOnPage(ref columnWidths, page, availableWidth, requiredWidhSum, idealWidthSum);
                }
            }
            return columnWidths;
        }

        /// <summary>
        /// Squeezes the columns of one slice into the available width. Each column with content
        /// first gets its minimum plus a share of the spare width proportional to that minimum; a
        /// column whose share would pass its ideal width is capped there and marked done. Leftover
        /// width is then spread evenly over columns still in progress, and any remainder above 0.1
        /// point goes to the first column in display order.
        /// </summary>
        private void FitColumnsProportinallyOnPage(ref ColumnWidth[] columnWidths, byte page, float availableWidth, float requiredWithSum, float idealWidthSum) {
            // 1) Distribute free width proportionally to the optimal width based on the minumum needed width
            const sbyte isDone = 1;
            const sbyte notDone = -1;
            const sbyte isInProgress = 0;
            var states = new sbyte[columnWidths.Length];

            // Negative when the slice is narrower than the summed minimums; the shares are then
            // negative and columns end below their minimum.
            float remainingWidth = availableWidth - requiredWithSum;

            float totalStretchedWidth = 0;
            for (int i = 0, len = columnWidths.Length; i < len; i++) {
                states[i] = notDone;

                var column = columnWidths[i].DesiredPage;
                if (column == page) {
                    ColumnWidth columnWidth = columnWidths[i];

                    if (columnWidth.ContentWidth.Value != 0) {
                        float idealShare = columnWidth.MinWidth.Value / requiredWithSum;
                        float currentWidth = idealShare * remainingWidth;
                        // Worked example: 300 points available, minimums 50 and 50, ideal widths
                        // 400 and 120 give 200 spare and 100 each. The second column would reach
                        // 150 > 120, so it is capped at 120 and done; the first gets 150 and stays
                        // in progress.
                        if (columnWidth.MinWidth.Value + currentWidth > columnWidth.ContentWidth.Value) {
                            columnWidth.DesiredWidth = Math.Max(columnWidth.MinWidth.Value, columnWidth.ContentWidth.Value);
                            states[i] = isDone;
                            totalStretchedWidth += columnWidth.DesiredWidth - columnWidth.MinWidth.Value;
                        }
                        else {
                            columnWidth.DesiredWidth = columnWidth.MinWidth.Value + currentWidth;
                            states[i] = isInProgress;
                            totalStretchedWidth += currentWidth;
                        }
                    }
                }
            }

            // In the example 200 - 170 leaves 30 points, and with only one column in progress the
            // loop below does not run.
            remainingWidth -= totalStretchedWidth;
            // Each round offers every in-progress column an equal share capped at its ideal width;
            // a column that grows in a round is then marked done.
            while (Math.Abs(remainingWidth) > 0.1f && states.Count(x => x == isInProgress) > 1) {
                int unprocessedColumnCount = states.Count(x => x == isInProgress);
                if (unprocessedColumnCount == 0) {
                    break;
                }

                float difference = 0;
                for (int i = 0, len = columnWidths.Length; i < len; i++) {
                    if (states[i] == isInProgress) {
                        ColumnWidth columnWidth = columnWidths[i];
                        float share = remainingWidth / unprocessedColumnCount;
                        float newWidth = Math.Min(columnWidth.DesiredWidth + share, Math.Max(columnWidth.MinWidth.Value, columnWidth.ContentWidth.Value));
                        difference += newWidth - columnWidth.DesiredWidth;
                        if (newWidth == 0 || newWidth > columnWidth.DesiredWidth) {
                            states[i] = isDone;
                        }
                        columnWidth.DesiredWidth = newWidth;
                    }
                }

                remainingWidth -= difference;
            }

            // In the example the 30 remaining points go to the first column, giving 180 + 120 =
            // 300.
            if (Math.Abs(remainingWidth) > 0.1f) {
                columnWidths.Where(x => x.DesiredPage == page)
                    .OrderBy(x => x.DesiredColumnIndex)
                    .First().DesiredWidth += remainingWidth;
            }
        }

        /// <summary>
        /// Star columns get their minimum plus the equal star share; every other column on the
        /// slice gets its ideal width.
        /// </summary>
        private void StretchStarColumnsOnPage(ref ColumnWidth[] columnWidths, byte page, float starWidth) {
            for (int i = 0, len = columnWidths.Length; i < len; i++) {
                var column = columnWidths[i].DesiredPage;
                if (column == page) {
                    ColumnWidth columnWidth = columnWidths[i];
                    if (columnWidth.ContentWidth.Unit == WidthUnit.Star) {
                        columnWidths[i].DesiredWidth = columnWidth.MinWidth.Value + starWidth;
                    }
                    else {
                        columnWidths[i].DesiredWidth = Math.Max(columnWidth.MinWidth.Value, columnWidth.ContentWidth.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each column with content its ideal width plus a share of the free width
        /// proportional to that ideal width: ideals 100 and 300 with 80 free become 120 and 360.
        /// Columns with zero content width, such as star or hidden columns, keep their current
        /// DesiredWidth.
        /// </summary>
        private void StretchColumnsProportionallyOnPage(ref ColumnWidth[] columnWidths, byte page, float distributableWidth, float idealWidthSum) {
            for (int i = 0, len = columnWidths.Length; i < len; i++) {
                var column = columnWidths[i].DesiredPage;
                if (column == page) {
                    ColumnWidth columnWidth = columnWidths[i];
                    if (columnWidth.ContentWidth.Value != 0) {
                        float idealShare = Math.Max(columnWidth.MinWidth.Value, columnWidth.ContentWidth.Value) / idealWidthSum;
                        columnWidths[i].DesiredWidth = Math.Max(columnWidth.MinWidth.Value, columnWidth.ContentWidth.Value) + idealShare * distributableWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Height of a Grid row: each TextEdit in the row is measured in the default font, wrapped
        /// to its spanned column width with a 1000-point height limit, plus its vertical margin and
        /// padding, and the tallest wins. Other element types add nothing, so a row holding only a
        /// separator measures 0.
        /// </summary>
        private float GetRowHeight(Grid grid, int row, ColumnWidth[] columnWidths) {
            float gridFontSize = DefaultFontSize;
            System.Drawing.Font gridFont = GetFont(DefaultFontFamily, gridFontSize, System.Drawing.FontStyle.Regular);
            PdfStringFormat format = new PdfStringFormat();
            // Measuring only needs some graphics object, so slice 0's is used.
            PdfGraphics graphics = CurrentRenderContexts.Graphics[0].Graphics;
            const float MaximumHeight = 1000f;
            var result = 0f;

            foreach (UIElement child in grid.Children.Cast<UIElement>().Where(x => Grid.GetRow(x) == row)) {
                int column = Grid.GetColumn(child);

                if (child is TextEdit) {
                    TextEdit textEdit = child as TextEdit;

                    string text = textEdit.DisplayText;
                    float columnWidth = columnWidths.First(x => x.OriginalColumnIndex == column).DesiredWidth;
                    int columnSpan = (int)child.GetValue(Grid.ColumnSpanProperty);
                    for (int i = 1; i < columnSpan; i++) {
                        columnWidth += columnWidths.First(x => x.OriginalColumnIndex == (column + i)).DesiredWidth;
                    }

                    SizeF sizeF = new System.Drawing.SizeF(columnWidth, MaximumHeight);

                    SizeF textSize = graphics.MeasureString(text, gridFont, sizeF, format, 72f, 72f);

                    float rowHeight = textSize.Height + FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);
                    result = Math.Max(result, rowHeight);
                }
            }

            return result;
        }

        /// <summary>
        /// Widest single-line text among the TextEdits in this column, plus horizontal margin and
        /// padding, measured in the default font; an element spanning columns counts its whole text
        /// toward its first column only.
        /// </summary>
        private float GetColumnWidth(Grid grid, int column) {
            float gridFontSize = DefaultFontSize;
            System.Drawing.Font gridFont = GetFont(DefaultFontFamily, gridFontSize, System.Drawing.FontStyle.Regular);
            PdfStringFormat format = new PdfStringFormat();
            PdfGraphics graphics = CurrentRenderContexts.Graphics[0].Graphics;
            var result = 0f;

            foreach (UIElement child in grid.Children.Cast<UIElement>().Where(x => Grid.GetColumn(x) == column)) {
                if (child is TextEdit) {
                    TextEdit textEdit = child as TextEdit;

                    string text = textEdit.DisplayText;

                    SizeF textSize = graphics.MeasureString(text, gridFont, format, 72f, 72f);
                    float currentWidth = (float)(textSize.Width + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right));
                    result = Math.Max(result, currentWidth);
                }
            }

            return result;
        }

        /// <summary>
        /// Widest display text of the column over all visible rows, measured in the default font;
        /// if that width is 0, for example with no rows, the header caption's width is used
        /// instead.
        /// </summary>
        private float GetColumnWidth(GridControl grid, int column) {
            float gridFontSize = DefaultFontSize;
            System.Drawing.Font gridFont = GetFont(DefaultFontFamily, gridFontSize, System.Drawing.FontStyle.Regular);
            PdfStringFormat format = new PdfStringFormat();
            PdfGraphics graphics = CurrentRenderContexts.Graphics[0].Graphics;

            var result = 0f;
            GridColumn theColumn = grid.Columns[column];
            for (int i = 0, len = grid.VisibleRowCount; i < len; i++) {
                int rowHandle = grid.GetRowHandleByVisibleIndex(i);
                string displayText = grid.GetCellDisplayText(rowHandle, theColumn);
                SizeF textSize = graphics.MeasureString(displayText, gridFont, format, 72f, 72f);
                result = Math.Max(result, textSize.Width);
            }

            if (result == 0) {
                string hc = (theColumn.HeaderCaption ?? string.Empty).ToString();
                result = graphics.MeasureString(hc, gridFont, format, 72f, 72f).Width;
            }
            return result;
        }

        /// <summary>
        /// Renders a vertical StackPanel item by item on slice 0, at its left margin and with the
        /// content width minus its horizontal margins. Each item is dispatched on its runtime type
        /// and returns the next Y through the ref parameter, which is copied into YPos so that a
        /// nested Grid starts below the item before it.
        /// </summary>
        private void RenderControl(PdfDocumentProcessor processor, StackPanel element) {
            // Horizontal stack panels are not laid out and stop the document.
            if (element.Orientation == System.Windows.Controls.Orientation.Horizontal) {
                throw new NotSupportedException();
            }

            float xPosition = CurrentRenderContexts.Graphics[0].XPos + FromScreenToPrintDots(element.Margin.Left);
            float yPosition = CurrentRenderContexts.YPos + FromScreenToPrintDots(element.Margin.Top);
            float availableWidth = GetPageContentWidth() - FromScreenToPrintDots(element.Margin.Left + element.Margin.Right);

            foreach (UIElement innerElement in element.Children) {
                RenderStackPanelItem(processor, ref xPosition, ref yPosition, availableWidth, (dynamic)innerElement);
                CurrentRenderContexts.YPos = yPosition;
            }

            yPosition += FromScreenToPrintDots(element.Margin.Bottom);
            CurrentRenderContexts.YPos = yPosition;
        }

        /// <summary>
        /// Fallback for item types without an overload; stops rendering with NotSupportedException.
        /// </summary>
        private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, UIElement element) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Height comes from an explicit Height, else LineHeight, else the font's line spacing at
        /// 72 dpi, and vertical margin and padding are added. The text is drawn into that box, and
        /// the next Y moves below it.
        /// </summary>
        private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, TextBlock textBlock) {
            System.Drawing.Font font = GetFont(textBlock);
            SolidBrush foreBrush = ToSolidBrush(textBlock);

            string text = textBlock.Text;
            PdfStringFormat format = new PdfStringFormat();

            float x = elementXPos + FromScreenToPrintDots(textBlock.Margin.Left + textBlock.Padding.Left);
            float textWidth = elementWidth - FromScreenToPrintDots(textBlock.Margin.Left + textBlock.Padding.Left + textBlock.Padding.Right + textBlock.Margin.Right);
            float height = !double.IsNaN(textBlock.Height) ? FromScreenToPrintDots(textBlock.Height) : (!double.IsNaN(textBlock.LineHeight) ? FromScreenToPrintDots(textBlock.LineHeight) : font.GetHeight(72));
            height += FromScreenToPrintDots(textBlock.Margin.Top + textBlock.Padding.Top + textBlock.Padding.Bottom + textBlock.Margin.Bottom);

            RectangleF bounds = new RectangleF(x, elementYPos, textWidth, height);
            CurrentRenderContexts.Graphics[0].Graphics.DrawString(text, font, foreBrush, bounds, format);

            elementYPos = elementYPos + height;
        }

        /// <summary>
        /// Same as the TextBlock item without the LineHeight step: an explicit Height, else the
        /// font's line spacing.
        /// </summary>
        private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, TextEdit textEdit) {
            System.Drawing.Font font = GetFont(textEdit);
            SolidBrush foreBrush = ToSolidBrush(textEdit);

            string text = textEdit.Text;
            PdfStringFormat format = new PdfStringFormat();

            float x = elementXPos + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left);
            float textWidth = elementWidth - FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
            float height = !double.IsNaN(textEdit.Height) ? FromScreenToPrintDots(textEdit.Height) : font.GetHeight(72);
            height += FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);

            RectangleF bounds = new RectangleF(x, elementYPos, textWidth, height);
            CurrentRenderContexts.Graphics[0].Graphics.DrawString(text, font, foreBrush, bounds, format);

            elementYPos = elementYPos + height;
        }

        /// <summary>
        /// A nested Grid draws through RenderControl, which advances YPos itself; the item's Y just
        /// follows it.
        /// </summary>
        private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, Grid grid) {
            RenderControl(processor, grid);
            elementYPos = CurrentRenderContexts.YPos;
        }

        /// <summary>
        /// Adds 3 points, draws a rule from the left margin to the right edge on slice 0, then adds
        /// 3 more.
        /// </summary>
        private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, Separator separator) {
            System.Drawing.Pen pen = GetPen("Black");
            elementYPos = elementYPos + 3f;
            RenderHorizontalRule(CurrentRenderContexts.Graphics[0].Graphics, pen, elementYPos);
            elementYPos = elementYPos + 3f;
        }

        /// <summary>
        /// Draws one TextEdit across the full content width at the current position on slice 0 and
        /// advances YPos by its height plus vertical margin and padding.
        /// </summary>
        private void RenderControl(PdfDocumentProcessor processor, TextEdit textEdit) {

            System.Drawing.Font font = GetFont(textEdit);
            SolidBrush foreBrush = ToSolidBrush(textEdit);

            string text = textEdit.Text;
            PdfStringFormat format = new PdfStringFormat();

            float x = CurrentRenderContexts.Graphics[0].XPos + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left);
            float y = CurrentRenderContexts.YPos + FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Bottom);
            float textWidth = GetPageContentWidth() - FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
            float height = !double.IsNaN(textEdit.Height) ? FromScreenToPrintDots(textEdit.Height) : font.GetHeight(72);

            RectangleF bounds = new RectangleF(x, y, textWidth, height);
            CurrentRenderContexts.Graphics[0].Graphics.DrawString(text, font, foreBrush, bounds, format);

            height += FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);
            CurrentRenderContexts.YPos += height;
        }


        /// <summary>
        /// Renders a DevExpress table view. Column widths come first so the needed slices exist; if
        /// the header row and first data row together do not fit below YPos, a new band starts so
        /// the header is not left alone at the bottom of a page.
        /// </summary>
        private void RenderControl(PdfDocumentProcessor processor, TableView table) {
            ColumnWidth[] columnWidths = GetColumnWidths(table.Grid);
            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            ExtendRenderContexts(processor, numberOfPages);

            var locHorizontalScaleFactor = HorizontalScaleFactor;

            float tableHeaderHeight = GetTableHeaderHeight(table.Grid);
            float firstTableRowHeight = GetFirstTableRowHeight(table.Grid, columnWidths);
            float totalSummaryHeight = GetTableSummaryHeight(table);

            if (!FitsOnCurrentPage(tableHeaderHeight + firstTableRowHeight)) {
                byte pageCount = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
                CreateRenderContexts(processor, pageCount);
            }

            // For example, 540 printable points and a table 720 units wide multiply the factor by
            // 0.75; the old value is restored after RenderGrid.
            HorizontalScaleFactor *= (float)((CurrentRenderContexts.RightEdge - CurrentRenderContexts.Graphics[0].XPos) / table.ActualWidth);

            RenderGrid(processor, table.Grid, columnWidths, totalSummaryHeight, numberOfPages);

            HorizontalScaleFactor = locHorizontalScaleFactor;

        }

        /// <summary>
        /// Draws the header row, then every visible row in order. A negative row handle is treated
        /// as a group row: deeper open groups are closed first, then the new one is opened. Data
        /// rows report whether they drew a detail grid, which makes the next data row draw its own
        /// top rule. Groups still open are closed before the fixed total summary.
        /// </summary>
        private void RenderGrid(PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths, float totalSummaryHeight, byte numberOfPages) {
            // Fonts per column index, shared by all rows of this grid so each column's print cell
            // style is resolved once.
            Dictionary<int, System.Drawing.Font> columnFonts = new Dictionary<int, System.Drawing.Font>();

            RenderTotalHeaderRow(processor, grid, columnWidths);
            bool drawTopBorderOnContentRow = false;

            for (int i = 0, len = grid.VisibleRowCount; i < len; i++) {
                int rowHandle = grid.GetRowHandleByVisibleIndex(i);
                int levelOfRow = grid.GetRowLevelByRowHandle(rowHandle);

                if (rowHandle < 0) {
                    if (levelOfRow < CurrentGroupingIndex) {
                        CloseGroups(processor, grid, ref columnWidths, levelOfRow);
                    }
                    OpenGroup(processor, grid, ref columnWidths, rowHandle, levelOfRow);
                }
                else {
                    drawTopBorderOnContentRow = RenderContentRow(processor, grid, columnWidths, totalSummaryHeight, drawTopBorderOnContentRow, i, len, rowHandle, numberOfPages, columnFonts);
                }
            }

            if (grid.ActualGroupCount > 0 && CurrentGroupingIndex > 0) {
                CloseGroups(processor, grid, ref columnWidths, 0);
            }

            if (grid.View.ShowFixedTotalSummary) {
                RenderTotalSummary(grid, ref columnWidths);
            }
        }

        /// <summary>
        /// Draws the group row, then indents: the first column with a width loses
        /// GroupIndentionWidth and slice 0's XPos moves right by the same amount, so nested rows
        /// shift right while the table's right edge stays put.
        /// </summary>
        private void OpenGroup(PdfDocumentProcessor processor, GridControl grid, ref ColumnWidth[] columnWidths, int rowHandle, int rowLevel) {
            RenderGroupHeader(processor, grid, ref columnWidths, rowHandle, rowLevel);

            // Counts leading zero-width columns in collection order; that count is the index of
            // the first column with a width.
            int firstVisibleColumn = columnWidths.TakeWhile(x => x.DesiredWidth == 0f).Count();
            columnWidths[firstVisibleColumn].DesiredWidth -= GroupIndentionWidth;
            CurrentRenderContexts.Graphics[0].XPos += GroupIndentionWidth;
            CurrentGroupingIndex++;

            OpenGroupRowHandles.Push(rowHandle);
        }

        /// <summary>
        /// Undoes one indent per level until the depth equals targetLevel, drawing a group summary
        /// row for each closed level when the grid defines group summaries; depth 3 and a group row
        /// at level 1 close two levels.
        /// </summary>
        private void CloseGroups(PdfDocumentProcessor processor, GridControl grid, ref ColumnWidth[] columnWidths, int targetLevel) {
            while (CurrentGroupingIndex > targetLevel) {
                int firstVisibleColumn = columnWidths.TakeWhile(x => x.DesiredWidth == 0f).Count();
                columnWidths[firstVisibleColumn].DesiredWidth += GroupIndentionWidth;
                CurrentRenderContexts.Graphics[0].XPos -= GroupIndentionWidth;

                if (IsShowGroupSummary(grid)) {
                    RenderGroupSummary(processor, grid, columnWidths);
                }

                CurrentGroupingIndex--;
            }
        }

        /// <summary>
        /// Draws a grey band across the table on every slice, a rule above, left and right borders,
        /// and 'caption: value' for the grouped column of this level, kept on one line and cut with
        /// an ellipsis. The text box runs from slice 0's left edge to RightEdge.
        /// </summary>
        private void RenderGroupHeader(PdfDocumentProcessor processor, GridControl grid, ref ColumnWidth[] columnWidths, int rowHandle, int rowLevel) {
            float tableHeaderHeight = GetTableHeaderHeight(grid);
            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            if (!FitsOnCurrentPage(tableHeaderHeight)) {
                CreateRenderContexts(processor, numberOfPages);
            }

            float startX = CurrentRenderContexts.Graphics[0].XPos;
            SolidBrush backBrush = GetBrush("#FFE0E0E0");

            float rowY = CurrentRenderContexts.YPos;
            (PdfGraphics Graphics, float XPos) pitem = (null, 0);
            float tableWidth = 0;
            // After the loop pitem and tableWidth hold the last slice, which puts the right border
            // at the table's end on that slice.
            for (int page = 0; page < numberOfPages; page++) {
                pitem = CurrentRenderContexts.Graphics[page];
                float startXOnCurrentPage = pitem.XPos;
                tableWidth = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.DesiredWidth);
                pitem.Graphics.FillRectangle(backBrush, new RectangleF(startXOnCurrentPage, rowY, tableWidth, tableHeaderHeight));
            }

            System.Drawing.Pen horizontalPen = GetPen("Black");
            RenderHorizontalRule(horizontalPen);

            CurrentRenderContexts.Graphics[0].Graphics.DrawLine(horizontalPen, startX, rowY, startX, rowY + tableHeaderHeight);

            // The grouped column whose GroupLevel equals the row's level supplies the caption;
            // First throws if there is no such column.
            GridColumn rowLeadingColumn = grid.Columns.Where(x => x.IsGrouped && x.GroupLevel == rowLevel).OrderBy(x => x.VisibleIndex).First();
            string cellText = string.Format("{0}: {1}", rowLeadingColumn.HeaderCaption, grid.GetGroupRowValue(rowHandle));
            System.Drawing.Font cellFont = GetFont(DefaultFontFamily, 9f, System.Drawing.FontStyle.Regular);
            SolidBrush foreBrush = GetBrush("Black");
            PdfStringFormat format = new PdfStringFormat() {
                Alignment = PdfStringAlignment.Near,
                LineAlignment = PdfStringAlignment.Center,
                FormatFlags = PdfStringFormatFlags.NoWrap,
                Trimming = PdfStringTrimming.EllipsisCharacter
            };
            RectangleF bounds = new RectangleF(startX, rowY, CurrentRenderContexts.RightEdge - startX, tableHeaderHeight);
            CurrentRenderContexts.Graphics[0].Graphics.DrawString(cellText, cellFont, foreBrush, bounds, format);

            float endX = pitem.XPos + tableWidth;
            pitem.Graphics.DrawLine(horizontalPen, endX, rowY, endX, rowY + tableHeaderHeight);

            CurrentRenderContexts.YPos += tableHeaderHeight;

            RenderHorizontalRule(horizontalPen);
        }

        /// <summary>
        /// Group summary rows are drawn only when the grid has at least one group summary item.
        /// </summary>
        private bool IsShowGroupSummary(GridControl grid) {
            return grid.GroupSummary != null && grid.GroupSummary.Count > 0;
        }

        /// <summary>
        /// Takes the handle of the most recently opened group and draws one band with a cell per
        /// visible column on each slice, holding that group's summary text aligned like the column.
        /// </summary>
        private void RenderGroupSummary(PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths) {
            int openGroupRowHandle = OpenGroupRowHandles.Pop();

            float tableHeaderHeight = GetTableHeaderHeight(grid);
            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            if (!FitsOnCurrentPage(tableHeaderHeight)) {
                CreateRenderContexts(processor, numberOfPages);
            }

            float startX = CurrentRenderContexts.Graphics[0].XPos;
            SolidBrush backBrush = GetBrush("#FFE0E0E0");
            float rowY = CurrentRenderContexts.YPos;

            (PdfGraphics Graphics, float XPos) pitem = (null, 0);
            float tableWidth = 0;
            for (int page = 0; page < numberOfPages; page++) {
                pitem = CurrentRenderContexts.Graphics[page];
                float startXOnCurrentPage = pitem.XPos;
                tableWidth = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.DesiredWidth);
                pitem.Graphics.FillRectangle(backBrush, new RectangleF(startXOnCurrentPage, rowY, tableWidth, tableHeaderHeight));
            }

            System.Drawing.Pen horizontalPen = GetPen("Black");
            RenderHorizontalRule(horizontalPen);

            for (int page = 0; page < numberOfPages; page++) {
                pitem = CurrentRenderContexts.Graphics[page];
                float columnLineX = pitem.XPos;
                foreach (ColumnWidth column in columnWidths.Where(x => x.DesiredWidth >= 0.1f && x.DesiredPage == page).OrderBy(x => x.DesiredColumnIndex)) {
                    GridColumn gridColumn = grid.Columns[column.OriginalColumnIndex];
                    float currentWidth = column.DesiredWidth;

                    pitem.Graphics.DrawLine(horizontalPen, columnLineX, rowY, columnLineX, rowY + tableHeaderHeight);

                    string cellText = GetGroupSummaryContent(grid, gridColumn, openGroupRowHandle);
                    System.Drawing.Font cellFont = GetFont(DefaultFontFamily, 9f, System.Drawing.FontStyle.Regular);
                    SolidBrush foreBrush = GetBrush("Black");
                    PdfStringFormat format = new PdfStringFormat() {
                        Alignment = GetHorizontalAlignment(gridColumn, null),
                        LineAlignment = PdfStringAlignment.Center,
                        FormatFlags = PdfStringFormatFlags.NoWrap,
                        Trimming = PdfStringTrimming.EllipsisCharacter
                    };
                    RectangleF bounds = new RectangleF(columnLineX, rowY, currentWidth, tableHeaderHeight);
                    pitem.Graphics.DrawString(cellText, cellFont, foreBrush, bounds, format);

                    columnLineX += currentWidth;
                }
            }

            float endX = pitem.XPos + tableWidth;
            pitem.Graphics.DrawLine(horizontalPen, endX, rowY, endX, rowY + tableHeaderHeight);

            CurrentRenderContexts.YPos += tableHeaderHeight;

            RenderHorizontalRule(horizontalPen);
        }

        /// <summary>
        /// Returns the formatted value of the group summary item shown under this column's footer;
        /// when several items match, the last one wins. Items whose DisplayFormat is '{}', and
        /// columns without a matching item, give an empty string. DisplayFormat 'Sum: {0}' with
        /// value 12 gives 'Sum: 12'.
        /// </summary>
        private string GetGroupSummaryContent(GridControl grid, GridColumn column, int groupRowHandle) {
            string result = string.Empty;
            foreach (GridSummaryItem gsi in grid.GroupSummary) {
                if (string.Equals(column.FieldName, gsi.ShowInGroupColumnFooter)) {
                    string f = gsi.DisplayFormat;
                    if (!string.Equals("{}", f)) {
                        object value = grid.GetGroupSummaryValue(groupRowHandle, gsi);
                        result = string.Format(f, value);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Starts a new band when the row does not fit, or when it is the last row (rowIndex + 1 ==
        /// j) and the row plus the total summary would not fit, so the summary stays with the last
        /// row. A detail grid is rendered below the row, indented with a 3-point gap above and
        /// below, and true is returned so the next row draws a top rule.
        /// </summary>
        private bool RenderContentRow(PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths, float totalSummaryHeight, bool drawTopBorderOnContentRow, int rowIndex, int j, int rowHandle, byte numberOfPages, Dictionary<int, System.Drawing.Font> columnFonts) {
            float rowHeight = GetRowHeight(grid, rowHandle, columnWidths);
            if (!FitsOnCurrentPage(rowHeight) || (rowIndex + 1 == j && !FitsOnCurrentPage(rowHeight + totalSummaryHeight))) {
                CreateRenderContexts(processor, numberOfPages);
            }

            // if there was a subtable in the last row, we want to draw the top border anyhow
            if (drawTopBorderOnContentRow) {
                System.Drawing.Pen horizontalPen = GetPen("Black");
                for (int i = 0; i < numberOfPages; i++) {
                    if (columnWidths.Any(x => x.DesiredPage == i)) {
                        (PdfGraphics Graphics, float XPos) p = CurrentRenderContexts.Graphics[i];
                        RenderHorizontalRule(p.Graphics, horizontalPen, p.XPos, CurrentRenderContexts.RightEdge, CurrentRenderContexts.YPos);
                    }
                }
            }

            RenderContentRow(grid, rowHandle, columnWidths, columnFonts);

            GridControl detailGrid = grid.GetDetail(rowHandle) as GridControl;
            if (detailGrid != null) {
                float bottomMargin = 3f;
                // Default indent of 12 points, replaced by the detail table view's
                // DetailMargin.Left converted to points.
                float leftIdent = 12f;
                // if detail view uses table view, retrieve the detailmargin
                TableView detailTableView = detailGrid.View as TableView;
                if (detailTableView != null) {
                    leftIdent = FromScreenToPrintDots(detailTableView.DetailMargin.Left);
                }
                CurrentRenderContexts.Graphics[0].XPos += leftIdent;
                ColumnWidth[] detailColumnWidths = GetColumnWidths(detailGrid);
                // The detail grid may need more slices than its parent; the larger count is used.
                byte detailNumberOfPages = (byte)Math.Max(numberOfPages, detailColumnWidths.Max(x => x.DesiredPage) + 1);
                ExtendRenderContexts(processor, detailNumberOfPages);
                float detailTableHeaderHeight = GetTableHeaderHeight(detailGrid);
                float detailFirstTableRowHeight = GetFirstTableRowHeight(detailGrid, detailColumnWidths);
                float detailTotalSummaryHeight = 0;
                // If the detail header and first row do not fit, the detail starts on a new band
                // without the top gap, and the bottom gap is dropped as well.
                if (!FitsOnCurrentPage(detailTableHeaderHeight + detailFirstTableRowHeight + bottomMargin)) {
                    CreateRenderContexts(processor, detailNumberOfPages);
                    bottomMargin = 0f;
                }
                else {
                    CurrentRenderContexts.YPos += bottomMargin;
                }

                RenderGrid(processor, detailGrid, detailColumnWidths, detailTotalSummaryHeight, detailNumberOfPages);

                // Removes the indent so that following parent rows start at the original left
                // edge.
                CurrentRenderContexts.Graphics[0].XPos -= leftIdent;
                CurrentRenderContexts.YPos += bottomMargin;
                drawTopBorderOnContentRow = true;
            }

            return drawTopBorderOnContentRow;
        }

        /// <summary>
        /// Reserves 20 screen units per summary line, counting left or default items and right
        /// items as separate stacks; three left items and one right item give 3 × 20 × 0.75 = 45
        /// points.
        /// </summary>
        private float GetTableSummaryHeight(TableView table) {
            int topSummaries = 0;
            int bottomSummaries = 0;
            foreach (GridSummaryItem summaryItem in table.Grid.TotalSummary) {
                switch (summaryItem.Alignment) {
                    case GridSummaryItemAlignment.Default:
                    case GridSummaryItemAlignment.Left:
                        topSummaries++;
                        break;

                    case GridSummaryItemAlignment.Right:
                        bottomSummaries++;
                        break;
                }
            }
            float summaryHeight = FromScreenToPrintDots(Math.Max(topSummaries, bottomSummaries) * 20f);
            return summaryHeight;
        }

        /// <summary>
        /// Draws the fixed total summary band below the table. Left or default items are listed
        /// from the left edge as label then value; right-aligned items line up against the table's
        /// end on the last slice as label, amount and WKZ columns, each as wide as its widest
        /// entry.
        /// </summary>
        private void RenderTotalSummary(GridControl grid, ref ColumnWidth[] columnWidths) {
            int topSummaries = 0;
            int bottomSummaries = 0;
            foreach (GridSummaryItem summaryItem in grid.TotalSummary) {
                switch (summaryItem.Alignment) {
                    case GridSummaryItemAlignment.Default:
                    case GridSummaryItemAlignment.Left:
                        topSummaries++;
                        break;

                    case GridSummaryItemAlignment.Right:
                        bottomSummaries++;
                        break;
                }
            }

            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            const float RowHeight = 15;
            // Band height allows 20 screen units per line (15 row plus 5), converted to points,
            // while the lines themselves are placed 15 points apart.
            float summaryHeight = FromScreenToPrintDots(Math.Max(topSummaries, bottomSummaries) * (RowHeight + 5));

            SolidBrush backBrush = GetBrush("#FFC0C0C0");

            float startY = CurrentRenderContexts.YPos;
            (PdfGraphics Graphics, float XPos) pitem = (null, 0);
            float tableWidth = 0;
            for (int page = 0; page < numberOfPages; page++) {
                pitem = CurrentRenderContexts.Graphics[page];
                float startXOnCurrentPage = pitem.XPos;
                tableWidth = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.DesiredWidth);
                pitem.Graphics.FillRectangle(backBrush, new RectangleF(startXOnCurrentPage, startY, tableWidth, summaryHeight));
            }

            System.Drawing.Pen horizontalPen = GetPen("Black");
            RenderHorizontalRule(horizontalPen);

            float startX = CurrentRenderContexts.Graphics[0].XPos;
            CurrentRenderContexts.Graphics[0].Graphics.DrawLine(horizontalPen, startX, startY, startX, startY + summaryHeight);

            float endX = pitem.XPos + tableWidth;
            pitem.Graphics.DrawLine(horizontalPen, endX, startY, endX, startY + summaryHeight);

            CurrentRenderContexts.YPos += summaryHeight;

            RenderHorizontalRule(horizontalPen);

            int summaryCountRight = 0;
            SolidBrush foreBrush = GetBrush("Black");
            // The foreach casts every total summary item to CustomThemeGridTotalSummaryItemEx, so
            // all items must be of that type.
            foreach (CustomThemeGridTotalSummaryItemEx summaryItem in grid.TotalSummary) {
                if (summaryItem.Alignment != GridSummaryItemAlignment.Right) {
                    string format = summaryItem.DisplayFormat;
                    var font = GetFont(summaryItem);
                    PdfStringFormat pdfStringFormat = new PdfStringFormat() {
                        Alignment = PdfStringAlignment.Near,
                        LineAlignment = PdfStringAlignment.Center,
                        Trimming = PdfStringTrimming.None
                    };

                    SizeF measuredSize = CurrentRenderContexts.Graphics[0].Graphics.MeasureString(summaryItem.Label, font, pdfStringFormat, 72f, 72f);

                    // Items stack 15 points apart from the top of the band; the value sits right
                    // after the measured label in a 30-point box.
                    RectangleF summaryLabelBounds = new RectangleF(startX + 5, startY + summaryCountRight * (RowHeight), measuredSize.Width /* labelWidth */, RowHeight);

                    CurrentRenderContexts.Graphics[0].Graphics.DrawString(summaryItem.Label, font, foreBrush, summaryLabelBounds, pdfStringFormat);

                    var value = grid.GetTotalSummaryValue(summaryItem);

                    RectangleF summaryValueBounds = new RectangleF(startX + measuredSize.Width + 5, startY + summaryCountRight * (RowHeight), 30 /*valueWidth*/, RowHeight);

                    CurrentRenderContexts.Graphics[0].Graphics.DrawString(value.ToString(), font, foreBrush, summaryValueBounds, pdfStringFormat);

                    summaryCountRight++;
                }
            }

            int summaryCount = 0;
            float wert = 0;
            float futureSummaryWidth = 0;
            float sumWkzWidth = 0;

            // First pass measures the widest label, amount and WKZ so that the right-aligned
            // columns line up across items.
            foreach (CustomThemeGridTotalSummaryItemEx summaryCandidate in grid.TotalSummary) {
                if (summaryCandidate.Alignment == GridSummaryItemAlignment.Right) {
                    var format = summaryCandidate.DisplayFormat;
                    var font = GetFont(summaryCandidate);
                    PdfStringFormat pdfStringFormat = new PdfStringFormat() {
                        Alignment = PdfStringAlignment.Far,
                        LineAlignment = PdfStringAlignment.Center,
                        Trimming = PdfStringTrimming.None
                    };

                    // The summary value must be a boxed decimal, because unboxing to decimal
                    // accepts no other type. A value of exactly zero takes the negative
                    // foreground, since only values above zero count as positive.
                    var gross = (decimal)grid.GetTotalSummaryValue(summaryCandidate);
                    var brushColor = gross > 0 ? GetBrush(summaryCandidate.PositiveAmountForeground.ToString()) : GetBrush(summaryCandidate.NegativeAmountForeground.ToString());
                    // Without ShowSign the amount is printed as its absolute value, so the sign
                    // shows only through the colour.
                    if (!summaryCandidate.ShowSign) {
                        gross = Math.Abs(gross);
                    }
                    var test = string.Format("{0:" + FormatStrings.AmountMask + "}", gross);

                    // Space for MeasuredLabelWidth + SUMME DS: + MeasuredGROSSWidth + G 0,00 + MeasuredWZKWidth + EUR
                    futureSummaryWidth = Math.Max(futureSummaryWidth, CurrentRenderContexts.Graphics[0].Graphics.MeasureString(summaryCandidate.Label, font, pdfStringFormat, 72f, 72f).Width);
                    wert = Math.Max(wert, CurrentRenderContexts.Graphics[0].Graphics.MeasureString(test, font, pdfStringFormat, 72f, 72f).Width);

                    sumWkzWidth = Math.Max(sumWkzWidth, CurrentRenderContexts.Graphics[0].Graphics.MeasureString(summaryCandidate.WKZ, font, pdfStringFormat, 72f, 72f).Width);

                }

            }

            foreach (CustomThemeGridTotalSummaryItemEx summaryCandidate in grid.TotalSummary) {
                if (summaryCandidate.Alignment == GridSummaryItemAlignment.Right) {
                    var format = summaryCandidate.DisplayFormat;
                    var font = GetFont(summaryCandidate);
                    PdfStringFormat pdfStringFormat = new PdfStringFormat() {
                        Alignment = PdfStringAlignment.Far,
                        LineAlignment = PdfStringAlignment.Center,
                        Trimming = PdfStringTrimming.None
                    };

                    var gross = (decimal)grid.GetTotalSummaryValue(summaryCandidate);
                    var brushColor = gross > 0 ? GetBrush(summaryCandidate.PositiveAmountForeground.ToString()) : GetBrush(summaryCandidate.NegativeAmountForeground.ToString());
                    if (!summaryCandidate.ShowSign) {
                        gross = Math.Abs(gross);
                    }
                    var text = string.Format("{0:" + FormatStrings.AmountMask + "}", gross);

                    // Columns are laid out leftwards from endX with 5-point gaps: endX 560 with
                    // widths 60, 50 and 20 puts the label at 415, the amount at 480 and WKZ at
                    // 535.
                    RectangleF summaryLabelBounds = new RectangleF(endX - futureSummaryWidth - 5 - wert - 5 - sumWkzWidth - 5, startY + summaryCount * (RowHeight), futureSummaryWidth /* labelWidth */, RowHeight);
                    pitem.Graphics.DrawString(summaryCandidate.Label, font, foreBrush, summaryLabelBounds, pdfStringFormat);

                    RectangleF summaryValueBounds = new RectangleF(endX - wert - 5 - sumWkzWidth - 5, startY + summaryCount * (RowHeight), wert /*valueWidth*/, RowHeight);
                    pitem.Graphics.DrawString(text, font, brushColor, summaryValueBounds, pdfStringFormat);

                    RectangleF summaryWkzBounds = new RectangleF(endX - sumWkzWidth - 5, startY + summaryCount * (RowHeight), sumWkzWidth /*valueWidth*/, RowHeight);
                    pitem.Graphics.DrawString(summaryCandidate.WKZ, font, foreBrush, summaryWkzBounds, pdfStringFormat);
                    summaryCount++;
                }
            }

        }

        /// <summary>
        /// Draws the column header row: a page break if it does not fit, a grey band on each slice,
        /// rules above and below on each slice that holds columns, and for each column with a width
        /// a left border and its caption on one line trimmed with an ellipsis, plus a right border
        /// at the end of each slice.
        /// </summary>
        private void RenderTotalHeaderRow(PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths) {
            float tableHeaderHeight = GetTableHeaderHeight(grid);
            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
            if (!FitsOnCurrentPage(tableHeaderHeight)) {
                CreateRenderContexts(processor, numberOfPages);
            }

            float startX = CurrentRenderContexts.Graphics[0].XPos;
            SolidBrush backBrush = GetBrush("#FFC0C0C0");

            float rowY = CurrentRenderContexts.YPos;
            (PdfGraphics Graphics, float XPos) p = (null, 0);
            float tableWidth = 0f;
            for (int page = 0; page < numberOfPages; page++) {
                p = CurrentRenderContexts.Graphics[page];
                float startXOnCurrentPage = p.XPos;
                tableWidth = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.DesiredWidth);
                p.Graphics.FillRectangle(backBrush, new RectangleF(startXOnCurrentPage, rowY, tableWidth, tableHeaderHeight));
            }

            System.Drawing.Pen horizontalPen = GetPen("Black");
            for (int page = 0; page < numberOfPages; page++) {
                if (columnWidths.Any(x => x.DesiredPage == page)) {
                    p = CurrentRenderContexts.Graphics[page];
                    RenderHorizontalRule(p.Graphics, horizontalPen, p.XPos, CurrentRenderContexts.RightEdge, CurrentRenderContexts.YPos);
                }
            }

            float columnLineX = 0f;
            for (int page = 0; page < numberOfPages; page++) {
                p = CurrentRenderContexts.Graphics[page];
                columnLineX = p.XPos;                
                // Columns narrower than 0.1 point, such as hidden ones, are skipped, and the rest
                // are drawn in display order.
                foreach (ColumnWidth column in columnWidths.Where(x => x.DesiredWidth >= 0.1f && x.DesiredPage == page).OrderBy(x => x.DesiredColumnIndex)) {
                    GridColumn gridColumn = grid.Columns[column.OriginalColumnIndex];
                    float currentWidth = column.DesiredWidth;
                    
                    p.Graphics.DrawLine(horizontalPen, columnLineX, rowY, columnLineX, rowY + tableHeaderHeight);

                    string cellText = (gridColumn.HeaderCaption ?? string.Empty).ToString();
                    System.Drawing.Font cellFont = GetFont(DefaultFontFamily, 9f, System.Drawing.FontStyle.Regular);
                    SolidBrush foreBrush = GetBrush("Black");
                    PdfStringFormat format = new PdfStringFormat() {
                        Alignment = PdfStringAlignment.Near,
                        LineAlignment = PdfStringAlignment.Center,
                        FormatFlags = PdfStringFormatFlags.NoWrap,
                        Trimming = PdfStringTrimming.EllipsisCharacter
                    };

                    RectangleF bounds = new RectangleF(columnLineX, rowY, currentWidth, tableHeaderHeight);
                    p.Graphics.DrawString(cellText, cellFont, foreBrush, bounds, format);

                    columnLineX += currentWidth;
                }

                float endX = p.XPos + tableWidth;
                p.Graphics.DrawLine(horizontalPen, endX, rowY, endX, rowY + tableHeaderHeight);
            }

            CurrentRenderContexts.YPos += tableHeaderHeight;

            for (int page = 0; page < numberOfPages; page++) {
                if (columnWidths.Any(x => x.DesiredPage == page)) {
                    p = CurrentRenderContexts.Graphics[page];
                    RenderHorizontalRule(p.Graphics, horizontalPen, p.XPos, CurrentRenderContexts.RightEdge, CurrentRenderContexts.YPos);
                }
            }
        }

        /// <summary>
        /// Draws one data row across all slices: rules above and below, a left border per column
        /// and a right border per slice. Each cell shows the text from the print cell style's
        /// converter when there is one, otherwise the display text, centred vertically over the
        /// full row height.
        /// </summary>
        private void RenderContentRow(GridControl grid, int rowHandle, ColumnWidth[] columnWidths, Dictionary<int, System.Drawing.Font> columnFonts) {
            float rowHeight = GetRowHeight(grid, rowHandle, columnWidths);

            byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);

            float rowY = CurrentRenderContexts.YPos;
            (PdfGraphics Graphics, float XPos) pitem = (null, 0);
            float tableWidth = 0;
            System.Drawing.Pen horizontalPen = GetPen("Black");
            for (int page = 0; page < numberOfPages; page++) {
                if (columnWidths.Any(x => x.DesiredPage == page)) {
                    pitem = CurrentRenderContexts.Graphics[page];
                    RenderHorizontalRule(pitem.Graphics, horizontalPen, pitem.XPos, CurrentRenderContexts.RightEdge, CurrentRenderContexts.YPos);
                }
            }
            for (int page = 0; page < numberOfPages; page++) {
                pitem = CurrentRenderContexts.Graphics[page];
                float startXOnCurrentPage = pitem.XPos;
                tableWidth = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.DesiredWidth);

                float columnLineX = startXOnCurrentPage;
                foreach (ColumnWidth column in columnWidths.Where(x => x.DesiredPage == page && x.DesiredWidth >= 0.1f).OrderBy(x => x.DesiredColumnIndex)) {
                    GridColumn gridColumn = grid.Columns[column.OriginalColumnIndex];
                    float currentWidth = column.DesiredWidth;

                    pitem.Graphics.DrawLine(horizontalPen, columnLineX, rowY, columnLineX, rowY + rowHeight);

                    FrameworkElement cellElement = grid.View.GetCellElementByRowHandleAndColumn(rowHandle, gridColumn);

                    string text = grid.GetCellDisplayText(rowHandle, gridColumn);
                    object valueToDisplay = grid.GetCellValue(rowHandle, gridColumn);
                    object textToDisplay = GetTextToDisplay(gridColumn, valueToDisplay, text, rowHandle);

                    System.Drawing.Font cellFont = null;
                    // Resolves the print font once per column and reuses it for all later rows of
                    // this grid.
                    if (!columnFonts.ContainsKey(column.OriginalColumnIndex)) {
                        cellFont = GetFontForCell(grid, gridColumn, grid.FontFamily.ToString(), DefaultFontSize);
                        if (cellFont != null) {
                            columnFonts.Add(column.OriginalColumnIndex, cellFont);
                        }
                    }
                    else {
                        cellFont = columnFonts[column.OriginalColumnIndex];
                    }
                    // The foreground converter receives the cell's display text, not its raw
                    // value.
                    System.Drawing.SolidBrush foreBrush = GetForegroundBrush(gridColumn, cellElement, text);
                    PdfStringFormat format = new PdfStringFormat() {
                        Alignment = GetHorizontalAlignment(gridColumn, cellElement),
                        LineAlignment = PdfStringAlignment.Center,
                        Trimming = PdfStringTrimming.None
                    };
                    RectangleF bounds = new RectangleF(columnLineX, rowY, currentWidth, rowHeight);
                    pitem.Graphics.DrawString(textToDisplay.ToString(), cellFont, foreBrush, bounds, format);

                    columnLineX += currentWidth;
                }

                float endX = pitem.XPos + tableWidth;
                pitem.Graphics.DrawLine(horizontalPen, endX, rowY, endX, rowY + rowHeight);
            }

            CurrentRenderContexts.YPos += rowHeight;

            for (int page = 0; page < numberOfPages; page++) {
                if (columnWidths.Any(x => x.DesiredPage == page)) {
                    pitem = CurrentRenderContexts.Graphics[page];
                    RenderHorizontalRule(pitem.Graphics, horizontalPen, pitem.XPos, CurrentRenderContexts.RightEdge, CurrentRenderContexts.YPos);
                }
            }
        }

        /// <summary>
        /// Starts from the given family and size and replaces them with the FontFamily and FontSize
        /// setters of the print cell style named by the column's ColumnInfo.PrintCellStyleKey,
        /// looked up in the grid's resources. A missing link anywhere in that chain returns the
        /// default font.
        /// </summary>
        private System.Drawing.Font GetFontForCell(GridControl grid, GridColumn column, string defaultFontFamily = null, float? defaultFontSize = null) {
            string fontFamily = defaultFontFamily ?? DefaultFontFamily;
            var result = GetFont(fontFamily, defaultFontSize ?? DefaultFontSize, System.Drawing.FontStyle.Regular);
            TextEditSettings textEditSettings = column.ActualEditSettings as TextEditSettings;
            if (textEditSettings == null) {
                return result;
            }

            ColumnInfo columnInfo = textEditSettings.DataContext as ColumnInfo;
            if (columnInfo == null) {
                return result;
            }

            string printCellStyleKey = columnInfo.PrintCellStyleKey;
            if (printCellStyleKey == null) {
                return result;
            }

            Style printCellStyle = grid.TryFindResource(printCellStyleKey) as Style;
            if (printCellStyle == null) {
                return result;
            }

            // Only FontFamily and FontSize setters of the print cell style are used; the size
            // setter value is converted to float as it stands.
            fontFamily = printCellStyle.Setters.Cast<Setter>().FirstOrDefault(x => x.Property.Name == "FontFamily")?.Value.ToString();
            if (fontFamily == null) {
                fontFamily = defaultFontFamily ?? DefaultFontFamily;
            }
            float fontSize = System.Convert.ToSingle(printCellStyle.Setters.Cast<Setter>().FirstOrDefault(x => x.Property.Name == "FontSize")?.Value ?? defaultFontSize ?? DefaultFontSize);

            return GetFont(fontFamily, fontSize, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Looks for a Binding with a converter on the Text setter of the column's print cell style
        /// and converts the cell value with it, passing no target type, parameter or culture. Only
        /// found converters are cached, so a column without one searches its style on every call
        /// and keeps its display text.
        /// </summary>
        private object GetTextToDisplay(GridColumn column, object value, string displayText, int rowHandle) {
            IValueConverter converter = null;
            if (KnownTextConverters.ContainsKey(column)) {
                converter = KnownTextConverters[column];
            }
            else {
                foreach (SetterBase setterCandidate in column.ActualPrintCellStyle?.Setters ?? Enumerable.Empty<SetterBase>()) {
                    Setter setter = setterCandidate as Setter;
                    if (setter != null && setter.Property.Name.Equals("Text")) {
                        Binding binding = setter.Value as Binding;
                        if (binding != null) {
                            converter = binding.Converter;
                            if (converter != null) {
                                KnownTextConverters.Add(column, converter);
                            }
                        }
                    }
                }
            }
            if (converter != null) {
                var conv = converter.Convert(value, null, null, null);
                return conv.ToString();
            }

            return displayText;
        }

        /// <summary>
        /// Same lookup for the Foreground setter: the converter result is cast to SolidColorBrush
        /// and its colour string, in #AARRGGBB form, becomes a cached brush. Without a converter
        /// the brush is black.
        /// </summary>
        private System.Drawing.SolidBrush GetForegroundBrush(GridColumn column, FrameworkElement cellElement, object value) {
            System.Drawing.SolidBrush sb = null;
            IValueConverter converter = null;
            if (KnownConverters.ContainsKey(column)) {
                converter = KnownConverters[column];
            }
            else {
                foreach (SetterBase setterCandidate in column.ActualPrintCellStyle?.Setters ?? Enumerable.Empty<SetterBase>()) {
                    Setter setter = setterCandidate as Setter;
                    if (setter != null && setter.Property.Name.Equals("Foreground")) {
                        Binding binding = setter.Value as Binding;
                        if (binding != null) {
                            converter = binding.Converter;
                            if (converter != null) {
                                KnownConverters.Add(column, converter);
                            }
                        }
                    }
                }
            }
            if (converter != null) {
                System.Windows.Media.SolidColorBrush solidFore = (SolidColorBrush)converter.Convert(value, null, null, null);
                string fkey = solidFore.Color.ToString();
                sb = GetBrush(fkey);
            }

            return sb ?? GetBrush("Black");
        }

        /// <summary>
        /// Reads a public Foreground property by reflection and turns its string form into a brush
        /// through GetBrush; a null element or a missing property gives black.
        /// </summary>
        private SolidBrush ToSolidBrush(FrameworkElement cellElement) {
            SolidBrush result = null;

            if (cellElement != null) {
                PropertyInfo pi = cellElement.GetType().GetProperty("Foreground", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                if (pi != null) {
                    result = GetBrush(pi.GetValue(cellElement).ToString());
                }
            }
            return result ?? GetBrush("Black");
        }

        /// <summary>
        /// The column's alignment applies first and the cell element's alignment overrides it; Left
        /// and Stretch keep the earlier choice, so they never override. Center maps to Center and
        /// Right to Far.
        /// </summary>
        private PdfStringAlignment GetHorizontalAlignment(GridColumn column, FrameworkElement cellElement) {
            PdfStringAlignment result = PdfStringAlignment.Near;
            if (column.ActualHorizontalContentAlignment != System.Windows.HorizontalAlignment.Left && column.ActualHorizontalContentAlignment != System.Windows.HorizontalAlignment.Stretch) {
                switch (column.ActualHorizontalContentAlignment) {
                    case System.Windows.HorizontalAlignment.Center:
                        result = PdfStringAlignment.Center;
                        break;

                    case System.Windows.HorizontalAlignment.Right:
                        result = PdfStringAlignment.Far;
                        break;

                    default:
                        break;
                }
            }
            if (cellElement != null && cellElement.HorizontalAlignment != System.Windows.HorizontalAlignment.Left && cellElement.HorizontalAlignment != System.Windows.HorizontalAlignment.Stretch) {
                switch (cellElement.HorizontalAlignment) {
                    case System.Windows.HorizontalAlignment.Center:
                        result = PdfStringAlignment.Center;
                        break;

                    case System.Windows.HorizontalAlignment.Right:
                        result = PdfStringAlignment.Far;
                        break;

                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Header, group and summary rows use this fixed 20-unit height, 15 points, for every grid.
        /// </summary>
        private float GetTableHeaderHeight(GridControl grid) {
            const int HeaderHeightScreenDots = 20;
            float height = FromScreenToPrintDots(HeaderHeightScreenDots);
            return height;
        }

        /// <summary>
        /// Returns 0 for a grid without visible rows, so only the header height counts in the fit
        /// check.
        /// </summary>
        private float GetFirstTableRowHeight(GridControl grid, ColumnWidth[] columnWidths) {
            var result = 0f;
            if (grid.VisibleRowCount > 0) {
                int firstRowIndex = grid.GetRowHandleByVisibleIndex(0);
                result = GetRowHeight(grid, firstRowIndex, columnWidths);
            }

            return result;
        }

        /// <summary>
        /// Measures each visible column's display text in the grid's font, wrapped to the column's
        /// width with a 1000-point height limit, and takes the tallest; zero-width columns are
        /// skipped.
        /// </summary>
        private float GetRowHeight(GridControl grid, int rowHandle, ColumnWidth[] columnWidths, bool wrapText = true) {
            float gridFontSize = FromScreenToPrintDots((float)grid.FontSize);
            System.Drawing.Font gridFont = GetFont(grid.FontFamily.ToString(), gridFontSize, System.Drawing.FontStyle.Regular);
            PdfStringFormat format = new PdfStringFormat() { Alignment = PdfStringAlignment.Near, LineAlignment = PdfStringAlignment.Center, Trimming = PdfStringTrimming.None };
            const float MaximumHeight = 1000f;
            var result = 0f;

            PdfGraphics graphics = CurrentRenderContexts.Graphics[0].Graphics;
            for (int i = 0, len = grid.Columns.Count; i < len; i++) {
                GridColumn column = grid.Columns[i];
                if (!column.Visible) {
                    continue;
                }

                float width = columnWidths.First(x => x.OriginalColumnIndex == i).DesiredWidth;
                if (Math.Abs(width) < 0.1f) {
                    continue;
                }

                string text = grid.GetCellDisplayText(rowHandle, column);
                SizeF sizeF = new System.Drawing.SizeF(width, MaximumHeight);
                SizeF textSize = graphics.MeasureString(text, gridFont, sizeF, format, 72f, 72f);
                result = Math.Max(result, textSize.Height);
            }
            return result;
        }

        /// <summary>
        /// For example, BottomEdge 800 and YPos 790 leave 10 points, so a 15-point header row does
        /// not fit.
        /// </summary>
        private bool FitsOnCurrentPage(float requiredHeight) {
            float availableHeight = CurrentRenderContexts.BottomEdge - CurrentRenderContexts.YPos;
            return availableHeight >= requiredHeight;
        }

        /// <summary>
        /// Full width between the left and right margins, ignoring any indent of slice 0.
        /// </summary>
        private float GetPageContentWidth() {
            return (float)(Paper.Width - PageMargins.Left - PageMargins.Right);
        }

        /// <summary>
        /// Removes one character at a time before the ellipsis until the text fits: a too-long
        /// 'Amount' becomes 'Amount…', then 'Amoun…', 'Amou…' and so on.
        /// </summary>
        private string GetTextWithEllipsis(PdfGraphics graphics, string text, System.Drawing.Font font, float columnWidth) {
            string result = text;
            if (IsTextTooLong(graphics, result, font, columnWidth)) {
                string ellipsis = "…";
                result = text + ellipsis;
                do {
                    result = result.Substring(0, result.Length - 2) + ellipsis;
                } while (IsTextTooLong(graphics, result, font, columnWidth));
            }
            return result;
        }

        /// <summary>
        /// Creates the first set of slices only when none is open.
        /// </summary>
        private void GuaranteeRenderContext(PdfDocumentProcessor processor, byte number = 1) {
            if (CurrentRenderContexts.Graphics == null) {
                CreateRenderContexts(processor, number);
            }
        }

        /// <summary>
        /// Adds graphics for missing slices, each starting at the left margin; existing slices keep
        /// their graphics and XPos, and slices are never removed.
        /// </summary>
        private void ExtendRenderContexts(PdfDocumentProcessor processor, byte requestedNumber) {
            int currentNumber = CurrentRenderContexts.Graphics.Length;

            if (currentNumber < requestedNumber) {
                (PdfGraphics Graphics, float XPos)[] oldContext = CurrentRenderContexts.Graphics;
                (PdfGraphics Graphics, float XPos)[] newContext = new (PdfGraphics, float)[requestedNumber];
                Array.Copy(oldContext, newContext, currentNumber);
                for (int i = currentNumber; i < requestedNumber; i++) {
                    newContext[i] = (processor.CreateGraphics(), PageMargins.Left);
                }
                CurrentRenderContexts.Graphics = newContext;
            }
        }

        /// <summary>
        /// Starts a new band. New graphics are created first so each can take over the current
        /// slice's XPos, which keeps group and detail indents; then the old slices are emitted as
        /// pages and YPos returns to the top below the page header. RightEdge and BottomEdge are
        /// recomputed from paper, margins and footer.
        /// </summary>
        private void CreateRenderContexts(PdfDocumentProcessor processor, byte number = 1) {
            (PdfGraphics Graphics, float XPos)[] context = new (PdfGraphics, float)[number];
            for (int i = 0; i < number; i++) {
                context[i] = (processor.CreateGraphics(), CurrentRenderContexts.Graphics != null ? CurrentRenderContexts.Graphics[i].XPos : PageMargins.Left);
            }
            CloseRenderContexts(processor);
            CurrentRenderContexts.Graphics = context;
            CurrentRenderContexts = (
                context,
                PageMargins.Top + (IsShowPageHeaderAndFooter ? HeaderHeight : 0),
                (float)(Paper.Width - PageMargins.Right),
                (float)(Paper.Height - (IsShowPageHeaderAndFooter ? FooterHeight : 0) - PageMargins.Bottom)
            );
        }

        /// <summary>
        /// Turns each slice into its own PDF page in slice order, so the slices of a wide table
        /// appear as consecutive pages, then disposes the graphics and clears the array.
        /// </summary>
        private void CloseRenderContexts(PdfDocumentProcessor processor) {
            if (CurrentRenderContexts.Graphics != null && CurrentRenderContexts.Graphics.Length > 0) {
                foreach ((PdfGraphics Graphics, float XPos) in CurrentRenderContexts.Graphics) {
                    processor.RenderNewPage(Paper, Graphics, 72, 72);
                    Graphics.Dispose();
                }
                CurrentRenderContexts.Graphics = null;
            }
        }

        /// <summary>
        /// Measures on one line with the generic default format at 72 dpi.
        /// </summary>
        private bool IsTextTooLong(PdfGraphics graphics, string text, System.Drawing.Font font, float maxWidth) {
            float estimatedWidth = graphics.MeasureString(text, font, PdfStringFormat.GenericDefault, 72f, 72f).Width;
            return estimatedWidth > maxWidth;
        }

        /// <summary>
        /// Runs after the content pass, so the page count is final; each page gets a new graphics
        /// layer holding header and footer, added as page foreground.
        /// </summary>
        private void RenderHeadersAndFooters(PdfDocumentProcessor processor) {
            int pageNumber = 1;
            if (IsShowPageHeaderAndFooter) {
                foreach (PdfPage page in processor.Document.Pages) {
                    using (PdfGraphics graphics = processor.CreateGraphics()) {
                        RenderPageHeader(graphics);
                        RenderPageFooter(graphics, pageNumber);
                        graphics.AddToPageForeground(page, 72, 72);
                    }
                    pageNumber++;
                }
            }
        }

        /// <summary>
        /// Lays out the header once per document: base height 2.5 × font size, raised to the
        /// tallest logo; logos shorter than the header move down so their bottoms line up; the
        /// title is centred in the gap between the logos when the gap is wider than the title,
        /// otherwise centred on the page on an extra line of 1.4 × font size. Font 9 and a 40-point
        /// bank logo give 40 + 5 = 45 points without the extra line.
        /// </summary>
        private void ReadLogos(PdfGraphics graphics) {
            HeaderHeight = 2.5f * DefaultFontSize;

            ReadBankLogo();
            ReadPCLogo();

            System.Drawing.Font reportTitleFont = GetFont(DefaultFontFamily, DefaultFontSize, System.Drawing.FontStyle.Regular);
            SizeF reportTitleSize = graphics.MeasureString(DocumentLink.DocumentName, reportTitleFont, new PdfStringFormat() { Alignment = PdfStringAlignment.Center }, 72, 72);

            float pageHalfWidth = (float)(Paper.Width / 2);
            bool isTitleOnSecondLine = false;

            if (BankLogo.Image != null) {
                HeaderHeight = Math.Max(HeaderHeight, BankLogo.Bounds.Height);
                isTitleOnSecondLine = PageMargins.Left + BankLogo.Bounds.Width > pageHalfWidth - (reportTitleSize.Width / 2);
            }

            if (PCLogo.Image != null) {
                HeaderHeight = Math.Max(HeaderHeight, PCLogo.Bounds.Height);
                isTitleOnSecondLine = (Paper.Width - PageMargins.Right) - PCLogo.Bounds.Width < pageHalfWidth + (reportTitleSize.Width / 2);
            }

            if (BankLogo.Image != null && BankLogo.Bounds.Height < HeaderHeight) {
                BankLogo.Bounds.Offset(0, HeaderHeight - BankLogo.Bounds.Height);
            }
            if (PCLogo.Image != null && PCLogo.Bounds.Height < HeaderHeight) {
                PCLogo.Bounds.Offset(0, HeaderHeight - PCLogo.Bounds.Height);
            }

            var bankLeftEdge = BankLogo.Image != null ? PageMargins.Left + BankLogo.Bounds.Width : PageMargins.Left;
            float pcLeftEdge = PCLogo.Image != null ? (float)Paper.Width - PageMargins.Right - PCLogo.Bounds.Width : (float)Paper.Width - PageMargins.Right;

            // For example, inner logo edges at 164 and 490 leave 326 points, enough for a
            // 200-point title, which is centred at 327.
            if ((pcLeftEdge - bankLeftEdge) > reportTitleSize.Width) {
                HeaderCenter = bankLeftEdge + (pcLeftEdge - bankLeftEdge) / 2;
                isTitleOnSecondLine = false;
            }
            else {
                HeaderCenter = pageHalfWidth;
                isTitleOnSecondLine = true;
            }

            HeaderHeight += isTitleOnSecondLine ? 1.4f * DefaultFontSize : 0;
            HeaderHeight += 5;
        }

        /// <summary>
        /// Loads the bank logo from file, scaled to at most 150 points wide with its aspect ratio
        /// kept, so 300 × 100 becomes 150 × 50. A missing file or any exception leaves no logo.
        /// </summary>
        private void ReadBankLogo() {
            try {
                string imageFilename = BankHelper.BankLogoFilename;
                if (File.Exists(imageFilename)) {
                    System.Drawing.Image backImage = System.Drawing.Image.FromFile(imageFilename);
                    float backScale = backImage.Width > 150 ? 150f / backImage.Width : 1;
                    RectangleF imageSize = new RectangleF(PageMargins.Left, PageMargins.Top, backImage.Width * backScale, backImage.Height * backScale);
                    BankLogo = (backImage, imageSize);
                }
            }
            catch { 
                BankLogo.Image = null; 
            }
        }

        /// <summary>
        /// Loads PCLogo from the application's packed resources, scaled to at most 90 points wide
        /// and placed against the right margin; any exception leaves no logo.
        /// </summary>
        private void ReadPCLogo() {
            try {
                string imageName = "ProfiCashLogo";
                Uri uri = new Uri("pack://application:,,,/Images/" + imageName + ".png");
                var adminImage = Application.GetResourceStream(uri);

                using (var stream = adminImage.Stream) {
                    // GDI+ needs the source stream of an Image kept open for the image's lifetime,
                    // so the resource is copied into a MemoryStream that outlives the using block.
                    var ms = new MemoryStream();
                    stream.CopyTo(ms);
                    ms.Position = 0;
                    System.Drawing.Image frontImage = System.Drawing.Image.FromStream(ms);
                    Bitmap frontBitmap = frontImage as Bitmap;
                    if (frontBitmap != null) {
                        // Sets only the bitmap's resolution metadata to 300 dpi; its pixel Width
                        // and Height stay the same and drive the scaling below.
                        frontBitmap.SetResolution(300, 300);
                    }

                    float frontScale = frontImage.Width > 90 ? 90f / frontImage.Width : 1;
                    RectangleF imageSize = new RectangleF((float)((Paper.Width - PageMargins.Right) - (frontImage.Width * frontScale)), PageMargins.Top, frontImage.Width * frontScale, frontImage.Height * frontScale);
                    PCLogo = (frontImage, imageSize);
                }
            }
            catch { 
                PCLogo.Image = null; 
            }
        }

        /// <summary>
        /// Pens are cached by the exact colour string. '#RRGGBB' and '#AARRGGBB' are parsed as hex;
        /// anything else, including '#' strings of other lengths, goes to Color.FromName.
        /// </summary>
        private System.Drawing.Pen GetPen(string color) {
            System.Drawing.Pen result;
            if (KnownPens.ContainsKey(color)) {
                result = KnownPens[color];
            }
            else {
                if (color.StartsWith("#")) {
                    if (color.Length == 7 || color.Length == 9) {
                        (int a, int r, int g, int b) = ParseArgbString(color);
                        System.Drawing.Color argb = System.Drawing.Color.FromArgb(a, r, g, b);
                        result = new System.Drawing.Pen(argb);
                        KnownPens.Add(color, result);
                        return result;
                    }
                }

                System.Drawing.Color c = System.Drawing.Color.FromName(color);
                result = new System.Drawing.Pen(c);
                KnownPens.Add(color, result);
            }
            return result;
        }

        /// <summary>
        /// Same caching and parsing rules as GetPen, for brushes.
        /// </summary>
        private SolidBrush GetBrush(string color) {
            SolidBrush result;
            if (KnownBrushes.ContainsKey(color)) {
                result = KnownBrushes[color];
            }
            else {
                if (color.StartsWith("#")) {
                    if (color.Length == 7 || color.Length == 9) {
                        (int a, int r, int g, int b) = ParseArgbString(color);
                        System.Drawing.Color argb = System.Drawing.Color.FromArgb(a, r, g, b);
                        result = new SolidBrush(argb);
                        KnownBrushes.Add(color, result);
                        return result;
                    }
                }

                System.Drawing.Color c = System.Drawing.Color.FromName(color);
                result = new System.Drawing.SolidBrush(c);
                KnownBrushes.Add(color, result);
            }
            return result;

        }

        /// <summary>
        /// Six hex digits get full opacity, so '#102030' gives a 255, r 16, g 32, b 48; eight
        /// digits read alpha first. Convert.ToInt32 with base 16 accepts the '0x' prefix.
        /// </summary>
        private (int a, int r, int g, int b) ParseArgbString(string value) {
            int alpha, red, green, blue;

            if (value.Length == 7) {
                alpha = 255;
                red = System.Convert.ToInt32("0x" + value.Substring(1, 2), 16);
                green = System.Convert.ToInt32("0x" + value.Substring(3, 2), 16);
                blue = System.Convert.ToInt32("0x" + value.Substring(5, 2), 16);
            }
            else {
                alpha = System.Convert.ToInt32("0x" + value.Substring(1, 2), 16);
                red = System.Convert.ToInt32("0x" + value.Substring(3, 2), 16);
                green = System.Convert.ToInt32("0x" + value.Substring(5, 2), 16);
                blue = System.Convert.ToInt32("0x" + value.Substring(7, 2), 16);
            }
            return (alpha, red, green, blue);
        }

        /// <summary>
        /// Reads FontFamily, FontSize and FontWeight by reflection, converting the size to points;
        /// missing properties or a null element fall back to the given or default family and size.
        /// Only an exact Bold weight gives a bold font.
        /// </summary>
        private System.Drawing.Font GetFont(FrameworkElement element, string defaultFontFamily = null, float? defaultFontSize = null) {
            Type type = element?.GetType();
            PropertyInfo fontFamily = type?.GetProperty("FontFamily", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            string fontFamilyName = fontFamily != null ? fontFamily.GetValue(element).ToString() : defaultFontFamily ?? DefaultFontFamily;
            PropertyInfo fontSize = type?.GetProperty("FontSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            float fontSizeValue = fontSize != null ? FromScreenToPrintDots((double)fontSize.GetValue(element)) : defaultFontSize ?? DefaultFontSize;
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            PropertyInfo fontWeight = type?.GetProperty("FontWeight", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            if (fontWeight != null) {
                FontWeight fw = (FontWeight)fontWeight.GetValue(element);
                if (fw.Equals(FontWeights.Bold)) {
                    fontStyle |= System.Drawing.FontStyle.Bold;
                }
            }
            return GetFont(fontFamilyName, fontSizeValue, fontStyle);
        }

        /// <summary>
        /// Summary fonts always use the default family and size; only the item's weight decides
        /// bold.
        /// </summary>
        private System.Drawing.Font GetFont(CustomThemeGridTotalSummaryItemEx item) {
            System.Drawing.FontStyle fontStyle = item.FontWeight == FontWeights.Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
            return GetFont(DefaultFontFamily, DefaultFontSize, fontStyle);
        }

        /// <summary>
        /// Fonts are cached per (family, size, style), so equal requests share one Font object.
        /// </summary>
        private System.Drawing.Font GetFont(string fontName, float fontSize, System.Drawing.FontStyle fontStyle) {
            (string, float, System.Drawing.FontStyle) key = (fontName, fontSize, fontStyle);
            if (!KnownFonts.ContainsKey(key)) {
                System.Drawing.Font result = new System.Drawing.Font(fontName, fontSize, fontStyle);
                KnownFonts.Add(key, result);
            }
            return KnownFonts[key];
        }

        /// <summary>
        /// Creates T with its parameterless constructor and caches it per column in
        /// KnownConverters, the same cache GetForegroundBrush fills; a cached converter of another
        /// type makes the cast to T fail.
        /// </summary>
        private T GetConverterForColumn<T>(GridColumn column) where T : IValueConverter {
            if (!KnownConverters.ContainsKey(column)) {
                T c = (T)Activator.CreateInstance(typeof(T));
                KnownConverters.Add(column, c);
            }
            return (T)KnownConverters[column];
        }


        /// <summary>
        /// Draws the bank logo, the document title centred at HeaderCenter with its bottom 5 points
        /// above the header's lower end, PCLogo, and a rule 2 points below the title. Top margin
        /// 14.2 and HeaderHeight 45 end the title box at 54.2 and put the rule at 56.2.
        /// </summary>
        private void RenderPageHeader(PdfGraphics graphics) {
            float yPos = PageMargins.Top + HeaderHeight - 5;
            SolidBrush lineBrush = (SolidBrush)System.Drawing.Brushes.Black;
            System.Drawing.Font reportTitleFont = GetFont(DefaultFontFamily, DefaultFontSize, System.Drawing.FontStyle.Regular);

            if (BankLogo.Image != null) {
                graphics.DrawImage(BankLogo.Image, BankLogo.Bounds);
            }

            PdfStringFormat format = new PdfStringFormat() { Alignment = PdfStringAlignment.Center };

            SizeF reportTitleSize = graphics.MeasureString(DocumentLink.DocumentName, reportTitleFont, format, 72, 72);
            yPos -= reportTitleSize.Height;

            graphics.DrawString(DocumentLink.DocumentName, reportTitleFont, lineBrush, HeaderCenter, yPos, format);

            yPos += reportTitleSize.Height;

            if (PCLogo.Image != null) {
                graphics.DrawImage(PCLogo.Image, PCLogo.Bounds);
            }

            yPos += 2;
            RenderHorizontalRule(graphics, GetPen("Black"), yPos);
        }

        /// <summary>
        /// Draws a rule FooterHeight - 2 points above the bottom margin, then 3 points below it the
        /// print date on the left, the user information centred and the page number with the total
        /// on the right. Paper height 800, bottom margin 14 and FooterHeight 27.5 put the rule at
        /// 760.5.
        /// </summary>
        private void RenderPageFooter(PdfGraphics graphics, int currentPage) {
            float yPos = (float)(Paper.Height - PageMargins.Bottom - (IsShowPageHeaderAndFooter ? (FooterHeight - 2) : 0));
            float leftEdge = PageMargins.Left;
            float middleEdge = (float)(Paper.Width / 2);
            float rightEdge = (float)(Paper.Width - PageMargins.Right);
            SolidBrush horizontalPen = GetBrush("Black");
            System.Drawing.Font font = GetFont(DefaultFontFamily, DefaultFontSize, System.Drawing.FontStyle.Regular);
            RenderHorizontalRule(graphics, GetPen("Black"), yPos);
            yPos += 3;
            graphics.DrawString(PrintDate, font, horizontalPen, leftEdge, yPos);

            graphics.DrawString(PrintUserInformation, font, horizontalPen, middleEdge, yPos, new PdfStringFormat() { Alignment = PdfStringAlignment.Center });
            string pageNumberText = string.Format("Seite {0} von {1}", currentPage, TotalPages);
            graphics.DrawString(pageNumberText, font, horizontalPen, rightEdge, yPos, new PdfStringFormat() { Alignment = PdfStringAlignment.Far });
        }

        /// <summary>
        /// Draws a rule at YPos on every slice, from that slice's XPos to RightEdge.
        /// </summary>
        private void RenderHorizontalRule(System.Drawing.Pen pen) {
            for(int i=0,len = CurrentRenderContexts.Graphics.Length; i < len; i++) {
                (PdfGraphics Graphics, float XPos) p = CurrentRenderContexts.Graphics[i];
                RenderHorizontalRule(p.Graphics, pen, p.XPos, CurrentRenderContexts.RightEdge, CurrentRenderContexts.YPos);
            }
        }

        /// <summary>
        /// Draws from the left margin, ignoring any slice indent, to RightEdge.
        /// </summary>
        private void RenderHorizontalRule(PdfGraphics graphics, System.Drawing.Pen pen, float yPos) {
            RenderHorizontalRule(graphics, pen, PageMargins.Left, CurrentRenderContexts.RightEdge, yPos);
        }

        private void RenderHorizontalRule(PdfGraphics graphics, System.Drawing.Pen pen, float x1, float x2, float yPos) {
            graphics.DrawLine(pen, x1, yPos, x2, yPos);
        }

        enum WidthUnit {
            Auto,
            Pixel,
            Star
        }

        /// <summary>
        /// A width value with its unit; the unit is Pixel unless set otherwise.
        /// </summary>
        class WidthData {
            public float Value { get; set; }
            public WidthUnit Unit { get; set; } = WidthUnit.Pixel;
        }

        /// <summary>
        /// Layout data for one column: OriginalColumnIndex points into the source column
        /// collection, DesiredColumnIndex gives the drawing order, DesiredPage picks the slice in
        /// CurrentRenderContexts, and DesiredWidth is the final width in points, set by
        /// DistributeColumnsToPages and shifted by group indentation.
        /// </summary>
        class ColumnWidth {
            public float DesiredWidth { get; set; }
            public byte DesiredPage { get; set; }
            public WidthData MinWidth { get; set; } = new WidthData();
            public WidthData MaxWidth { get; set; } = new WidthData();
            public WidthData ContentWidth { get; set; } = new WidthData();
            public int OriginalColumnIndex { get; set; }
            public int DesiredColumnIndex { get; set; }
        }


    }
}
