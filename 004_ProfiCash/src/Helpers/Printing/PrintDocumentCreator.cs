using Caliburn.Micro;
using DevExpress.Pdf;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Resources;

using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Print;

namespace ProfiCash.Helpers.Printing
{
    public class PrintDocumentCreator : IPrintDocumentCreator
    {
        public bool DirectPrintedToPrinter { get; private set; }
        public int PageCount { get; private set; } = 0;
        public string DocumentName { get; private set; }
        private string PrintDate { get; set; } = string.Empty;
        private string PrintUserInformation { get; set; } = string.Empty;

        Logger logger = Logger.Get<PrintDocumentCreator>();
        private Document doc;

        int TotalPages;  // Gesamtanzahl Seiten, um "Seite x von y" im Fußbereich darstellen zu können


        // Seiten/Layoutinformationen-Defintion (global für alle Seiten der Ausgabe)
        PdfRectangle Paper = DevExpress.Pdf.PdfPaperSize.A4;
        (float, float, float, float) PageMargins = (14.2f, 14.2f, 14.2f, 14.2f);
        string FontFamily = "Segoe UI";
        float BaseFontSize = 8f;          // Standardschriftgröße
        float HorizontalScaleFactor;      // Wertzuweisung erfolgt im ctor
        float FontScaleFactor;
                                          // Seitenkopf-Definition
        float HeaderHeight;
        float HeaderCenter;
        float FooterHeight;

        // globale Variable für die Druckausgabe
        private Dictionary<string, Pen> KnownPens;
        private Dictionary<string, SolidBrush> KnownBrushes;
        private Dictionary<(string, float, System.Drawing.FontStyle), System.Drawing.Font> KnownFonts;
        private (System.Drawing.Image, System.Drawing.RectangleF) BankLogo, PCLogo;

        private PdfPrinterSettings PrinterSettings;

        private Func<int, int, int> printPageCallback;

        public PrintDocumentCreator()
        {
            KnownPens = new Dictionary<string, Pen>();
            KnownBrushes = new Dictionary<string, SolidBrush>();
            KnownFonts = new Dictionary<(string, float, System.Drawing.FontStyle), System.Drawing.Font>();
            BankLogo.Item1 = null;
            PCLogo.Item1 = null;

            // This is the A4 width in points. The factor is about 1 when Paper is DevExpress A4,
            // and it scales the horizontal positions of the print data.
            float a = 595.2756f;   // 72 dpi = 595.2756px für A4-Hochformat (210x297mm)
            HorizontalScaleFactor = (float)(Paper.Width / a);
            FontScaleFactor = BaseFontSize / 10;

            // HeaderHeight is recomputed in ReadLogos for each PDF. The footer keeps this value:
            // 2.5 × 8 + 5 = 25pt.
            HeaderHeight = 2.5f * BaseFontSize + 5f;
            HeaderCenter = (float)(Paper.Width / 2.0d);
            FooterHeight = 2.5f * BaseFontSize + 5f;


            PrinterSettings = new PdfPrinterSettings();
            // The settings are read without a dialog here. Only direct printing may open the
            // printer settings dialog.
            this.getPrinterSettings(false);      // get the last printer settings of the from user selected printer

            DirectPrintedToPrinter = false;
        }

        #region printhandling
        
        /// <summary>
        /// This returns true only if the named printer is not among the local and connected queues.
        /// If the print server fails, it shows an error and returns false, so the name is then
        /// treated as valid.
        /// </summary>
        private bool IsPrinterInvalid(string printerName)
        {
            PrintQueue printerQueue;
            // Create local and connected print server
            EnumeratedPrintQueueTypes[] enumerationFlags = { EnumeratedPrintQueueTypes.Local,
                                                        EnumeratedPrintQueueTypes.Connections  };

            try
            {
                PrintServer ps = new PrintServer();
                PrintQueueCollection pq = ps.GetPrintQueues(enumerationFlags);

                printerQueue = pq.Where(x => x.FullName == printerName).FirstOrDefault();
            }
            catch (Exception ex)
            {
                var msg = "Die Drucker-Konfiguration des Rechners meldet einen Fehler.\n" +
                          "Möglicherweise ist kein Standard-Drucker eingestellt.\n" +
                          "Ein Neustart des Rechners könnte das Problem beheben.\n\n" +
                          ex.Message;

                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(msg, null);
                return false;

            }
            return printerQueue == null;
        }

        private bool getPrinterSettings(bool printDirect)
        {
            // get printer settings from ctor and dialog if direct print button was pressed
            bool bOk = true;
            // This runs on the UI thread because it may open a dialog and show message boxes.
            Application.Current.Dispatcher.Invoke(() => {
                // The stored application setting wins. If it is empty, the printer name from
                // PdfPrinterSettings is kept.
                this.PrinterSettings.Settings.PrinterName = string.IsNullOrEmpty(ProfiCash.Properties.Settings.Default.PrinterSettingsControlList) ?
                                                                    this.PrinterSettings.Settings.PrinterName :
                                                                    ProfiCash.Properties.Settings.Default.PrinterSettingsControlList;

                if (this.IsPrinterInvalid(this.PrinterSettings.Settings.PrinterName))
                {
                    if (printDirect)
                    {
                        // ProfiCash settings not initialized
                        // so we need to initialize all ProfiCash printer settings via the printer settings dialog
                        logger.Debug("Initializing printer settings dialog");
                        IoC.Get<IMainWindowViewModel>().ShowPrinterSettingsDialog();

                        // An empty setting after the dialog means the user chose no printer, so
                        // printing is not attempted.
                        if (string.IsNullOrEmpty(ProfiCash.Properties.Settings.Default.PrinterSettingsControlList))
                        {
                            bOk = false;    // no valid printer selected
                            return;
                        }

                        this.PrinterSettings.Settings.PrinterName = ProfiCash.Properties.Settings.Default.PrinterSettingsControlList;
                        logger.Debug("Current valid printer selected " + this.PrinterSettings.Settings.PrinterName);
                    }
                }

            });

            return bOk;
        }
        #endregion

        #region computing helpers
        /// <summary>
        ///  Converts screen dots (96 dpi) to print points (72 dpi)
        /// </summary>
        /// <param name="screenDots"></param>
        /// <returns></returns>
        private float FromScreenToPrintDots(float screenDots)
        {
            return screenDots * 0.75f;
        }
        #endregion

        #region PrintDocument


        public MemoryStream CreatePdf(nint pDoc, string winTitle, bool printDirect = false)
        {
            IDocument createdDoc = new Document(pDoc, winTitle);

            return this.RenderPdf(createdDoc, printDirect);
        }

        public MemoryStream CreatePdf(IDocument document, bool printDirect = false)
        {
            return this.RenderPdf(document, printDirect);
        }

        private MemoryStream RenderPdf(IDocument document, bool printDirect = false)
        {
            this.DirectPrintedToPrinter = false;

            doc = (Document)document;

            doc.DocumentInformations();      // Create print output information lines
            this.DocumentName = doc.DocumentName;
            this.PrintDate = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
            this.PrintUserInformation = doc.PcName + "/" + doc.FooterUser + "/" + doc.FooterCompany;

            var stream = new MemoryStream();

            using (PdfDocumentProcessor processor = new PdfDocumentProcessor())
            {
                processor.PrintPage += Processor_PrintPage;

                processor.CreateEmptyDocument(stream);// Create a blank PDF document and save it to the stream.

                string fileCaption = doc.DocumentName;
                processor.Document.Title = fileCaption.Replace('.', ' ');

                // Create a graphics object for adding content to the blank PDF.
                using (PdfGraphics graphics = processor.CreateGraphics())
                {
                    // ReadLogos must run before RenderContentPages, because it sets HeaderHeight,
                    // which FillPageWithContent uses as the top offset of every page.
                    ReadLogos(graphics);
                }



                RenderContentPages(processor);

                // The page count must be read after all content pages exist and before the footers
                // are drawn, because every footer shows "Seite x von y".
                TotalPages = processor.Document.Pages.Count;     // Gesamtanzahl an Druckseiten (neue Dokumentseiten)

                // Headers and footers are added afterwards as foreground on the finished pages,
                // since the total page count is unknown while the content is being laid out.
                RenderHeadersAndFooters(processor);

                if (printDirect)
                {
                    // direct printing is used, set valid printer name
                    bool dialogOk = this.getPrinterSettings(printDirect);
                    // The printer is checked again after a possible dialog, because the name may
                    // have changed.
                    bool printerOk = !this.IsPrinterInvalid(this.PrinterSettings.Settings.PrinterName);

                    if (dialogOk && this.PrinterSettings.Settings != null && printerOk)
                    {
                        logger.Debug("Current valid printer selected " + this.PrinterSettings.Settings.PrinterName);

                        processor.Print(this.PrinterSettings);
                        this.DirectPrintedToPrinter = true;
                    }
                    else if (!printerOk)
                    {
                        IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(ProfiCash.Common.Resources.Captions.PrinterSettings_NoPrinterSelected, ProfiCash.Common.Resources.Captions.RibbonButton_PrinterSettingsCaption);
                        this.DirectPrintedToPrinter = false;
                    }
                    else
                    {
                        logger.Debug("Current valid printer selected " + this.PrinterSettings.Settings.PrinterName);
                        processor.Print(this.PrinterSettings);
                        this.DirectPrintedToPrinter = true;
                    }
                }
            }
            // PageCount is updated only after the processor is disposed. The stream stays open and
            // its position is left to the library.
            PageCount = TotalPages;  // pdf output have const TotalPages value

            return stream;
        }

        public Func<int, int, int> PrintPageCallback
        {
            get
            {
                return printPageCallback;
            }
            set
            {
                this.printPageCallback = value ;
            }
         }


        private void Processor_PrintPage(object sender, PdfPrintPageEventArgs e)
        {
            if(PrintPageCallback != null)
            {
                PrintPageCallback?.Invoke(e.PageNumber, e.PageCount);
            }
        }

        private void RenderContentPages(PdfDocumentProcessor processor)
        {
            int indexOfFirstUnrenderedLine = 0;
            // If CountLinesForPage returned 0, this loop would not advance. The guard before the
            // curLineCnt adjustment in CountLinesForPage keeps at least one row per page in the
            // overflow case.
            while (indexOfFirstUnrenderedLine < doc.NumberOfLines)
            {

                // Create a graphics object for adding content to the blank PDF.
                using (PdfGraphics graphics = processor.CreateGraphics())
                {

                    // Print as many lines of text as will fit on one page.
                    // The variable indexOfFirstUnrenderedLine keeps track
                    // of how many lines have already been printed, so a call
                    // to CountLinesForPage() calculates how many lines will fit
                    // on the page given the starting point.
                    indexOfFirstUnrenderedLine = FillPageWithContent(graphics: graphics, indexOfFirstUnrenderedLine: indexOfFirstUnrenderedLine);

                    // Add the graphics content to the blank PDF.
                    processor.RenderNewPage(Paper, graphics, 72, 72);
                }
            }
        }

        /// <summary>
        /// The total number of pages isn't available until the output
        /// page has been rendered, so the rendered page with all of
        /// its content will be modified to include header/footer.  The
        /// PdfGraphics command list mechanism is ideal for this task.
        /// </summary>
        /// <param name="processor"></param>
        private void RenderHeadersAndFooters(PdfDocumentProcessor processor)
        {
            // Page numbers start at 1 to match "Seite x von y".
            int pageIndex = 1;
            if (doc.ShowPageAndFooterHeader)
                foreach (PdfPage page in processor.Document.Pages)
                {
                    // Create a PdfGraphics object to hold the header/footer commands.
                    using (PdfGraphics graphics2 = processor.CreateGraphics())
                    {

                        // Draws horizontal line and adds page header with document name
                        RenderHeader(graphics2);

                        // Draws horizontal line, creation date/time and page numbers
                        RenderFooter(graphics2, currentPage: pageIndex);

                        // Render the header/footer above page content (a.k.a. in the foreground).
                        graphics2.AddToPageForeground(page, 72, 72);
                    }

                    pageIndex++;
                }
        }

        /// <summary>
        /// Initialize the Bank and PC Logos. Compute the Rectangle in local
        /// coordinates to render the logo in the upper left / upper right corner of
        /// the printed page.
        /// </summary>
        private void ReadLogos(PdfGraphics graphics)
        {
            // Seitenkopf-Definition, siehe auch ctor

            HeaderHeight = 2.5f * BaseFontSize;
            this.ReadBankLogo();
            this.ReadPCLogo();

            System.Drawing.Font DocNameFont = GetFont(FontFamily, BaseFontSize, System.Drawing.FontStyle.Regular);
            System.Drawing.SizeF DocNameSize = graphics.MeasureString(doc.DocName, DocNameFont, new PdfStringFormat
            {
                Alignment = PdfStringAlignment.Center
            }, 72, 72);

            float PageCenter = (float)(Paper.Width / 2.0);
            bool NextLine = false;
            if (BankLogo.Item1 != null)
            {
                HeaderHeight = Math.Max(HeaderHeight, BankLogo.Item2.Height);
                // The result of this check is overwritten by the PC-logo check and by the later
                // fit test, so only that fit test decides NextLine.
                NextLine = PageMargins.Item4 + BankLogo.Item2.Width > PageCenter - DocNameSize.Width / 2;
            }
            if (PCLogo.Item1 != null)
            {
                HeaderHeight = Math.Max(HeaderHeight, PCLogo.Item2.Height);
                NextLine = Paper.Width - PageMargins.Item2 - PCLogo.Item2.Width < PageCenter + DocNameSize.Width / 2;
            }

            // Align logos to the bottom of the header
            if (BankLogo.Item1 != null && BankLogo.Item2.Height < HeaderHeight)
            {
                // Offset moves the rectangle down so that the logo's bottom edge lines up with the
                // header bottom. This runs once per render, on the rectangle that
                // ReadBankLogo/ReadPCLogo have just recreated.
                BankLogo.Item2.Offset(0, HeaderHeight - BankLogo.Item2.Height);
            }
            if (PCLogo.Item1 != null && PCLogo.Item2.Height < HeaderHeight)
            {
                PCLogo.Item2.Offset(0, HeaderHeight - PCLogo.Item2.Height);
            }
            // Compute horizontal center
            float LeftMargin = BankLogo.Item1 != null ? PageMargins.Item4 + BankLogo.Item2.Width : PageMargins.Item4;
            float RightMargin = PCLogo.Item1 != null ? (float)Paper.Width - PageMargins.Item2 - PCLogo.Item2.Width : (float)Paper.Width - PageMargins.Item2;

            // The document name is centred in the free gap between the logos when it fits there.
            // Otherwise it is centred on the page on its own line.
            if (RightMargin - LeftMargin > DocNameSize.Width)
            {
                HeaderCenter = LeftMargin + (RightMargin - LeftMargin) / 2;
                NextLine = false;
            }
            else
            {
                HeaderCenter = PageCenter;
                NextLine = true;
            }

            HeaderHeight += NextLine ? 1.4f * BaseFontSize : 0;
            HeaderHeight += 5;

        }

        private void ReadBankLogo()
        {
            try
            {
                string FileName = BankHelper.BankLogoFilename;
                if (System.IO.File.Exists(FileName))
                {
                    var BankLogoImage = System.Drawing.Image.FromFile(FileName);

                    // Skalierung ggf. auf 150
                    float Scale = BankLogoImage.Width > 150 ? (float)(150f / BankLogoImage.Width) : 1;

                    // Positionierungsrechteck in lokalen Koordinaten. 
                    System.Drawing.RectangleF BankLogoRect = new System.Drawing.RectangleF(PageMargins.Item4, PageMargins.Item1, BankLogoImage.Width * Scale, BankLogoImage.Height * Scale);
                    BankLogo = (BankLogoImage, BankLogoRect);
                }
            }
            catch { BankLogo.Item1 = null; }
        }

        private void ReadPCLogo()
        {
            try
            {
                // ProfiCashLogo.png is registered as pack Resource for pack://application URI
                string ImageRes = "ProfiCashLogo";

                // Leider geht hier Image.FromStream nicht, solange der Stream offen ist,
                // deshalb Umweg über MemoryStream
                var uri = new Uri("pack://application:,,,/Images/" + ImageRes + ".png");
                StreamResourceInfo ImgStream = Application.GetResourceStream(uri);
                using (System.IO.Stream stream = ImgStream.Stream)
                {
                    MemoryStream memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    memoryStream.Position = 0;
                    System.Drawing.Image PCLogoImage = System.Drawing.Image.FromStream(memoryStream);
                    if (PCLogoImage is System.Drawing.Bitmap bitmap)
                    {
                        // Image.Dpi-Werte sind nicht verlässlich, deshalb einheitlich 300 annehmen
                        bitmap.SetResolution(300f, 300f);
                    }
                    // Skalierung ggf. auf 90
                    float Scale = PCLogoImage.Width > 90 ? (float)(90d / PCLogoImage.Width) : 1;

                    // Positionierungsrechteck in lokalen Koordinaten.
                    // Hier Skalierung auch für Höhe, da ausgehend vom Randabstand rechts positioniert wird
                    System.Drawing.RectangleF PCLogoRect = new System.Drawing.RectangleF((float)(Paper.Width - PageMargins.Item2 - PCLogoImage.Width * Scale), PageMargins.Item1, PCLogoImage.Width * Scale, PCLogoImage.Height * Scale);
                    PCLogo = (PCLogoImage, PCLogoRect);
                }
            }
            catch { PCLogo.Item1 = null; }
        }

        private Pen GetPen(string color)
        {
            Pen RetVal;
            // Pens are cached per colour name. Unknown names produce Color.FromName's default,
            // which is cached as well.
            if (KnownPens.ContainsKey(color))
            {
                RetVal = KnownPens[color];
            }
            else
            {
                var Col = System.Drawing.Color.FromName(color);
                RetVal = new Pen(Col);
                KnownPens.Add(color, RetVal);
            }
            return RetVal;
        }

        private SolidBrush GetBrush(string color)
        {
            SolidBrush RetVal;
            if (KnownBrushes.ContainsKey(color))
            {
                RetVal = KnownBrushes[color];
            }
            else
            {
                var Col = System.Drawing.Color.FromName(color);
                RetVal = new SolidBrush(Col);
                KnownBrushes.Add(color, RetVal);
            }
            return RetVal;
        }

        private System.Drawing.Font GetFont(string fontName, float fontSize, System.Drawing.FontStyle fontStyle)
        {
            // Fonts are cached per name, size and style, because scaled row sizes repeat across
            // rows and pages.
            var FontKey = (fontName, fontSize, fontStyle);
            if (!KnownFonts.ContainsKey(FontKey))
            {
                var Font = new System.Drawing.Font(fontName, fontSize, fontStyle);
                KnownFonts.Add(FontKey, Font);
            }
            return KnownFonts[FontKey];
        }

        /// <summary>
        /// The logos are drawn raw, because the content size is variable.  The
        /// document name and horizontal rule are optional too.
        /// </summary>
        /// <param name="graphics"></param>
        private void RenderHeader(PdfGraphics graphics)
        {
            // Seitenkopf-Definition, siehe auch ctor


            // Es wird gewertet von OBEN nach Unten
            float cur_height = PageMargins.Item1 + HeaderHeight - 5;   // obere Rand + HeaderHeight - 5

            SolidBrush Brush = (SolidBrush)System.Drawing.Brushes.Black;
            System.Drawing.Font DocNameFont = GetFont(FontFamily, BaseFontSize, System.Drawing.FontStyle.Regular);

            if (BankLogo.Item1 != null)
            {
                graphics.DrawImage(BankLogo.Item1, BankLogo.Item2);
            }
            PdfStringFormat DocNameFormat = new PdfStringFormat
            {
                Alignment = PdfStringAlignment.Center
            };

            System.Drawing.SizeF DocNameSize = graphics.MeasureString(doc.DocName, DocNameFont, DocNameFormat, 72, 72);

            // The name is drawn one text height above the current position so that it ends where
            // the rule begins.
            cur_height -= DocNameSize.Height;
            graphics.DrawString(doc.DocName, DocNameFont, Brush, HeaderCenter, cur_height, DocNameFormat);
            cur_height += DocNameSize.Height;

            if (PCLogo.Item1 != null)
            {
                graphics.DrawImage(PCLogo.Item1, PCLogo.Item2);
            }

            cur_height += 2;
            RenderHorizontalRule(graphics, yPos: (float)cur_height);
        }

        private void RenderHorizontalRule(PdfGraphics graphics, float yPos)
        {
            float leftMargin = PageMargins.Item4;
            float rightMargin = (float)(Paper.Width - PageMargins.Item2);
            Pen pen = GetPen("Black");
            graphics.DrawLine(pen, leftMargin, yPos, rightMargin, yPos);
        }

        /// <summary>
        /// Print as many lines as will fit on the page.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="indexOfFirstUnrenderedLine">the first line to print</param>
        /// <returns>the index of the first unrendered line</returns>
        private int FillPageWithContent(PdfGraphics graphics, int indexOfFirstUnrenderedLine)
        {
            // Without header and footer, content uses the whole page inside the margins.
            float cur_height = PageMargins.Item1 + (doc.ShowPageAndFooterHeader ? HeaderHeight : 0);

            float availableHeight = (float)(Paper.Height - (doc.ShowPageAndFooterHeader ? FooterHeight : 0) - PageMargins.Item3) - cur_height;

            float separatorLineHeight = 3f;
            float textLineHeight = 1.4f * BaseFontSize;
            // textLineHeight is passed by ref but is not changed there, so the 1.4 × base font
            // spacing is what both counting and drawing use.
            int linesPerPage = this.CountLinesForPage(indexOfFirstUnrenderedLine, availableHeight, ref textLineHeight, separatorLineHeight);

            // rows that fit on this page
            IEnumerable<PrintRow> srcRows = doc.PrintRows.Skip(indexOfFirstUnrenderedLine).Take(linesPerPage);

            foreach (var row in srcRows)
            {
                switch (row.RowType)
                {
                    case RowType.SEPARATOR:
                        {
                            this.RenderHorizontalRule(graphics, (float)cur_height);
                            cur_height += separatorLineHeight; // separatorLineHeight
                            break;
                        }
                    case RowType.SEITENUMBRUCH:
                        {
                            // Page-break rows take up no height and are not drawn. They only end
                            // the page in CountLinesForPage.
                            break;  // Seitenumbruch nicht ausgeben
                        }
                    default:
                        {
                            this.RenderTextLine(graphics, yPos: (float)cur_height, line: row);
                            cur_height += textLineHeight;
                            break;
                        }
                }
            }

            return indexOfFirstUnrenderedLine + linesPerPage;
        }


        /// <summary>
        /// Gradually fills the page with text.
        /// </summary>
        /// <param name="indexOfFirstUnrenderedLine">    the index which specifies which print line to start with 
        ///                                               every time a page is created </param>
        /// <param name="availableHeight"></param>
        /// <param name="textLineHeight"></param>
        /// <param name="separatorLineHeight">has separation line? mind. 3f height to render the line</param>
        /// <returns>number of lines to print on the given page</returns>
        private int CountLinesForPage(int indexOfFirstUnrenderedLine, float availableHeight, ref float textLineHeight, float separatorLineHeight)
        {
            int curLineCnt = indexOfFirstUnrenderedLine;
            float currentHeight = 0;
            float notYetWritteHeight = 0;
            int keepTogetherLineCount = 0;
            bool containsSeitenUmbruch = false;

            PrintRow prevLine = null;

            // This initial value is deliberately below the page's first row and marks "no
            // separator on this page".
            int lastSeperatorLine = indexOfFirstUnrenderedLine - 1;   // start at a invalid value

            // This scans all rows and not just the remaining ones, so one flagged row anywhere
            // disables the separator cut on every page.
            bool containsKeepWithNextLines = doc.PrintRows.Any(x => x.KeepWithNextRow);

            // KeepWithNextRow rows only add to notYetWritteHeight. Their height counts as
            // committed once a row without the flag closes the group, so the overflow check always
            // sees the whole pending group.
            foreach (PrintRow line in doc.PrintRows.Skip(indexOfFirstUnrenderedLine))
            {
                float incLineHeight = 0;

                switch (line.RowType)
                {
                    case RowType.SEPARATOR:
                        {
                            incLineHeight = separatorLineHeight;
                            notYetWritteHeight += incLineHeight;
                            break;
                        }
                    case RowType.SEITENUMBRUCH:
                        {
                            containsSeitenUmbruch = true;
                            break;
                        }
                    default:
                        {
                            incLineHeight = textLineHeight;
                            notYetWritteHeight += incLineHeight;
                            break;
                        }
                }

                // Check if height is enough for this line we would print
                if (currentHeight + notYetWritteHeight > availableHeight)
                {
                    // We have a page overflow!!! and need to create a new page
                    // consider KeepWithNextRow of the previous PrintRow (text)
                    // even if line overflows the page -> Thats the same logic as in the original ProfiCash application
                    if (curLineCnt - indexOfFirstUnrenderedLine > keepTogetherLineCount && prevLine?.KeepWithNextRow == true)
                    {
                        // keepTogetherLineCount counts the trailing flagged rows plus one (the
                        // reset value is 1), so the page ends before that run.
                        curLineCnt -= keepTogetherLineCount;     // skip all iteration which are marked with KeepWithNextRow (text rows)
                        break;
                    }

                    break;
                }


                // This row is different
                if (line.RowType == RowType.SEITENUMBRUCH)
                {
                    // The page-break row is counted as consumed, so the next page starts after it
                    // and does not loop on it.
                    curLineCnt++;
                    // Seitenvorschub tritt auch am Seitenende bzw. bereits nach dem Kopf auf

                    notYetWritteHeight = 0;
                    keepTogetherLineCount = 0;
                    break;
                }

                if (line.RowType == RowType.SEPARATOR)
                {
                    lastSeperatorLine = curLineCnt;
                }


                // Count processed height
                if (!line.KeepWithNextRow)
                {
                    currentHeight += notYetWritteHeight;
                    notYetWritteHeight = 0;
                }
                curLineCnt++;
                // Consecutive flagged rows increment the counter. A row without the flag resets it
                // to 1 and does not set it to 0.
                keepTogetherLineCount = line.KeepWithNextRow == true ? keepTogetherLineCount + 1 : 1;
                prevLine = line;
            }

            // Protocol files are never cut at a separator. They fill each page to the overflow
            // point.
            bool doSeitenUmbruch = !doc.IsProtocolFile;
            bool lastLinePrinted = (curLineCnt == doc.PrintRows.Count());

            // The cut at the last separator applies only when the page ends before the last row
            // and a separator lies on this page. lastSeperatorLine starts one below the first
            // index so that "no separator seen" fails the last test.
            if (!containsKeepWithNextLines && !containsSeitenUmbruch && !lastLinePrinted && doSeitenUmbruch && lastSeperatorLine >= indexOfFirstUnrenderedLine)
            {
                // There is not enough space for the rest of the block and there is no page feed
                // so do a page feed after the last separator line of this page
                curLineCnt = lastSeperatorLine + 1;
            }
            // more lines to print mind. on next page!
            return curLineCnt - indexOfFirstUnrenderedLine;
        }


        /// <summary>
        /// The font name defaults to something sensible.
        /// The color and font attributes are dynamic and part of the data.
        /// There is no facility for the application to specify which fonts and attributes it is using.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="yPos"></param>
        /// <param name="line"></param>
        private void RenderTextLine(PdfGraphics graphics, float yPos, PrintRow line)
        {
            PdfStringFormat Format = new PdfStringFormat();
            // each string of the row is drawn at its own position
            foreach (PrintString Zeile in line.PrintStrings.Cast<PrintString>())
            {
                float xPos;
                // Row font sizes are scaled by base/10, so size 10 in the data prints at 8pt.
                float FontSize = Zeile.FontSize * FontScaleFactor;
                System.Drawing.FontStyle FontStyle = Zeile.FontWeight.Equals("Bold", StringComparison.Ordinal) ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
                if (Zeile.Alignment.Equals("Right"))
                {
                    // Right-aligned strings are anchored at MaxWidth − PrintPosition and drawn
                    // with Far alignment, so the text ends at that x.
                    xPos = (float)(Zeile.MaxWidth - Zeile.PrintPosition);
                    Format.Alignment = PdfStringAlignment.Far;
                }
                else
                {
                    xPos = (float)Zeile.PrintPosition;
                    Format.Alignment = PdfStringAlignment.Near;
                }
                // Screen positions are scaled to paper width and converted from 96 to 72 dpi. For
                // example, 100 → 100 × scale × 0.75, plus the left margin.
                xPos = xPos * HorizontalScaleFactor;
                xPos = (float)(PageMargins.Item4 + FromScreenToPrintDots(xPos));

                System.Drawing.Font Font = GetFont(FontFamily, FontSize, FontStyle);

                SolidBrush Brush = GetBrush(Zeile.Color);

                graphics.DrawString(Zeile.Value, Font, Brush, xPos, yPos, Format);
            }
        }

        private void RenderFooter(PdfGraphics graphics, int currentPage)
        {
            // The footer rule sits FooterHeight − 2 above the bottom margin, and the text line
            // follows 3pt below it.
            float cur_height = (float)(Paper.Height - PageMargins.Item3) - (doc.ShowPageAndFooterHeader ? FooterHeight - 2 : 0);
            float cur_width = PageMargins.Item4;
            float mid_width = (float)(Paper.Width / 2.0);
            float right_width = (float)(Paper.Width - PageMargins.Item2);

            SolidBrush Brush = GetBrush("Black");
            System.Drawing.Font DocNameFont = GetFont(FontFamily, BaseFontSize, System.Drawing.FontStyle.Regular);

            RenderHorizontalRule(graphics, yPos: cur_height);
            cur_height += 3;

            graphics.DrawString(PrintDate, DocNameFont, Brush, cur_width, cur_height);
            graphics.DrawString(PrintUserInformation, DocNameFont, Brush, mid_width, cur_height, new PdfStringFormat
            {
                Alignment = PdfStringAlignment.Center
            });

            graphics.DrawString($"Seite {currentPage} von {TotalPages}", DocNameFont, Brush, right_width, cur_height, new PdfStringFormat
            {
                Alignment = PdfStringAlignment.Far
            });
        }
        #endregion
    }
}
