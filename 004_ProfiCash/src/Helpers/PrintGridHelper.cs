/*
 * Turns a DevExpress templated print link into a PDF in memory by drawing its WPF content directly
 * with PdfGraphics, and can then send that PDF to a printer. RenderPdf takes page size and margins
 * from the link and measures the logos to size the page header. On the UI thread it walks the link
 * tree through dynamically dispatched RenderLink and RenderControl overloads, which draw Grid,
 * StackPanel, TextEdit and DevExpress table content. Tables too wide for one page are split into
 * horizontal page slices: CurrentRenderContexts holds one graphics object per slice plus a shared
 * Y cursor and page borders, and each page break flushes every slice as a PDF page. Headers and
 * footers are drawn in a second pass once the total page count is known, and the link's non-public
 * AfterBuildPages method is then invoked.
 */
using DevExpress.Pdf;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using FontStyle = System.Drawing.FontStyle;

namespace ProfiCash.Helpers
{
	public class PrintGridHelper : IPrintKontrollListHelper
	{
		#region private member
		/// <summary>
		/// Reset to false at the start of every RenderPdf and set to true only after
		/// processor.Print has been called for that document.
		/// </summary>
		public bool DirectPrintedToPrinter { get; private set; }
		/// <summary>
		/// When true, CreateRenderContexts reserves HeaderHeight above and FooterHeight below the
		/// content area, and RenderHeadersAndFooters draws them on every page.
		/// </summary>
		private bool IsShowPageHeaderAndFooter = true;
		/// <summary>
		/// The link being rendered. RenderPdf sets it before ReadLogos, the header and
		/// InvokeCreateDocumentFinishedEvent, which all read it.
		/// </summary>
		private TemplatedLink DocumentLink = null;
		/// <summary>
		/// Captured once per RenderPdf, so every page footer of one document shows the same
		/// timestamp.
		/// </summary>
		private string PrintDate = string.Empty;
		private string PrintUserInformation = string.Empty;
		/// <summary>
		/// Drawing state for the current vertical page: one (graphics, X start) pair per horizontal
		/// slice, the Y cursor shared by all slices, the right border X and the bottom border Y.
		/// Renderers move the Y cursor down as they draw, and shift the X start of slice 0 for
		/// group and detail indentation.
		/// </summary>
		private ((PdfGraphics graphics, float renderStartXPos)[] renderContexts, float renderStartYPos, float rightPageBorderXPos, float bottomPageBorderYPos) CurrentRenderContexts;
		/// <summary>
		/// Number of currently open group levels in the grid being rendered. OpenGroup raises it
		/// and CloseGroups lowers it to a target level.
		/// </summary>
		private int CurrentGroupingIndex;
		/// <summary>
		/// Row handles of opened groups, pushed by OpenGroup and popped by RenderGroupSummary so a
		/// summary row reads the values of the group it closes.
		/// </summary>
		private Stack<int> OpenGroupRowHandles;
		/// <summary>
		/// Page count after the content pass, used by the footer text "Seite n von m" and copied to
		/// PageCount.
		/// </summary>
		private int TotalPages;
		/// <summary>
		/// Page rectangle in points (1/72 inch). The constructor sets A4, and
		/// SetPaperSettingsFromLink replaces it with the link's page bounds.
		/// </summary>
		private PdfRectangle Paper;
		/// <summary>
		/// Margins in points, in the order top, right, bottom, left.
		/// </summary>
		private (float topMargin, float rightMargin, float bottomMargin, float leftMargin) PageMargins;
		private string DefaultFontFamily;
		private float DefaultFontSize;
		private float HorizontalScaleFactor;
		private float FontScaleFactor;
		/// <summary>
		/// Width in points by which each open group level indents the rows below it.
		/// </summary>
		private float GroupIndentionWidth;
		/// <summary>
		/// Vertical space in points reserved for the page header. The constructor sets a default
		/// and ReadLogos recomputes it from the logo sizes and the title width.
		/// </summary>
		private float HeaderHeight;
		/// <summary>
		/// X coordinate on which the document title is centred in the page header, chosen by
		/// ReadLogos.
		/// </summary>
		private float HeaderCenter;
		private float FooterHeight;
		/// <summary>
		/// Caches of pens, brushes and fonts keyed by colour string or by (font, size, style), so
		/// repeated drawing reuses one GDI object per key.
		/// </summary>
		private Dictionary<string, Pen> KnownPens;
		private Dictionary<string, SolidBrush> KnownBrushes;
		private Dictionary<(string FontName, float FontFize, FontStyle Style), Font> KnownFonts;
		/// <summary>
		/// Foreground converters found in a column's print cell style, cached per column.
		/// GetConverterForColumn shares this dictionary.
		/// </summary>
		private Dictionary<GridColumn, IValueConverter> KnownConverters;
		/// <summary>
		/// Text converters found in a column's print cell style, cached per column by
		/// GetTextToDisplay.
		/// </summary>
		private Dictionary<GridColumn, IValueConverter> KnownTextConverters;
		/// <summary>
		/// Logo image and the rectangle it is drawn into at the left of the page header. A null
		/// image means no logo is drawn.
		/// </summary>
		private (System.Drawing.Image image, RectangleF leftLogoRect) BankLogo;
		/// <summary>
		/// Logo image and the rectangle it is drawn into at the right of the page header. A null
		/// image means no logo is drawn.
		/// </summary>
		private (System.Drawing.Image image, RectangleF rightLogoRect) PCLogo;
		/// <summary>
		/// Printer target for direct printing. Its printer name comes from the stored user setting
		/// through GetPrinterSettings.
		/// </summary>
		private PdfPrinterSettings PrinterSettings;
		#endregion
		#region public member
		public PrintGridHelper()
		{
			this.OpenGroupRowHandles = new Stack<int>();

			// Paper format and margins of A4 paper in points. Points = 72 * Millimeters / 25.4
			// This is also the setting of a pdf document
			this.Paper = PdfPaperSize.A4;
			// 14.2 points is about 5 mm: 72 × 5 / 25.4 = 14.17.
			this.PageMargins = (14.2f, 14.2f, 14.2f, 14.2f);
			this.DefaultFontFamily = "Segoe UI";
			this.DefaultFontSize = 9f;
			// Room for two and a half text lines plus 5 points of spacing: 2.5 × 9 + 5 = 27.5
			// points.
			this.HeaderHeight = 2.5f * this.DefaultFontSize + 5;
			this.HeaderCenter = (float)(Paper.Width / 2);
			this.FooterHeight = 2.5f * this.DefaultFontSize + 5;
			this.KnownPens = new Dictionary<string, Pen>();
			this.KnownBrushes = new Dictionary<string, SolidBrush>();
			this.KnownFonts = new Dictionary<(string FontName, float FontFize, FontStyle Style), Font>();
			this.KnownConverters = new Dictionary<GridColumn, IValueConverter>();
			this.KnownTextConverters = new Dictionary<GridColumn, IValueConverter>();
			this.BankLogo.image = null;
			this.PCLogo.image = null;
			const float A4_WIDTH = 595.2756f;
			// Ratio of the paper width to the A4 width constant. RenderControl(TableView) scales
			// it for each table and restores it afterwards.
			this.HorizontalScaleFactor = (float)(Paper.Width / A4_WIDTH);
			// Relative to a 10 point base: 9 / 10 = 0.9.
			this.FontScaleFactor = this.DefaultFontSize / 10f;
			this.GroupIndentionWidth = 15f;
			this.PrinterSettings = new PdfPrinterSettings();
			// With printDirect false no dialog is shown; only a stored printer name is copied into
			// PrinterSettings.
			GetPrinterSettings(printDirect: false);
			DirectPrintedToPrinter = false;
		}

		/// <summary>
		/// Public entry point. It renders the whole document and returns the in-memory PDF, and
		/// sends it to the printer when printDirect is true.
		/// </summary>
		public MemoryStream CreatePdf(TemplatedLink link, Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates, bool printDirect = false)
		{
			return RenderPdf(link, evaluatedTemplates, printDirect);
		}

		public int PageCount { get; private set; }

		/// <summary>
		/// Maps each DataTemplate used by the link to the FrameworkElement built from it. Templates
		/// without an entry are skipped when rendering, and RenderPdf empties the map when it
		/// finishes.
		/// </summary>
		public Dictionary<DataTemplate, FrameworkElement> EvaluatedTemplates { get; set; }
		#endregion

		#region private methods
		/// <summary>
		/// Returns false only when no printer name is stored and, after a direct-print request, the
		/// user still left none in the settings dialog. A stored name always wins and suppresses
		/// the dialog.
		/// </summary>
		private bool GetPrinterSettings(bool printDirect)
		{
			bool response = true;
			if (!string.IsNullOrEmpty(Properties.Settings.Default.PrinterSettingsControlList))
			{
				this.PrinterSettings.Settings.PrinterName = Properties.Settings.Default.PrinterSettingsControlList;
			}
			else if (printDirect)
			{
				// Without a stored printer, a direct print asks the user through the main window's
				// printer settings dialog and then reads the setting again.
				IMainWindowViewModel mainWindowViewModel = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
				mainWindowViewModel.ShowPrinterSettingsDialog();
				if (string.IsNullOrEmpty(Properties.Settings.Default.PrinterSettingsControlList))
				{
					response = false;
				}
				else
				{
					this.PrinterSettings.Settings.PrinterName = Properties.Settings.Default.PrinterSettingsControlList;
				}
			}
			return response;
		}

		/// <summary>
		/// WPF measures in device-independent units of 1/96 inch and the PDF in points of 1/72
		/// inch, so 72 / 96 = 0.75. For example, 20 screen units become 15 points.
		/// </summary>
		private float FromScreenToPrintDots(float screenDots)
		{
			// WPF dots = 1 / 96 inch
			// Printer dots = 1 / 72 inch
			return screenDots * 0.75f;
		}

		private float FromScreenToPrintDots(double screenDots)
		{
			return FromScreenToPrintDots((float)screenDots);
		}

		/// <summary>
		/// The steps run in a fixed order: paper settings first, then the state for this run, then
		/// the logos. ReadLogos fixes HeaderHeight, which CreateRenderContexts needs for the first
		/// Y position, and it reads DocumentLink, so the link must already be stored.
		/// </summary>
		private MemoryStream RenderPdf(TemplatedLink link, Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates, bool printDirect = false)
		{
			SetPaperSettingsFromLink(link);
			// A null map is replaced by an empty one so the ContainsKey checks in the link
			// renderers never meet a null dictionary.
			EvaluatedTemplates = evaluatedTemplates ?? new Dictionary<DataTemplate, FrameworkElement>();
			DirectPrintedToPrinter = false;
			DocumentLink = link;
			PrintDate = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
			// Built once per document, because every footer repeats the same user line.
			PrintUserInformation = GetFooterLineContent();
			MemoryStream pdf = new MemoryStream();
			using (PdfDocumentProcessor processor = new PdfDocumentProcessor())
			{
				processor.CreateEmptyDocument(pdf);
				processor.Document.Title = link.DocumentName;

				// A temporary graphics object that is used only to measure the title inside
				// ReadLogos and is then disposed.
				using (PdfGraphics graphics = processor.CreateGraphics())
				{
					ReadLogos(graphics);
				}

				// The WPF elements and DevExpress grids being read belong to the UI thread, so all
				// content and header drawing runs through the application dispatcher.
				Application.Current.Dispatcher.Invoke(() =>
				{
					RenderContentPages(processor);
					// The page count is read between the two passes so that the footers drawn next
					// can show "page n of total".
					TotalPages = processor.Document.Pages.Count;
					RenderHeadersAndFooters(processor);
				});

				if (printDirect)
				{
					// With direct printing the printer is resolved only now, after the PDF is
					// complete, so the dialog appears only once there is something to print.
					bool bPrinterSettingsValid = GetPrinterSettings(printDirect);
					if (bPrinterSettingsValid && this.PrinterSettings.Settings!=null && this.PrinterSettings.Settings.IsValid)
					{
						processor.Print(this.PrinterSettings);
						DirectPrintedToPrinter = true;
					}
					else
					{
						IMainWindowViewModel mainWindowViewModel = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
						// A printer name exists but its settings are not valid, so the user gets
						// one chance to pick another printer before the error message is shown.
						if (bPrinterSettingsValid)
						{
							mainWindowViewModel.ShowPrinterSettingsDialog();
							bPrinterSettingsValid = GetPrinterSettings(printDirect);
						}
						// The printer could not be resolved even after the dialog, so nothing is
						// printed and DirectPrintedToPrinter stays false.
						if(!bPrinterSettingsValid || this.PrinterSettings.Settings == null || this.PrinterSettings.Settings.IsValid==false)
						{
							mainWindowViewModel.ShowMessageBoxError(Captions.PrinterSettings_NoPrinterSelected, Captions.RibbonButton_PrinterSettingsCaption);
							DirectPrintedToPrinter = false;
						}
						else
						{
							processor.Print(this.PrinterSettings);
							DirectPrintedToPrinter = true;
						}
					}
				}
			}

			// The evaluated elements serve a single render only and are dropped so the next call
			// starts with a fresh map.
			EvaluatedTemplates.Clear();
			PageCount = this.TotalPages;
			InvokeCreateDocumentFinishedEvent();

			return pdf;
		}

		/// <summary>
		/// Converts the link's margins and page bounds from hundredths of an inch to points by
		/// multiplying by 0.72. For example, a 100 (one inch) margin becomes 72 points.
		/// </summary>
		private void SetPaperSettingsFromLink(TemplatedLink link)
		{
			// margins in 1/100 Inch
			this.PageMargins = (link.Margins.Top * 0.72f, link.Margins.Right * 0.72f, link.Margins.Bottom * 0.72f, link.Margins.Left * 0.72f);
			Rectangle pageBounds = link.PrintingSystem.PageSettings.Bounds;
			float widthInLogicalDots = pageBounds.Width * 0.72f;
			float heightInLogicalDots = pageBounds.Height * 0.72f;
			this.Paper = new PdfRectangle(0.0, 0.0, widthInLogicalDots, heightInLogicalDots);
		}

		/// <summary>
		/// Calls the non-public LinkBase.AfterBuildPages method on DocumentLink. It builds an
		/// Action delegate from the method's raw function pointer bound to the link instance, and
		/// runs it on the UI thread.
		/// </summary>
		private void InvokeCreateDocumentFinishedEvent()
		{
			if (this.DocumentLink != null)
			{
				Application.Current.Dispatcher.Invoke(() =>
				{
					MethodInfo method = typeof(LinkBase).GetMethod("AfterBuildPages", BindingFlags.Instance | BindingFlags.NonPublic);
					IntPtr methodPtr = method.MethodHandle.GetFunctionPointer();
					Action action = (Action)Activator.CreateInstance(typeof(Action), this.DocumentLink, methodPtr);
					action();
				});
			}
		}

		/// <summary>
		/// Builds the footer's middle text as "application title and version/user/company". Without
		/// a current user both name parts stay empty, giving the title followed by two slashes.
		/// </summary>
		private string GetFooterLineContent()
		{
			string username = string.Empty;
			string companyName = string.Empty;
			IUser user = Caliburn.Micro.IoC.Get<IUserService>().GetCurrentUser();
			if (user != null)
			{
				// The company is looked up by the user's FrmNr and its Name is read directly from
				// the result.
				ICompany company = Caliburn.Micro.IoC.Get<ICompanyService>().GetByPK(user.FrmNr);
				companyName = company.Name;
				username = user.UserValue;
			}
			return VersionHelper.ApplicationTitleAndVersion + "/" + username + "/" + companyName;
		}

		/// <summary>
		/// Opens the first vertical page if none exists, renders the whole link tree into it and
		/// the following pages, then flushes the last open page.
		/// </summary>
		private void RenderContentPages(PdfDocumentProcessor processor)
		{
			GuaranteeRenderContext(processor, 1);
			RenderLink(processor, this.DocumentLink);
			CloseRenderContexts(processor);
		}

		/// <summary>
		/// The cast to dynamic makes the runtime type of the link choose among the CompositeLink,
		/// SimpleLink and PrintableControlLink overloads.
		/// </summary>
		private void RenderLink(PdfDocumentProcessor processor, LinkBase link)
		{
			RenderLink(processor, (dynamic)link);
		}

		/// <summary>
		/// Renders the child links in order. Each child's report header and footer are drawn here
		/// unless the child's own overload already draws them: a PrintableControlLink draws both
		/// itself, and a SimpleLink draws its own footer.
		/// </summary>
		private void RenderLink(PdfDocumentProcessor processor, CompositeLink link)
		{
			foreach (var child in link.Links)
			{
				if (!(child is PrintableControlLink))
				{
					RenderLinkHeader(processor, (TemplatedLink)child);
				}
				RenderLink(processor, (dynamic)child);
				if (!(child is SimpleLink) && !(child is PrintableControlLink))
				{
					RenderLinkFooter(processor, (TemplatedLink)child);
				}
			}
		}

		/// <summary>
		/// Renders the element built from the detail template, and then the link's footer. Both are
		/// skipped when the template is missing or has not been evaluated into EvaluatedTemplates.
		/// </summary>
		private void RenderLink(PdfDocumentProcessor processor, SimpleLink link)
		{
			if (link.DetailTemplate != null && EvaluatedTemplates.ContainsKey(link.DetailTemplate))
			{
				FrameworkElement element = EvaluatedTemplates[link.DetailTemplate];
				RenderControl(processor, (dynamic)element);
				RenderLinkFooter(processor, (TemplatedLink)link);
			}
		}

		private void RenderLink(PdfDocumentProcessor processor, PrintableControlLink link)
		{
			RenderLinkHeader(processor, link);
			// The control to print is read through reflection from the link's non-public
			// PrintableControl property. The cast to dynamic then picks the RenderControl overload
			// for its runtime type, such as TableView.
			PropertyInfo prop = link.GetType().GetProperty("PrintableControl", BindingFlags.Instance | BindingFlags.NonPublic);
			IPrintableControl printableControl = (IPrintableControl)prop.GetValue(link);
			RenderControl(processor, (dynamic)printableControl);
			RenderLinkFooter(processor, (TemplatedLink)link);
		}

		/// <summary>
		/// Draws the element built from the report header template, if that template was evaluated.
		/// A missing template draws nothing.
		/// </summary>
		private void RenderLinkHeader(PdfDocumentProcessor processor, TemplatedLink link)
		{
			if (link.ReportHeaderTemplate != null && EvaluatedTemplates.ContainsKey(link.ReportHeaderTemplate))
			{
				FrameworkElement element = EvaluatedTemplates[link.ReportHeaderTemplate];
				RenderControl(processor, (dynamic)element);
			}
		}

		/// <summary>
		/// Draws the element built from the report footer template, if that template was evaluated.
		/// A missing template draws nothing.
		/// </summary>
		private void RenderLinkFooter(PdfDocumentProcessor processor, TemplatedLink link)
		{
			if (link.ReportFooterTemplate != null && EvaluatedTemplates.ContainsKey(link.ReportFooterTemplate))
			{
				FrameworkElement element = EvaluatedTemplates[link.ReportFooterTemplate];
				RenderControl(processor, (dynamic)element);
			}
		}

		/// <summary>
		/// Fallback overload for elements without a dedicated renderer. Any such element stops the
		/// whole render with NotSupportedException.
		/// </summary>
		private void RenderControl(PdfDocumentProcessor processor, FrameworkElement element)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Lays out a WPF Grid row by row. Column widths are distributed over one or more
		/// horizontal slices first. Each row is measured and moved to a new vertical page if it
		/// does not fit, and then its TextEdit and Separator children are drawn into the slice
		/// their column was assigned to.
		/// </summary>
		private void RenderControl(PdfDocumentProcessor processor, Grid grid)
		{
			int numberOfRows = grid.RowDefinitions.Count;

			var columnWidths = GetColumnWidths(grid);
			// DesiredPage is zero-based, so the highest slice index plus one is the slice count.
			// The byte cast limits that count to 255.
			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
			// Adds the slices needed for this grid without flushing the current page, so a wide
			// grid can start below content already drawn on slice 0.
			ExtendRenderContexts(processor, numberOfPages);

			for (int i = 0; i < numberOfRows; i++)
			{
				var height = GetRowHeight(grid, i, columnWidths);
				if (!FitsOnCurrentPage(height))
				{
					this.CreateRenderContexts(processor, numberOfPages);
				}

				foreach (UIElement child in grid.Children.Cast<UIElement>().Where(x => Grid.GetRow(x) == i))
				{
					int column = Grid.GetColumn(child);
					// The slice is looked up by DesiredColumnIndex, which equals the column index
					// for a WPF Grid because GetColumnWidths(Grid) sets both to the same value.
					byte page = columnWidths.First(x => x.DesiredColumnIndex == column).DesiredPage;
					(PdfGraphics graphics, float renderXPos) = CurrentRenderContexts.renderContexts[page];

					if (child is TextEdit textEdit)
					{
						Font font = GetFont(textEdit);
						SolidBrush brush = ToSolidBrush(textEdit);
						string stringToDraw = textEdit.DisplayText;
						PdfStringFormat format = new PdfStringFormat();
						if (textEdit.HorizontalContentAlignment == HorizontalAlignment.Right)
						{
							format.Alignment = PdfStringAlignment.Far;
						}
						// X start of the cell = slice start + the editor's left margin and padding
						// + the widths of all earlier columns assigned to the same slice. For
						// example, a slice starting at 40 with two earlier columns of 100 and 80
						// on it, plus 3 points of margin, gives 223.
						float crxp = (float)renderXPos +
							FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left) +
							columnWidths.Where((x, idx) => idx < column)
								.Where(x => x.DesiredPage == page)
								.Sum(x => x.DesiredWidth);
						float cryp = (float)this.CurrentRenderContexts.renderStartYPos + FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top);
						// The widths of the columns covered by the column span are added up, and
						// the horizontal margin and padding are subtracted from the total.
						float cw = columnWidths.First(x => x.OriginalColumnIndex == column).DesiredWidth;
						int span = (int)child.GetValue(Grid.ColumnSpanProperty);
						for (int k = 1; k < span; k++)
						{
							cw += columnWidths.First(x => x.OriginalColumnIndex == column + k).DesiredWidth;
						}
						cw -= FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
						float ch = height - FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);
						RectangleF clientRectangle = new RectangleF(crxp, cryp, cw, height);
						graphics.DrawString(stringToDraw, font, brush, clientRectangle, format);
					}
					else if (child is Separator separator)
					{
						Pen pen = GetPen("Black");
						// The rule is drawn 3 points below the cursor and the cursor moves a
						// further 3 points, on top of the row height added after the row.
						CurrentRenderContexts.renderStartYPos += 3.0f;
						RenderHorizontalRule(pen);
						CurrentRenderContexts.renderStartYPos += 3.0f;
					}
					else
					{
						// Any other child type stops the render with NotSupportedException.
						throw new NotSupportedException();
					}
				}
				// The Y cursor moves by the row height measured in GetRowHeight, shared by all
				// slices so the rows stay aligned across pages.
				CurrentRenderContexts.renderStartYPos += (float)height;
			}
		}

		/// <summary>
		/// Builds width requirements for a WPF Grid. Every column gets a 10 point minimum. Absolute
		/// widths are converted to points, Auto widths are measured from their TextEdit content,
		/// and Star columns keep a content width of 0 and only carry the Star unit for the
		/// stretching step.
		/// </summary>
		private ColumnWidth[] GetColumnWidths(Grid grid)
		{
			int numberOfColumns = grid.ColumnDefinitions.Count;

			ColumnWidth[] columnWidths = new ColumnWidth[numberOfColumns];
			for (int j = 0; j < numberOfColumns; j++)
			{
				GridLength columnWidth = grid.ColumnDefinitions[j].Width;
				var c = new ColumnWidth();
				c.MinWidth.Value = 10f;
				if (columnWidth.IsAbsolute)
				{
					c.ContentWidth.Value = FromScreenToPrintDots(columnWidth.Value);
				}
				else if (columnWidth.IsAuto)
				{
					c.ContentWidth.Value = GetColumnWidth(grid, j);
					c.ContentWidth.Unit = WidthUnit.Pixel;
				}
				else if (columnWidth.IsStar)
				{
					c.ContentWidth.Unit = WidthUnit.Star;
				}
				c.OriginalColumnIndex = j;
				c.DesiredColumnIndex = j;
				columnWidths[j] = c;
			}

			return DistributeColumnsToPages(columnWidths);
		}

		/// <summary>
		/// Builds width requirements for a DevExpress grid. Hidden columns get zero minimum,
		/// maximum and content width, so they add nothing and are filtered out when drawing.
		/// DesiredColumnIndex takes the column's visible index so the layout follows the displayed
		/// order.
		/// </summary>
		private ColumnWidth[] GetColumnWidths(GridControl grid)
		{
			int numberOfColumns = grid.Columns.Count;

			ColumnWidth[] columnWidths = new ColumnWidth[numberOfColumns];
			int groupCount = grid.ActualGroupCount;
			float totalGroupedWidth = groupCount * this.GroupIndentionWidth;
			bool isFirstVisibleColumn = true;
			for (int j = 0; j < numberOfColumns; j++)
			{
				GridColumn c = grid.Columns[j];

				var cw = new ColumnWidth();
				cw.ContentWidth.Unit = WidthUnit.Pixel;
				if (!c.Visible)
				{
					cw.MinWidth.Value = 0f;
					cw.MaxWidth.Value = 0f;
					cw.ContentWidth.Value = 0f;
				}
				else
				{
					if (isFirstVisibleColumn)
					{
						// The first visible column also carries the total group indentation, 15
						// points per group level. OpenGroup later takes that width back from the
						// first column with a non-zero width, so the column can lose it and still
						// keep its own minimum.
						cw.MinWidth.Value = totalGroupedWidth;
						isFirstVisibleColumn = false;
					}
					// The minimum is the column's own minimum converted to points, but never less
					// than 10 points.
					cw.MinWidth.Value += Math.Max(10f, FromScreenToPrintDots((float)c.MinWidth));
					// A finite MaxWidth is converted to points; an infinite one stays infinite.
					cw.MaxWidth.Value += !double.IsInfinity(c.MaxWidth) ? FromScreenToPrintDots((float)c.MaxWidth) :  float.PositiveInfinity;
					cw.ContentWidth.Value = GetColumnWidth(grid, j);
				}
				cw.OriginalColumnIndex = j;
				cw.DesiredColumnIndex = c.VisibleIndex;
				columnWidths[j] = cw;
			}

			return DistributeColumnsToPages(columnWidths);
		}

		/// <summary>
		/// Assigns each column to a horizontal slice and then fixes its DesiredWidth. Slice 0
		/// starts at the current X start of slice 0, so it can be narrower than later slices when
		/// group or detail indentation is active. Columns are placed in display order, and when
		/// they don't fit, a slice is closed and the next one is opened.
		/// </summary>
		private ColumnWidth[] DistributeColumnsToPages(ColumnWidth[] columnWidths)
		{
			float pageContentWidth = GetPageContentWidth();
			float firstPageWidth = (float)this.CurrentRenderContexts.rightPageBorderXPos - this.CurrentRenderContexts.renderContexts[0].renderStartXPos;

			float totalMinWidth = columnWidths.Sum(x => x.MinWidth.Value);
			float totalActualWidth = columnWidths.Sum(x => x.ContentWidth.Value);
			int numberOfPages = this.CurrentRenderContexts.renderContexts.Length;
			// Estimates how many slices the minimum widths need. For example, with a first slice
			// of 500, later slices of 560 and minimums totalling 800, the result is 1 + ceil(300 /
			// 560) = 2.
			int expectedNumberOfPages = totalMinWidth < firstPageWidth ? 1 : 1 + (int)Math.Ceiling((totalMinWidth - firstPageWidth) / pageContentWidth);

			// When all minimums fit on the first slice, every column goes to slice 0 and only the
			// widening or narrowing below applies.
			if (totalMinWidth <= firstPageWidth)
			{
				foreach (var col in columnWidths)
				{
					col.DesiredPage = 0;
				}
			}
			else
			{
				// Width left over once every minimum is met across the estimated slices. In the
				// example above: 1 × 560 + 500 − 800 = 260.
				float distributableWidth = ((float)(expectedNumberOfPages - 1)) * pageContentWidth + firstPageWidth - totalMinWidth;
				byte currentPage = 0;
				float remainingWidth = firstPageWidth;
				float requiredWidth = 0f;
				foreach (var col in columnWidths.OrderBy(x => x.DesiredColumnIndex))
				{
					// Each column asks for its minimum plus a share of the leftover width in
					// proportion to its content width. For example, a column with a 100 minimum
					// and 25 % of the content width asks for 100 + 0.25 × 260 = 165.
					float distibutionFactor = col.ContentWidth.Value / totalActualWidth;
					float requestedWidth = col.MinWidth.Value + distributableWidth * distibutionFactor;
					if (remainingWidth >= requestedWidth)
					{
						col.DesiredPage = currentPage;
						remainingWidth -= requestedWidth;
						requiredWidth += col.MinWidth.Value;
					}
					else
					{
						// When the requested width does not fit, the column can still stay on this
						// slice if at least half of it fits and the minimums placed so far plus
						// its own minimum fit in the remaining width. In that case the slice is
						// closed after this column.
						bool canFitIdealWidth = remainingWidth / requestedWidth >= 0.5f;
						bool canFitMinWidth = requiredWidth + col.MinWidth.Value <= remainingWidth;
						if(canFitIdealWidth && canFitMinWidth)
						{
							col.DesiredPage = currentPage;
							currentPage++;
							remainingWidth = pageContentWidth;
							requiredWidth = 0f;
						}
						else
						{
							// Otherwise the column opens the next slice, which starts with a full
							// content width minus what this column requested.
							currentPage++;
							col.DesiredPage = currentPage;
							remainingWidth = pageContentWidth - requestedWidth;
							requiredWidth = col.MinWidth.Value;
						}
					}
				}
			}

			numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
			// Second pass per slice: page 0 uses the slice width from the current X start and
			// later slices use the full content width. When the ideal widths, each the larger of
			// minimum and content, total less than the slice width, the columns are widened;
			// otherwise they are squeezed proportionally.
			for (byte page = 0; page <= numberOfPages; page++)
			{
				float pageWidth = page == 0
					? (float)this.CurrentRenderContexts.rightPageBorderXPos - this.CurrentRenderContexts.renderContexts[0].renderStartXPos
					: pageContentWidth;
				float maxTotalPageMinWidth = columnWidths.Where(x => x.DesiredPage == page).Sum(x => x.MinWidth.Value);
				float totalPageMinWidth =
					columnWidths.Where(x => x.DesiredPage == page)
					.Sum(x => Math.Max(x.MinWidth.Value, x.ContentWidth.Value));
				if (totalPageMinWidth < pageWidth)
				{
					float distributableWidth = pageWidth - totalPageMinWidth;
					// Star widths take part only when at least one column is Star-sized. The spare
					// width is then split equally among the Star columns on this slice, and a
					// slice without any falls back to proportional stretching.
					if (columnWidths.Any(x => x.ContentWidth.Unit == WidthUnit.Star))
					{
						int numberOfStarColumns = columnWidths.Where(x => x.DesiredPage == page)
							.Sum(x => x.ContentWidth.Unit == WidthUnit.Star ? 1 : 0);
						if (numberOfStarColumns == 0)
						{
							StretchColumnsProportionallyOnPage(ref columnWidths, page, distributableWidth, totalPageMinWidth);
						}
						else
						{
							float starWidth = distributableWidth / numberOfStarColumns;
							StretchStarColumnsOnPage(ref columnWidths, page, starWidth);
						}
					}
					else
					{
						StretchColumnsProportionallyOnPage(ref columnWidths, page, distributableWidth, totalPageMinWidth);
					}
				}
				else
				{
					FitColumnsProportinallyOnPage(ref columnWidths, page, pageWidth, maxTotalPageMinWidth, totalPageMinWidth);
				}
			}


			return columnWidths;
		}

		/// <summary>
		/// Squeezes the columns of one slice into availableWidth. Each column first gets its
		/// minimum plus a share of the spare width in proportion to its minimum, capped at its
		/// ideal width. Capped columns are marked 1 and uncapped ones 0. The spare width that
		/// remains is then shared among the columns still marked 0.
		/// </summary>
		private void FitColumnsProportinallyOnPage(ref ColumnWidth[] columnWidths, byte page, float availableWidth, float requiredWithSum, float idealWidthSum)
		{
			sbyte[] compromisesMade = new sbyte[columnWidths.Length];
			float remainingWidth = availableWidth - requiredWithSum;
			float sum = 0f;
			
			for (int i = 0, len = columnWidths.Length; i < len; i++)
			{
				// A value of -1 marks columns on other slices or with zero content width. They are
				// never adjusted here and keep the DesiredWidth they had.
				compromisesMade[i] = -1;
				byte pageCol = columnWidths[i].DesiredPage;
				if (pageCol != page)
				{
					continue;
				}

				var column = columnWidths[i];
				if (column.ContentWidth.Value == 0f)
				{
					continue;
				}

				// try give ideal width
				float distributionFactor = column.MinWidth.Value / requiredWithSum;
				float widthBonus = distributionFactor * remainingWidth;
				if (column.MinWidth.Value + widthBonus > column.ContentWidth.Value)
				{
					column.DesiredWidth = Math.Max(column.MinWidth.Value, column.ContentWidth.Value);
					compromisesMade[i] = 1;
					sum += column.DesiredWidth - column.MinWidth.Value;
				}
				else
				{
					column.DesiredWidth = column.MinWidth.Value + widthBonus;
					compromisesMade[i] = 0;
					sum += widthBonus;
				}
			}
			remainingWidth -= sum;

			// The spare width is shared again only while more than 0.1 points remain and more than
			// one column can still grow. In the example only one column is marked 0, so the loop
			// does not run.
			while (Math.Abs(remainingWidth) > 0.1f && compromisesMade.Count(x => x == 0) > 1)
			{
				int numberOfColsFittable = compromisesMade.Count(x => x == 0);
				if (numberOfColsFittable == 0)
				{
					break;
				}
				sum = 0f;
				for (int i = 0, len = columnWidths.Length; i < len; i++)
				{
					if (compromisesMade[i] != 0)
					{
						continue;
					}
					var column = columnWidths[i];
					float widthBonus = remainingWidth / numberOfColsFittable;
					float desiredWidth = Math.Min(column.DesiredWidth + widthBonus, Math.Max(column.MinWidth.Value, column.ContentWidth.Value));
					sum += desiredWidth - column.DesiredWidth;
					// A column that reached its ideal width, or ended at zero, stops taking part
					// in further rounds.
					if (desiredWidth == 0f || desiredWidth > column.DesiredWidth)
					{
						compromisesMade[i] = 1;
					}
					column.DesiredWidth = desiredWidth;
				}
				remainingWidth -= sum;
			}

			// Whatever is left, such as the 15 points in the example, is added to the column with
			// the lowest DesiredColumnIndex on this slice, so the slice's widths add up to the
			// available width.
			if (Math.Abs(remainingWidth) > 0.1f)
			{
				// Compensate rounding errors and impreceise partition of width with
				// min and max constraints to prevent undesired clipping.
				var lastCol = columnWidths
					.Where(x => x.DesiredPage == page)
					.OrderBy(x => x.DesiredColumnIndex)
					.First();
				lastCol.DesiredWidth += remainingWidth;
			}
		}

		/// <summary>
		/// Non-Star columns get their ideal width, the larger of minimum and content. Each Star
		/// column gets its minimum plus starWidth, the spare width divided by the number of Star
		/// columns on the slice.
		/// </summary>
		private void StretchStarColumnsOnPage(ref ColumnWidth[] columnWidths, byte page, float starWidth)
		{
			for (int i = 0, len = columnWidths.Length; i < len; i++)
			{
				byte pageCol = columnWidths[i].DesiredPage;
				if (pageCol != page)
				{
					continue;
				}
				ColumnWidth column = columnWidths[i];
				if (column.ContentWidth.Unit == WidthUnit.Star)
				{
					columnWidths[i].DesiredWidth = column.MinWidth.Value + starWidth;
				}
				else
				{
					columnWidths[i].DesiredWidth = Math.Max(column.MinWidth.Value, column.ContentWidth.Value);
				}
			}
		}

		/// <summary>
		/// Widens each column on the slice with non-zero content width to its ideal width plus a
		/// share of distributableWidth proportional to that ideal width. Columns with zero content
		/// width keep their current width.
		/// </summary>
		private void StretchColumnsProportionallyOnPage(ref ColumnWidth[] columnWidths, byte page, float distributableWidth, float idealWidthSum)
		{
			for (int i = 0, len = columnWidths.Length; i < len; i++)
			{
				byte pageCol = columnWidths[i].DesiredPage;
				if (pageCol != page)
				{
					continue;
				}
				ColumnWidth column = columnWidths[i];
				if (column.ContentWidth.Value != 0f)
				{
					// For example, ideal widths of 100 and 300 on a slice with 80 spare become 100
					// + 0.25 × 80 = 120 and 300 + 0.75 × 80 = 360.
					float index = Math.Max(column.MinWidth.Value, column.ContentWidth.Value) / idealWidthSum;
					columnWidths[i].DesiredWidth = Math.Max(column.MinWidth.Value, column.ContentWidth.Value) + index * distributableWidth;
				}
			}
		}

		/// <summary>
		/// Height of one WPF Grid row: each TextEdit's text is measured wrapped to the width of the
		/// columns it spans, and the vertical margin and padding are added. The tallest cell wins,
		/// and a row without TextEdits has height 0.
		/// </summary>
		private float GetRowHeight(System.Windows.Controls.Grid grid, int row, ColumnWidth[] columnWidths)
		{
			// font size of printings 10pt to 12pt (subtitle)
			float fontSize = this.DefaultFontSize;
			Font font = GetFont(this.DefaultFontFamily, fontSize, FontStyle.Regular);
			PdfStringFormat format = new PdfStringFormat();
			PdfGraphics refContext = this.CurrentRenderContexts.renderContexts[0].graphics;

			// Despite its name this value is the height limit for the measurement, so wrapped text
			// is measured up to 1000 points tall.
			float maxWidth = 1000f;
			float rowHeight = 0;
			foreach (var child in grid.Children.Cast<UIElement>().Where(x => Grid.GetRow(x) == row))
			{
				int column = Grid.GetColumn(child);
				if (child is TextEdit textEdit)
				{
					string stringToDraw = textEdit.DisplayText;
					float cw = columnWidths.First(x => x.OriginalColumnIndex == column).DesiredWidth;
					int span = (int)child.GetValue(Grid.ColumnSpanProperty);
					for (int k = 1; k < span; k++)
					{
						cw += columnWidths.First(x => x.OriginalColumnIndex == column + k).DesiredWidth;
					}
					SizeF clientSize = new SizeF((float)cw, maxWidth);
					SizeF actualSize = refContext.MeasureString(stringToDraw, font, clientSize, format, 72f, 72f);
					float height = actualSize.Height + FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);
					rowHeight = Math.Max(rowHeight, height);
				}
			}

			return rowHeight;
		}

		/// <summary>
		/// Natural width of a WPF Grid column: the widest unwrapped DisplayText among the TextEdits
		/// placed in that column, plus horizontal margin and padding. A column without TextEdits
		/// measures 0.
		/// </summary>
		private float GetColumnWidth(System.Windows.Controls.Grid grid, int column)
		{
			// font size of printings 10pt to 12pt (subtitle)
			float fontSize = this.DefaultFontSize;
			Font font = GetFont(this.DefaultFontFamily, fontSize, FontStyle.Regular);
			PdfStringFormat format = new PdfStringFormat();
			PdfGraphics refContext = this.CurrentRenderContexts.renderContexts[0].graphics;

			float maxWidth = 0f;
			foreach (var child in grid.Children.Cast<UIElement>().Where(x => Grid.GetColumn(x) == column))
			{
				if (child is TextEdit textEdit)
				{
					string stringToDraw = textEdit.DisplayText;
					SizeF actualSize = refContext.MeasureString(stringToDraw, font, format, 72f, 72f);
					float width = actualSize.Width + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
					maxWidth = Math.Max(maxWidth, width);
				}
			}

			return maxWidth;
		}

		/// <summary>
		/// Natural width of a DevExpress grid column: the widest display text over all visible
		/// rows. When every row measures 0, as with an empty grid, the header caption's width is
		/// used instead.
		/// </summary>
		private float GetColumnWidth(GridControl grid, int column)
		{
			// font size of printings 10pt to 12pt (subtitle)
			float fontSize = this.DefaultFontSize;
			Font font = GetFont(this.DefaultFontFamily, fontSize, FontStyle.Regular);
			PdfStringFormat format = new PdfStringFormat();
			PdfGraphics refContext = this.CurrentRenderContexts.renderContexts[0].graphics;
			float maxWidth = 0f;
			GridColumn gridColumn = grid.Columns[column];

			int rowCount = grid.VisibleRowCount;
			for (int row = 0; row < rowCount; row++)
			{
				int rowHandle = grid.GetRowHandleByVisibleIndex(row);
				string stringToDraw = grid.GetCellDisplayText(rowHandle, gridColumn);
				SizeF actualSize = refContext.MeasureString(stringToDraw, font, format, 72f, 72f);
				maxWidth = Math.Max(maxWidth, actualSize.Width);
			}

			if (maxWidth == 0f)
			{
				string stringToDraw = gridColumn.HeaderCaption?.ToString() ?? string.Empty;
				maxWidth = refContext.MeasureString(stringToDraw, font, format, 72f, 72f).Width;
			}

			return maxWidth;
		}

		/// <summary>
		/// Stacks the children of a vertical StackPanel downwards on slice 0. A horizontal panel
		/// throws NotSupportedException.
		/// </summary>
		private void RenderControl(PdfDocumentProcessor processor, StackPanel element)
		{
			if (element.Orientation == Orientation.Horizontal)
			{
				throw new NotSupportedException();
			}
			float renderXPosInPage = (float)this.CurrentRenderContexts.renderContexts[0].renderStartXPos + FromScreenToPrintDots(element.Margin.Left);
			float renderYPosInPage = (float)this.CurrentRenderContexts.renderStartYPos + FromScreenToPrintDots(element.Margin.Top);
			float elementWidthFreeSpc = this.GetPageContentWidth() - FromScreenToPrintDots(element.Margin.Left + element.Margin.Right);
			foreach (UIElement child in element.Children)
			{
				// Each child is dispatched on its runtime type. The shared Y cursor is
				// synchronised after each child so that a nested Grid, which reads that cursor,
				// starts right below the previous child.
				RenderStackPanelItem(processor, ref renderXPosInPage, ref renderYPosInPage, elementWidthFreeSpc, (dynamic)child);
				this.CurrentRenderContexts.renderStartYPos = renderYPosInPage;
			}
			renderYPosInPage += FromScreenToPrintDots(element.Margin.Bottom);
			this.CurrentRenderContexts.renderStartYPos = renderYPosInPage;
		}

		/// <summary>
		/// Fallback for child types without a dedicated overload, which stops the render with
		/// NotSupportedException.
		/// </summary>
		private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, UIElement element)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Draws a TextBlock on slice 0. Its height is the explicit Height, else the LineHeight,
		/// else the font's line height at 72 dpi, plus vertical margin and padding. The Y position
		/// passed by reference then moves down by that height.
		/// </summary>
		private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, TextBlock textBlock)
		{
			Font font = GetFont(textBlock);
			SolidBrush brush = ToSolidBrush(textBlock);
			string stringToDraw = textBlock.Text;
			PdfStringFormat format = new PdfStringFormat();
			float clientXPos = elementXPos + FromScreenToPrintDots(textBlock.Margin.Left + textBlock.Padding.Left);
			float clientWidth = elementWidth - FromScreenToPrintDots(textBlock.Margin.Left + textBlock.Padding.Left + textBlock.Padding.Right + textBlock.Margin.Right);
			float clientHeight = !double.IsNaN(textBlock.Height) ? FromScreenToPrintDots(textBlock.Height) : !double.IsNaN(textBlock.LineHeight) ? FromScreenToPrintDots(textBlock.LineHeight) : font.GetHeight(72f);
			clientHeight += FromScreenToPrintDots(textBlock.Margin.Top + textBlock.Padding.Top + textBlock.Padding.Bottom + textBlock.Margin.Bottom);
			RectangleF clientRectangle = new RectangleF(clientXPos, elementYPos, clientWidth, clientHeight);
			this.CurrentRenderContexts.renderContexts[0].graphics.DrawString(stringToDraw, font, brush, clientRectangle, format);
			elementYPos = elementYPos + clientHeight;
		}

		/// <summary>
		/// Same as the TextBlock case but for a TextEdit's Text, without the LineHeight step.
		/// </summary>
		private void RenderStackPanelItem(PdfDocumentProcessor processor,ref float elementXPos, ref float elementYPos, float elementWidth, DevExpress.Xpf.Editors.TextEdit textEdit)
		{
			Font font = GetFont(textEdit);
			SolidBrush brush = ToSolidBrush(textEdit);
			string stringToDraw = textEdit.Text;
			PdfStringFormat format = new PdfStringFormat();
			float clientXPos = elementXPos + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left);
			float clientWidth = elementWidth - FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
			float clientHeight = !double.IsNaN(textEdit.Height) ? FromScreenToPrintDots(textEdit.Height) : font.GetHeight(72f);
			clientHeight += FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);
			RectangleF clientRectangle = new RectangleF(clientXPos, elementYPos, clientWidth, clientHeight);
			this.CurrentRenderContexts.renderContexts[0].graphics.DrawString(stringToDraw, font, brush, clientRectangle, format);
			elementYPos = elementYPos + clientHeight;
		}

		/// <summary>
		/// A nested Grid draws with its own page logic and moves the shared cursor. The stack
		/// position is then taken from that cursor.
		/// </summary>
		private void RenderStackPanelItem(PdfDocumentProcessor processor,ref float elementXPos, ref float elementYPos, float elementWidth, System.Windows.Controls.Grid grid)
		{
			RenderControl(processor, grid);
			elementYPos = CurrentRenderContexts.renderStartYPos;
		}

		/// <summary>
		/// Draws a rule on slice 0 from the left margin to the right border, with 3 points of space
		/// above and below.
		/// </summary>
		private void RenderStackPanelItem(PdfDocumentProcessor processor, ref float elementXPos, ref float elementYPos, float elementWidth, Separator separator)
		{
			Pen pen = GetPen("Black");
			elementYPos = elementYPos + 3.0f;
			RenderHorizontalRule(this.CurrentRenderContexts.renderContexts[0].graphics, pen, elementYPos);
			elementYPos = elementYPos + 3.0f;
		}

		/// <summary>
		/// Draws a stand-alone TextEdit across the full content width of slice 0 and then moves the
		/// Y cursor down by its height plus vertical margin and padding.
		/// </summary>
		private void RenderControl(PdfDocumentProcessor processor, DevExpress.Xpf.Editors.TextEdit textEdit)
		{
			Font font = GetFont(textEdit);
			SolidBrush brush = ToSolidBrush(textEdit);
			string stringToDraw = textEdit.Text;
			PdfStringFormat format = new PdfStringFormat();
			float renderXPosInPage = (float)this.CurrentRenderContexts.renderContexts[0].renderStartXPos + FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left);
			float renderYPosInPage = (float)this.CurrentRenderContexts.renderStartYPos + FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Bottom);
			float clientWidth = this.GetPageContentWidth() - FromScreenToPrintDots(textEdit.Margin.Left + textEdit.Padding.Left + textEdit.Padding.Right + textEdit.Margin.Right);
			float clientHeight = !double.IsNaN(textEdit.Height) ? FromScreenToPrintDots(textEdit.Height) : font.GetHeight(72f);
			RectangleF clientRectangle = new RectangleF(renderXPosInPage, renderYPosInPage, clientWidth, clientHeight);
			this.CurrentRenderContexts.renderContexts[0].graphics.DrawString(stringToDraw, font, brush, clientRectangle, format);
			clientHeight += FromScreenToPrintDots(textEdit.Margin.Top + textEdit.Padding.Top + textEdit.Padding.Bottom + textEdit.Margin.Bottom);
			CurrentRenderContexts.renderStartYPos += clientHeight;
		}

		/// <summary>
		/// Renders a DevExpress table. The column slices are set up first. A new page is started if
		/// the header and first row don't fit together, so a header never stands alone at a page
		/// bottom. The total summary height is passed on so the last row can stay with its summary.
		/// </summary>
		private void RenderControl(PdfDocumentProcessor processor, TableView table)
		{
			ColumnWidth[] columnWidths = GetColumnWidths(table.Grid);
			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
			ExtendRenderContexts(processor, numberOfPages);

			float originalScaleFactor = this.HorizontalScaleFactor;
			float tableHeaderHeight = GetTableHeaderHeight(table.Grid);
			float firstRowHeight = GetFirstTableRowHeight(table.Grid, columnWidths);
			float totalSummaryHeight = GetTableSummaryHeight(table);
			if (!FitsOnCurrentPage(tableHeaderHeight + firstRowHeight))
			{
				this.CreateRenderContexts(processor, (byte)(columnWidths.Max(x => x.DesiredPage) + 1));
			}

			// The scale factor is multiplied by the ratio of the available print width to the
			// table's on-screen width while this table renders, and restored afterwards so other
			// content keeps the original factor.
			this.HorizontalScaleFactor *= (float)((this.CurrentRenderContexts.rightPageBorderXPos - this.CurrentRenderContexts.renderContexts[0].renderStartXPos) / table.ActualWidth);
			RenderGrid(processor, table.Grid, columnWidths, totalSummaryHeight, numberOfPages);
			this.HorizontalScaleFactor = originalScaleFactor;
		}

		/// <summary>
		/// Draws the column header row, then every visible row. Negative row handles are group rows
		/// and the others are data rows. Groups are opened and closed to follow the row levels, the
		/// remaining groups are closed at the end, and the fixed total summary is drawn when the
		/// view shows one.
		/// </summary>
		private void RenderGrid(PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths, float totalSummaryHeight, byte numberOfPages)
		{
			// Fonts resolved for each column during this grid only, so the print style lookup runs
			// once per column instead of once per cell.
			Dictionary<int, Font> columnFonts = new Dictionary<int, Font>();
			RenderTotalHeaderRow(processor, grid, columnWidths);

			bool drawTopBorderOnContentRow = false;
			for (int rowIndex = 0, rowCount = grid.VisibleRowCount; rowIndex < rowCount; rowIndex++)
			{
				int rowHandle = grid.GetRowHandleByVisibleIndex(rowIndex);
				int rowLevel = grid.GetRowLevelByRowHandle(rowHandle);
				if (rowHandle < 0)
				{
					// Group row
					if (rowLevel < this.CurrentGroupingIndex)
					{
						CloseGroups(processor, grid, ref columnWidths, rowLevel);
					}
					OpenGroup(processor, grid, ref columnWidths, rowHandle, rowLevel);
				}
				else
				{
					// The returned flag tells the next data row whether a detail grid was just
					// drawn and it needs its own top border.
					drawTopBorderOnContentRow = RenderContentRow(processor, grid, columnWidths, totalSummaryHeight,
						drawTopBorderOnContentRow, rowIndex, rowCount, rowHandle, numberOfPages, columnFonts);
				}
			}

			if (grid.ActualGroupCount > 0 && this.CurrentGroupingIndex > 0)
			{
				CloseGroups(processor, grid, ref columnWidths, 0);
			}

			if (grid.View.ShowFixedTotalSummary)
			{
				RenderTotalSummary(grid, ref columnWidths);
			}
		}

		/// <summary>
		/// Draws the group header and then indents everything below by GroupIndentionWidth. Slice
		/// 0's X start moves right and the first non-zero-width column shrinks by the same amount,
		/// so the row's right edge stays in place. For example, two open levels move rows 30 points
		/// right.
		/// </summary>
		private void OpenGroup(PdfDocumentProcessor processor, GridControl grid, ref ColumnWidth[] columnWidths, int rowHandle, int rowLevel)
		{
			RenderGroupHeader(processor, grid, ref columnWidths, rowHandle, rowLevel);
			int idx = columnWidths.TakeWhile(x => x.DesiredWidth == 0f).Count();
			columnWidths[idx].DesiredWidth -= this.GroupIndentionWidth;
			this.CurrentRenderContexts.renderContexts[0].renderStartXPos += this.GroupIndentionWidth;
			this.CurrentGroupingIndex++;
			// The handle is pushed so the summary drawn when this group closes reads this group's
			// values.
			this.OpenGroupRowHandles.Push(rowHandle);

		}

		/// <summary>
		/// Undoes one indentation per level until the open depth equals targetLevel. The indent is
		/// removed before the summary is drawn, so each summary row starts at the enclosing level's
		/// X position.
		/// </summary>
		private void CloseGroups(PdfDocumentProcessor processor, GridControl grid, ref ColumnWidth[] columnWidths, int targetLevel)
		{
			while (CurrentGroupingIndex > targetLevel)
			{
				int idx = columnWidths.TakeWhile(x => x.DesiredWidth == 0f).Count();
				columnWidths[idx].DesiredWidth += this.GroupIndentionWidth;
				this.CurrentRenderContexts.renderContexts[0].renderStartXPos -= this.GroupIndentionWidth;
				if (IsShowGroupSummary(grid))
				{
					RenderGroupSummary(processor, grid, columnWidths);
				}
				CurrentGroupingIndex--;
			}
		}

		/// <summary>
		/// Draws a grey band across every slice with the text "caption: value" of the column
		/// grouped at this level, on one line with an ellipsis when it is too long. The band is 15
		/// points tall, the fixed table header height, and moves to a new page if it does not fit.
		/// </summary>
		private void RenderGroupHeader(PdfDocumentProcessor processor, GridControl grid, ref ColumnWidth[] columnWidths, int rowHandle, int rowLevel)
		{
			float rowHeight = GetTableHeaderHeight(grid);
			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
			if (!FitsOnCurrentPage(rowHeight))
			{
				this.CreateRenderContexts(processor, numberOfPages);
			}

			float renderLeftRowX = this.CurrentRenderContexts.renderContexts[0].renderStartXPos;
			SolidBrush brush = GetBrush("#FFE0E0E0");
			float renderRowY = this.CurrentRenderContexts.renderStartYPos;

			(PdfGraphics graphics, float renderContextX) = this.CurrentRenderContexts.renderContexts[0];
			float totalWidth = 0;
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];
				float xPos = renderContextX;
				totalWidth = columnWidths.Where(x => x.DesiredPage == i).Sum(x => x.DesiredWidth);
				graphics.FillRectangle(brush, new RectangleF(xPos, renderRowY, totalWidth, rowHeight));
			}

			// Draw borders and column names
			Pen pen = GetPen("Black");
			RenderHorizontalRule(pen);
			this.CurrentRenderContexts.renderContexts[0].graphics.DrawLine(pen, renderLeftRowX, renderRowY, renderLeftRowX, renderRowY + rowHeight);

			// The caption comes from the grouped column whose GroupLevel equals the row level, and
			// the value from the group row.
			GridColumn col = grid.Columns.Where(x => x.IsGrouped && x.GroupLevel == rowLevel).OrderBy(x => x.VisibleIndex).First();
			string colContent = $"{col.HeaderCaption}: {grid.GetGroupRowValue(rowHandle)}";
			Font font = GetFont(DefaultFontFamily, 9f, FontStyle.Regular);
			SolidBrush textBrush = GetBrush("Black");
			PdfStringFormat format = new PdfStringFormat
			{
				Alignment = PdfStringAlignment.Near,
				LineAlignment = PdfStringAlignment.Center,
				FormatFlags = PdfStringFormatFlags.NoWrap,
				Trimming = PdfStringTrimming.EllipsisCharacter
			};
			RectangleF rectangle = new RectangleF(renderLeftRowX, renderRowY, this.CurrentRenderContexts.rightPageBorderXPos - renderLeftRowX, rowHeight);
			this.CurrentRenderContexts.renderContexts[0].graphics.DrawString(colContent, font, textBrush, rectangle, format);

			float drawX = renderContextX + totalWidth;
			graphics.DrawLine(pen, drawX, renderRowY, drawX, renderRowY + rowHeight);
			this.CurrentRenderContexts.renderStartYPos += rowHeight;
			RenderHorizontalRule(pen);
		}

		private bool IsShowGroupSummary(GridControl grid)
		{
			return grid.GroupSummary != null && grid.GroupSummary.Count > 0;
		}

		/// <summary>
		/// Draws one summary row for the group being closed. It pops the group's row handle, fills
		/// each slice with a grey band, and writes each visible column's group summary text with
		/// the column's alignment and a vertical line to its left.
		/// </summary>
		private void RenderGroupSummary(PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths)
		{

			int groupRowHandle = this.OpenGroupRowHandles.Pop();

			float rowHeight = GetTableHeaderHeight(grid);
			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
			if (!FitsOnCurrentPage(rowHeight))
			{
				this.CreateRenderContexts(processor, numberOfPages);
			}

			float renderLeftRowX = this.CurrentRenderContexts.renderContexts[0].renderStartXPos;
			SolidBrush brush = GetBrush("#FFE0E0E0");
			float renderRowY = this.CurrentRenderContexts.renderStartYPos;

			(PdfGraphics graphics, float renderContextX) = this.CurrentRenderContexts.renderContexts[0];
			float totalWidth = 0;
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];
				float xPos = renderContextX;
				totalWidth = columnWidths.Where(x => x.DesiredPage == i).Sum(x => x.DesiredWidth);
				graphics.FillRectangle(brush, new RectangleF(xPos, renderRowY, totalWidth, rowHeight));
			}
			// Draw borders and column names
			Pen pen = GetPen("Black");
			RenderHorizontalRule(pen);
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];
				float drawX = renderContextX;
				foreach (var col in columnWidths
					.Where(x => x.DesiredWidth >= 0.1f)
					.Where(x => x.DesiredPage == i)
					.OrderBy(x => x.DesiredColumnIndex))
				{
					GridColumn column = grid.Columns[col.OriginalColumnIndex];
					float width = col.DesiredWidth;
					graphics.DrawLine(pen, drawX, renderRowY, drawX, renderRowY + rowHeight);
					string colContent = GetGroupSummaryContent(grid, column, groupRowHandle);
					Font font = GetFont(DefaultFontFamily, 9f, FontStyle.Regular);
					SolidBrush textBrush = GetBrush("Black");
					PdfStringFormat format = new PdfStringFormat
					{
						Alignment = GetHorizontalAlignment(column, null),
						LineAlignment = PdfStringAlignment.Center,
						FormatFlags = PdfStringFormatFlags.NoWrap,
						Trimming = PdfStringTrimming.EllipsisCharacter
					};
					var rectangle = new RectangleF(drawX, renderRowY, width, rowHeight);
					graphics.DrawString(colContent, font, textBrush, rectangle, format);
					drawX += width;
				}
			}

			float borderX = renderContextX + totalWidth;
			graphics.DrawLine(pen, borderX, renderRowY, borderX, renderRowY + rowHeight);
			this.CurrentRenderContexts.renderStartYPos += rowHeight;
			RenderHorizontalRule(pen);
		}

		/// <summary>
		/// Returns the formatted group summary value for a column, using the summary items whose
		/// ShowInGroupColumnFooter equals the column's field name. If several items match, the last
		/// one wins. An item whose DisplayFormat is exactly "{}" is skipped, and no match returns
		/// an empty string.
		/// </summary>
		private string GetGroupSummaryContent(GridControl grid, GridColumn column, int groupRowHandle)
		{
			string colContent = String.Empty;
			foreach (GridSummaryItem item in grid.GroupSummary)
				if (string.Equals(column.FieldName, item.ShowInGroupColumnFooter))
				{
					string displayFormat = item.DisplayFormat;
					if (!string.Equals("{}", displayFormat))
					{
						object value = grid.GetGroupSummaryValue(groupRowHandle, item);
						colContent = String.Format(displayFormat, value);
					}
				}

			return colContent;
		}

		/// <summary>
		/// Draws one data row and, when the row has an expanded detail grid, that grid below it.
		/// Returns true when a detail grid was drawn so the following row adds a top border.
		/// </summary>
		private bool RenderContentRow(
			PdfDocumentProcessor processor, GridControl grid, ColumnWidth[] columnWidths,
			float totalSummaryHeight,
			bool drawTopBorderOnContentRow,
			int rowIndex, int j, int rowHandle, byte numberOfPages, Dictionary<int, Font> columnFonts)
		{
			float rowHeight = GetRowHeight(grid, rowHandle, columnWidths);
			// A new page starts when the row does not fit. For the last visible row it also starts
			// when the row plus the total summary does not fit, so the summary is never printed
			// apart from its final row.
			if (!FitsOnCurrentPage(rowHeight) || rowIndex + 1 == j && !FitsOnCurrentPage(rowHeight + totalSummaryHeight))
			{
				this.CreateRenderContexts(processor, numberOfPages);
			}

			// top horizontal border only needed if content row directly follows master detail row,
			// otherwise it overdraws the bottom border of the master detail row
			if (drawTopBorderOnContentRow)
			{
				Pen pen = GetPen("Black");
				for (int i = 0; i < numberOfPages; i++)
				{
					if (columnWidths.Any(x => x.DesiredPage == i))
					{
						var ctx = this.CurrentRenderContexts.renderContexts[i];
						RenderHorizontalRule(ctx.graphics, pen, ctx.renderStartXPos, this.CurrentRenderContexts.rightPageBorderXPos, this.CurrentRenderContexts.renderStartYPos);
					}
				}
			}

			RenderContentRow(grid, rowHandle, columnWidths, columnFonts);

			// Master-detail: the detail grid is indented by its DetailMargin.Left in points, or 12
			// points when the detail view is not a TableView. It is rendered recursively with the
			// same slice count.
			GridControl detailedGrid = grid.GetDetail(rowHandle, null) as GridControl;
			if (detailedGrid != null)
			{
				float additionalSpace = 3f;
				float detailedMargin = 12f;
				TableView tableView = detailedGrid.View as TableView;
				if (tableView != null)
				{
					detailedMargin = FromScreenToPrintDots((float)tableView.DetailMargin.Left);
				}

				// Draw master-detailed grid
				this.CurrentRenderContexts.renderContexts[0].renderStartXPos += detailedMargin;

				// These widths are computed after slice 0 was indented, so
				// DistributeColumnsToPages fits the detail columns into the narrower first slice.
				ColumnWidth[] detailedColumnWidths = GetColumnWidths(detailedGrid);
				float detailedGridHeaderHeight = GetTableHeaderHeight(detailedGrid);
				float firstRowHeight = GetFirstTableRowHeight(detailedGrid, detailedColumnWidths);
				float detailedSummaryHeight = 0f;
				// The detail grid moves to a new page unless its header, first row and 3 points of
				// spacing fit. The spacing is dropped at the top of a new page.
				if (!FitsOnCurrentPage(detailedGridHeaderHeight + firstRowHeight + additionalSpace))
				{
					this.CreateRenderContexts(processor, numberOfPages);

					// If on a new page, the spacing between the two grids is not required
					additionalSpace = 0f;
				}
				else
				{
					this.CurrentRenderContexts.renderStartYPos += additionalSpace;
				}

				this.RenderGrid(processor, detailedGrid, detailedColumnWidths, detailedSummaryHeight, numberOfPages);

				// The indent and spacing are undone so the next master row continues at the
				// original X position.
				this.CurrentRenderContexts.renderContexts[0].renderStartXPos -= detailedMargin;
				this.CurrentRenderContexts.renderStartYPos += additionalSpace;
				drawTopBorderOnContentRow = true;
			}

			return drawTopBorderOnContentRow;
		}

		/// <summary>
		/// Height reserved for the total summary: one 20-unit line for each item on the larger
		/// side, left (including default) or right, converted to points. For example, three left
		/// items and one right item give 60 units, which is 45 points.
		/// </summary>
		private float GetTableSummaryHeight(TableView table)
		{
			int numberOfNearSummaryRows = 0;
			int numberOfFarSummaryRows = 0;

			foreach (GridSummaryItem item in table.Grid.TotalSummary)
			{
				GridSummaryItemAlignment alignment = item.Alignment;
				if (alignment == GridSummaryItemAlignment.Default ||
					alignment == GridSummaryItemAlignment.Left)
				{
					numberOfNearSummaryRows++;
				}
				else if (alignment == GridSummaryItemAlignment.Right)
				{
					numberOfFarSummaryRows++;
				}
			}

			float summaryHeight = FromScreenToPrintDots(Math.Max(numberOfNearSummaryRows, numberOfFarSummaryRows) * 20f);
			return summaryHeight;
		}

		/// <summary>
		/// Draws the fixed total summary band across all slices. Left and default items are listed
		/// top down from the left edge as label plus value. Right-aligned items are right-aligned
		/// in three columns (label, amount, WKZ) ending at the right border of the last slice. Each
		/// line is 15 points tall.
		/// </summary>
		private void RenderTotalSummary(GridControl grid, ref ColumnWidth[] columnWidths)
		{


			int numberOfNearSummaryRows = 0;
			int numberOfFarSummaryRows = 0;

			foreach (GridSummaryItem item in grid.TotalSummary)
			{
				GridSummaryItemAlignment alignment = item.Alignment;
				if (alignment == GridSummaryItemAlignment.Default ||
					alignment == GridSummaryItemAlignment.Left)
				{
					numberOfNearSummaryRows++;
				}
				else if (alignment == GridSummaryItemAlignment.Right)
				{
					numberOfFarSummaryRows++;
				}
			}

			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);
			float totalSummaryHeight = FromScreenToPrintDots(Math.Max(numberOfNearSummaryRows, numberOfFarSummaryRows) * 20f);
			SolidBrush brush = GetBrush("#FFC0C0C0");
			float renderRowY = this.CurrentRenderContexts.renderStartYPos;

			(PdfGraphics graphics, float renderContextX) = this.CurrentRenderContexts.renderContexts[0];
			float totalStarWidth = 0;
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];
				float xPos = renderContextX;
				totalStarWidth = columnWidths.Where(x => x.DesiredPage == i).Sum(x => x.DesiredWidth);
				graphics.FillRectangle(brush, new RectangleF(xPos, renderRowY, totalStarWidth, totalSummaryHeight));
			}

			Pen pen = GetPen("Black");
			RenderHorizontalRule(pen);

			float renderLeftRowX = this.CurrentRenderContexts.renderContexts[0].renderStartXPos;
			this.CurrentRenderContexts.renderContexts[0].graphics.DrawLine(pen, renderLeftRowX, renderRowY, renderLeftRowX, renderRowY + totalSummaryHeight);
			float drawX = renderContextX + totalStarWidth;
			graphics.DrawLine(pen, drawX, renderRowY, drawX, renderRowY + totalSummaryHeight);
			this.CurrentRenderContexts.renderStartYPos += totalSummaryHeight;
			RenderHorizontalRule(pen);

			SolidBrush grayBrush = GetBrush("Black");
			int maxLen = 0;
			// The foreach casts every summary item to CustomThemeGridTotalSummaryItemEx, so an
			// item of another type throws InvalidCastException.
			foreach (CustomThemeGridTotalSummaryItemEx item in grid.TotalSummary)
			{
				if (item.Alignment != GridSummaryItemAlignment.Right)
				{
					string format = item.DisplayFormat;

					Font font = GetFont(item);
					PdfStringFormat printFormat = new PdfStringFormat
					{
						Alignment = PdfStringAlignment.Near,
						LineAlignment = PdfStringAlignment.Center,
						Trimming = PdfStringTrimming.None
					};
					SizeF textSize = this.CurrentRenderContexts.renderContexts[0].graphics.MeasureString(item.Label, font, printFormat, 72f, 72f);
					RectangleF rectangle = new RectangleF(renderLeftRowX + 5f, renderRowY + maxLen * 15f, textSize.Width, 15);
					this.CurrentRenderContexts.renderContexts[0].graphics.DrawString(item.Label, font, grayBrush, rectangle, printFormat);

					object value = grid.GetTotalSummaryValue(item);
					// The value is drawn in a 30 point wide box directly after the measured label
					// width.
					RectangleF rectangle2 = new RectangleF(renderLeftRowX + textSize.Width + 5f, renderRowY + maxLen * 15f, 30, 15f);
					this.CurrentRenderContexts.renderContexts[0].graphics.DrawString(value.ToString(), font, grayBrush, rectangle2, printFormat);

					maxLen++;
				}
			}
			maxLen = 0;
			float maxWidth = 0f;
			float maxSignWidth = 0f;
			float wkzMaxWidth = 0f;

			// First pass over the right-aligned items: only measures the widest label, formatted
			// amount and WKZ so the three columns can line up.
			foreach (CustomThemeGridTotalSummaryItemEx item in grid.TotalSummary)
			{
				if (item.Alignment == GridSummaryItemAlignment.Right)
				{
					string format = item.DisplayFormat;
					Font font = GetFont(item);
					PdfStringFormat printFormat = new PdfStringFormat
					{
						Alignment = PdfStringAlignment.Far,
						LineAlignment = PdfStringAlignment.Center,
						Trimming = PdfStringTrimming.None
					};

					// The summary value must be a boxed decimal. The colour is the positive
					// foreground for values above zero and the negative one otherwise, including
					// zero. Without ShowSign the absolute amount is printed.
					decimal value = (decimal)grid.GetTotalSummaryValue(item);
					var curBrush = value > 0 ? GetBrush(item.PositiveAmountForeground.ToString()) : GetBrush(item.NegativeAmountForeground.ToString());
					if (!item.ShowSign)
					{
						value = Math.Abs(value);
					}
					var valueString = $"{{0:{FormatStrings.AmountMask}}}";
					string val = string.Format(valueString, value);
					maxLen++;

					maxWidth = Math.Max(maxWidth, this.CurrentRenderContexts.renderContexts[0].graphics.MeasureString(item.Label, font, printFormat, 72f, 72f).Width);
					maxSignWidth = 
						Math.Max(maxSignWidth, this.CurrentRenderContexts.renderContexts[0].graphics.MeasureString(val, font, printFormat, 72f, 72f).Width);
					wkzMaxWidth = Math.Max(wkzMaxWidth, this.CurrentRenderContexts.renderContexts[0].graphics.MeasureString(item.WKZ, font, printFormat, 72f, 72f).Width);
				}
			}
			maxLen = 0;

			foreach (CustomThemeGridTotalSummaryItemEx item in grid.TotalSummary)
			{
				if (item.Alignment == GridSummaryItemAlignment.Right)
				{
					string format = item.DisplayFormat;
					Font font = GetFont(item);
					PdfStringFormat printFormat = new PdfStringFormat
					{
						Alignment = PdfStringAlignment.Far,
						LineAlignment = PdfStringAlignment.Center,
						Trimming = PdfStringTrimming.None
					};

					decimal value = (decimal)grid.GetTotalSummaryValue(item);
					var curBrush = value > 0 ? GetBrush(item.PositiveAmountForeground.ToString()) : GetBrush(item.NegativeAmountForeground.ToString());
					if (!item.ShowSign)
					{
						value = Math.Abs(value);
					}
					var valueString = $"{{0:{FormatStrings.AmountMask}}}";
					string val = string.Format(valueString, value);

					// Columns are laid out right to left with 5 point gaps from drawX, the right
					// border of the last slice. For example, with drawX 580, label width 60,
					// amount width 50 and WKZ width 20, the label starts at 435, the amount at 500
					// and the WKZ at 555.
					RectangleF rectangle = new RectangleF(drawX - maxWidth - 5 - maxSignWidth - 5 - wkzMaxWidth - 5, renderRowY + maxLen * 15f, maxWidth, 15f);
					graphics.DrawString(item.Label, font, grayBrush, rectangle, printFormat);

					RectangleF signRect = new RectangleF(drawX - maxSignWidth - 5 - wkzMaxWidth - 5, renderRowY + maxLen * 15f, maxSignWidth, 15f);
					graphics.DrawString(val, font, curBrush, signRect, printFormat);

					RectangleF wkzRect = new RectangleF(drawX - wkzMaxWidth - 5, renderRowY + maxLen * 15f, wkzMaxWidth, 15f);
					graphics.DrawString(item.WKZ, font, grayBrush, wkzRect, printFormat);

					maxLen++;
				}
			}
		}

		/// <summary>
		/// Draws the column header row: a filled band on every slice, horizontal rules above and
		/// below, and each visible column's caption on a single line with an ellipsis between
		/// vertical lines. The caption rows are moved to a new page first when they don't fit.
		/// </summary>
		private void RenderTotalHeaderRow(PdfDocumentProcessor processor,GridControl grid, ColumnWidth[] columnWidths)
		{
			float totalHeaderHeight = GetTableHeaderHeight(grid);
			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);

			if (!FitsOnCurrentPage(totalHeaderHeight))
			{
				this.CreateRenderContexts(processor, numberOfPages);
			}

			float renderLeftRowX = this.CurrentRenderContexts.renderContexts[0].renderStartXPos;
			SolidBrush brush = GetBrush("#FFC0C0C0");
			float renderRowY = this.CurrentRenderContexts.renderStartYPos;

			(PdfGraphics graphics, float renderContextX) = this.CurrentRenderContexts.renderContexts[0];
			float totalStarWidth = 0;
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];
				float xPos = renderContextX;
				totalStarWidth = columnWidths.Where(x => x.DesiredPage == i).Sum(x => x.DesiredWidth);
				graphics.FillRectangle(brush, new RectangleF(xPos, renderRowY, totalStarWidth, totalHeaderHeight));
			}

			Pen pen = GetPen("Black");
			for (int i = 0; i < numberOfPages; i++)
			{
				if (columnWidths.Any(x => x.DesiredPage == i))
				{
					var ctx = this.CurrentRenderContexts.renderContexts[i];
					RenderHorizontalRule(ctx.graphics, pen, ctx.renderStartXPos, this.CurrentRenderContexts.rightPageBorderXPos, this.CurrentRenderContexts.renderStartYPos);
				}
			}
			float rightLastColBorderXPos = 0f;
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];
				float drawHeadingX = renderContextX;
				// Columns narrower than 0.1 points, such as hidden ones, are skipped, and the rest
				// are drawn left to right in display order.
				foreach (var col in columnWidths
					.Where(x => x.DesiredWidth >= 0.1f)
					.Where(x => x.DesiredPage == i)
					.OrderBy(x => x.DesiredColumnIndex))
				{
					GridColumn column = grid.Columns[col.OriginalColumnIndex];
					float width = col.DesiredWidth;
					graphics.DrawLine(pen, drawHeadingX, renderRowY, drawHeadingX, renderRowY + totalHeaderHeight);
					string colHeading = column.HeaderCaption?.ToString() ?? string.Empty;
					Font font = GetFont(DefaultFontFamily, 9f, FontStyle.Regular);
					SolidBrush textBrush = GetBrush("Black");
					PdfStringFormat format = new PdfStringFormat
					{
						Alignment = PdfStringAlignment.Near,
						LineAlignment = PdfStringAlignment.Center,
						FormatFlags = PdfStringFormatFlags.NoWrap,
						Trimming = PdfStringTrimming.EllipsisCharacter
					};
					RectangleF rectangle = new RectangleF(drawHeadingX, renderRowY, width, totalHeaderHeight);
					graphics.DrawString(colHeading, font, textBrush, rectangle, format);
					drawHeadingX += width;
				}
				rightLastColBorderXPos = renderContextX + totalStarWidth;
				graphics.DrawLine(pen, rightLastColBorderXPos, renderRowY, rightLastColBorderXPos, renderRowY + totalHeaderHeight);
			}
			this.CurrentRenderContexts.renderStartYPos += totalHeaderHeight;

			for (int i = 0; i < numberOfPages; i++)
			{
				if (columnWidths.Any(x => x.DesiredPage == i))
				{
					var ctx = this.CurrentRenderContexts.renderContexts[i];
					RenderHorizontalRule(ctx.graphics, pen, ctx.renderStartXPos, this.CurrentRenderContexts.rightPageBorderXPos, this.CurrentRenderContexts.renderStartYPos);
				}
			}
		}

		/// <summary>
		/// Draws the cells of one data row across its slices. Each cell's text comes from its print
		/// style text converter or the display text, its font from the column's print style, its
		/// colour from the foreground converter and its alignment from the column and cell element.
		/// Text may wrap inside the measured row height.
		/// </summary>
		private void RenderContentRow(GridControl grid, int rowHandle, ColumnWidth[] columnWidths, Dictionary<int, Font> columnFonts)
		{
			float rowHeight = GetRowHeight(grid, rowHandle, columnWidths);
			byte numberOfPages = (byte)(columnWidths.Max(x => x.DesiredPage) + 1);

			float renderRowY = this.CurrentRenderContexts.renderStartYPos;

			(PdfGraphics graphics, float renderContextX) = this.CurrentRenderContexts.renderContexts[0];
			float totalWidth = 0;

			// Draw borders of new row
			Pen pen = GetPen("Black");
			for (int i = 0; i < numberOfPages; i++)
			{
				if (columnWidths.Any(x => x.DesiredPage == i))
				{
					var ctx = this.CurrentRenderContexts.renderContexts[i];
					RenderHorizontalRule(ctx.graphics, pen, ctx.renderStartXPos, this.CurrentRenderContexts.rightPageBorderXPos, this.CurrentRenderContexts.renderStartYPos);
				}
			}
			for (int i = 0; i < numberOfPages; i++)
			{
				(graphics, renderContextX) = this.CurrentRenderContexts.renderContexts[i];

				totalWidth = columnWidths.Where(x => x.DesiredPage == i).Sum(x => x.DesiredWidth);
				float drawHeadingX = renderContextX;
				foreach (var col in columnWidths
					.Where(x => x.DesiredPage == i && x.DesiredWidth >= 0.1f)
					.OrderBy(x => x.DesiredColumnIndex))
				{
					GridColumn column = grid.Columns[col.OriginalColumnIndex];
					float width = col.DesiredWidth;
					graphics.DrawLine(pen, drawHeadingX, renderRowY, drawHeadingX, renderRowY + rowHeight);

					// The on-screen cell element may be null when the row is not displayed.
					// GetForegroundBrush and GetHorizontalAlignment then fall back to the column
					// settings or black.
					var cellElement = grid.View.GetCellElementByRowHandleAndColumn(rowHandle, column);
					string displayText = grid.GetCellDisplayText(rowHandle, column);
					object cellContent = grid.GetCellValue(rowHandle, column);
					object value = GetTextToDisplay(column, cellContent, displayText, rowHandle);

					Font font = null;
					if (!columnFonts.ContainsKey(col.OriginalColumnIndex))
					{
						font = GetFontForCell(grid, column, grid.FontFamily.ToString(), this.DefaultFontSize);
						if(font!=null)
						{
							columnFonts.Add(col.OriginalColumnIndex, font);
						}
					}
					else
					{
						font = columnFonts[col.OriginalColumnIndex];
					}
					SolidBrush textBrush = GetForegroundBrush(column, cellElement, displayText);
					PdfStringFormat format = new PdfStringFormat
					{
						Alignment = GetHorizontalAlignment(column, cellElement),
						LineAlignment = PdfStringAlignment.Center,
						Trimming = PdfStringTrimming.None
					};
					RectangleF rectangle = new RectangleF(drawHeadingX, renderRowY, width, rowHeight);
					graphics.DrawString(value.ToString(), font, textBrush, rectangle, format);
					drawHeadingX += width;
				}

				float drawX = renderContextX + totalWidth;
				graphics.DrawLine(pen, drawX, renderRowY, drawX, renderRowY + rowHeight);
			}
			this.CurrentRenderContexts.renderStartYPos += rowHeight;

			// bottom border of new row
			for (int i = 0; i < numberOfPages; i++)
			{
				if (columnWidths.Any(x => x.DesiredPage == i))
				{
					var ctx = this.CurrentRenderContexts.renderContexts[i];
					RenderHorizontalRule(ctx.graphics, pen, ctx.renderStartXPos, this.CurrentRenderContexts.rightPageBorderXPos, this.CurrentRenderContexts.renderStartYPos);
				}
			}
		}

		/// <summary>
		/// Resolves the font of a column from its print cell style by following TextEditSettings,
		/// then ColumnInfo in the DataContext, then PrintCellStyleKey, then the Style resource. The
		/// first missing step returns the default font. The style's FontFamily and FontSize
		/// setters, when present, replace the defaults, and the size is used as given.
		/// </summary>
		private Font GetFontForCell(GridControl grid, GridColumn column, string defaultFontFamily = null, float? defaultFontSize = null)
		{
			Font cellFont = GetFont(defaultFontFamily ?? this.DefaultFontFamily, defaultFontSize ?? this.DefaultFontSize, FontStyle.Regular);

			var editSettings = column.ActualEditSettings as DevExpress.Xpf.Editors.Settings.TextEditSettings;
			if (editSettings == null)
			{
				return cellFont;
			}

			var columnInfo = editSettings.DataContext as ColumnInfo;
			if (columnInfo == null)
			{
				return cellFont;
			}

			var cellStyleKey = columnInfo.PrintCellStyleKey;
			if (cellStyleKey == null)
			{
				return cellFont;
			}

			var style = grid.TryFindResource(cellStyleKey) as Style;
			if (style == null)
			{
				return cellFont;
			}

			var fontFamilyWebFont = style.Setters.Cast<Setter>().FirstOrDefault(x => x.Property.Name == "FontFamily")?.Value;
			string fontFamily = fontFamilyWebFont != null ? fontFamilyWebFont.ToString() : defaultFontFamily ?? this.DefaultFontFamily;
			object fontSizeValue = style.Setters.Cast<Setter>().FirstOrDefault(x => x.Property.Name == "FontSize")?.Value;
			float? fontSizeResource = fontSizeValue != null ? Convert.ToSingle(fontSizeValue) : (float?)null;
			float fontSize = fontSizeResource != null ? (float)fontSizeResource : defaultFontSize ?? this.DefaultFontSize;
			return GetFont(fontFamily, fontSize, FontStyle.Regular);
		}

		/// <summary>
		/// Text converters are cached per column the first time one is found in the Text setter of
		/// the column's print cell style. When there is one, it converts the raw cell value and its
		/// string is printed; otherwise the grid's display text is used.
		/// </summary>
		private object GetTextToDisplay(GridColumn column, object value, string displayText, int rowHandle)
		{
			IValueConverter converter = null;
			if (this.KnownTextConverters.ContainsKey(column))
			{
				converter = this.KnownTextConverters[column];
			}
			else
			{
				// Get converter from table view style
				IEnumerable<SetterBase> setters = column.ActualPrintCellStyle?.Setters;
				foreach (SetterBase clm in setters ?? Enumerable.Empty<SetterBase>())
				{
					if (clm is Setter setter && setter.Property.Name.Equals("Text"))
					{
						if (setter.Value is Binding value2)
						{
							converter = value2.Converter;
							if (converter != null)
							{
								this.KnownTextConverters.Add(column, converter);
							}
						}
					}
				}
			}
			if (converter != null)
			{
				object output = converter.Convert(value, null, null, null);
				return output.ToString();
			}
			return displayText;
		}

		/// <summary>
		/// The foreground converter is cached per column after it is first found in the Foreground
		/// setter's binding. It receives the display text and must return a SolidColorBrush, whose
		/// colour string in #AARRGGBB form GetBrush parses. Without a converter the brush is black.
		/// </summary>
		private SolidBrush GetForegroundBrush(GridColumn column, FrameworkElement cellElement, object value)
		{
			SolidBrush brush = null;

			IValueConverter converter = null;
			if (this.KnownConverters.ContainsKey(column))
			{
				converter = this.KnownConverters[column];
			}
			else
			{
				// Get converter from table view style
				IEnumerable<SetterBase> setters = column.ActualPrintCellStyle?.Setters;
				foreach (SetterBase clm in setters ?? Enumerable.Empty<SetterBase>())
				{
					if (clm is Setter setter && setter.Property.Name.Equals("Foreground"))
					{
						if (setter.Value is Binding value2)
						{
							converter = value2.Converter;
							if (converter != null)
							{
								this.KnownConverters.Add(column, converter);
							}
						}
					}
				}
			}
			if (converter != null)
			{
				System.Windows.Media.SolidColorBrush convertedValue = (System.Windows.Media.SolidColorBrush)converter.Convert(value, null, null, null);
				string colorName = convertedValue.Color.ToString();
				brush = GetBrush(colorName);
			}

			return brush ?? GetBrush("Black");
		}
		/// <summary>
		/// Reads a public Foreground property through reflection and turns its string form into a
		/// brush. Black is used when the element is null or has no such property.
		/// </summary>
		private SolidBrush ToSolidBrush(FrameworkElement cellElement)
		{
			SolidBrush brush = null;
			// Get brush from cell element
			if (cellElement != null)
			{
				Type t = cellElement.GetType();
				PropertyInfo fg = t.GetProperty("Foreground", BindingFlags.Instance | BindingFlags.Public);
				if (fg != null)
				{
					brush = GetBrush(fg.GetValue(cellElement).ToString());
				}
			}

			return brush ?? GetBrush("Black");
		}

		/// <summary>
		/// Starts at Near (left). A Center or Right alignment on the column replaces it, and the
		/// same values on the cell element override the column. Left and Stretch leave the current
		/// value.
		/// </summary>
		private PdfStringAlignment GetHorizontalAlignment(GridColumn column, FrameworkElement cellElement)
		{
			PdfStringAlignment alignment = PdfStringAlignment.Near;
			// Get alignment from style
			if (column.ActualHorizontalContentAlignment != HorizontalAlignment.Left
				&& column.ActualHorizontalContentAlignment != HorizontalAlignment.Stretch)
			{
				switch (column.ActualHorizontalContentAlignment)
				{
					case HorizontalAlignment.Center:
						alignment = PdfStringAlignment.Center;
						break;
					case HorizontalAlignment.Right:
						alignment = PdfStringAlignment.Far;
						break;
				}
			}
			// Get alignment from cell element
			if (cellElement != null
				&& cellElement.HorizontalAlignment != HorizontalAlignment.Left
				&& cellElement.HorizontalAlignment != HorizontalAlignment.Stretch)
			{
				switch (cellElement.HorizontalAlignment)
				{
					case HorizontalAlignment.Center:
						alignment = PdfStringAlignment.Center;
						break;
					case HorizontalAlignment.Right:
						alignment = PdfStringAlignment.Far;
						break;
				}
			}
			return alignment;
		}

		/// <summary>
		/// A fixed height of 20 screen units, which is 15 points, used for header, group header and
		/// group summary rows regardless of the grid.
		/// </summary>
		private float GetTableHeaderHeight(GridControl grid)
		{
			return FromScreenToPrintDots(20f);
		}

		/// <summary>
		/// Used to keep a table header together with its first row. It returns 0 for a grid without
		/// visible rows.
		/// </summary>
		private float GetFirstTableRowHeight(GridControl grid, ColumnWidth[] columnWidths)
		{
			float height = 0f;
			if (grid.VisibleRowCount > 0)
			{
				int rowHandle = grid.GetRowHandleByVisibleIndex(0);
				height = GetRowHeight(grid, rowHandle, columnWidths);
			}
			return height;
		}

		/// <summary>
		/// Height of a grid row: each visible column's display text is measured wrapped to its
		/// DesiredWidth, in the grid's font converted to points (12 units become 9 points). The
		/// tallest cell wins. Columns narrower than 0.1 points are skipped.
		/// </summary>
		private float GetRowHeight(GridControl grid, int rowHandle, ColumnWidth[] columnWidths, bool wrapText = true)
		{
			// font size of printings 10pt to 12pt (subtitle)
			float fontSize = FromScreenToPrintDots((float)grid.FontSize);
			Font font = GetFont(grid.FontFamily.ToString(), fontSize, FontStyle.Regular);
			PdfStringFormat format = new PdfStringFormat
			{
				Alignment = PdfStringAlignment.Near,
				LineAlignment = PdfStringAlignment.Center,
				Trimming = PdfStringTrimming.None
			};

			float maxWidth = 1000f;
			float rowHeight = 0;
			PdfGraphics refContext = this.CurrentRenderContexts.renderContexts[0].graphics;
			for (int i = 0, len = grid.Columns.Count; i < len; i++)
			{
				var column = grid.Columns[i];
				if (!column.Visible)
				{
					continue;
				}
				float clientWidth = columnWidths.First(x => x.OriginalColumnIndex == i).DesiredWidth;
				if(Math.Abs(clientWidth) < 0.1f)
				{
					continue;
				}
				string stringToDraw = grid.GetCellDisplayText(rowHandle, column);
				SizeF clientSize = new SizeF(clientWidth, maxWidth);
				SizeF actualSize = refContext.MeasureString(stringToDraw, font, clientSize, format, 72f, 72f);
				float height = actualSize.Height; 
				rowHeight = Math.Max(rowHeight, height);
			}

			return rowHeight;
		}

		/// <summary>
		/// Compares the space between the Y cursor and the bottom border with the request. For
		/// example, with the cursor at 700 and the border at 790, 90 points fit and 90.5 do not.
		/// </summary>
		private bool FitsOnCurrentPage(float requiredHeight)
		{
			float remainingHeight = this.CurrentRenderContexts.bottomPageBorderYPos - this.CurrentRenderContexts.renderStartYPos;
			bool fitsOnPage = remainingHeight >= requiredHeight;
			return fitsOnPage;
		}

		/// <summary>
		/// Paper width minus both side margins, ignoring indentation. For example, 595 − 72 − 72 =
		/// 451 points.
		/// </summary>
		private float GetPageContentWidth()
		{
			float width = (float)this.Paper.Width
				- this.PageMargins.leftMargin
				- this.PageMargins.rightMargin;

			return width;
		}

		/// <summary>
		/// Shortens text that is wider than columnWidth and marks the cut with an ellipsis. It
		/// appends "…" and then repeatedly drops the last character before the ellipsis until the
		/// text fits, so "Hello" becomes "Hello…", then "Hell…", and so on.
		/// </summary>
		private string GetTextWithEllipsis(PdfGraphics graphics, string text, Font font, float columnWidth)
		{
			string textResult = text;
			if (this.IsTextTooLong(graphics, textResult, font, columnWidth))
			{
				var refToEllipsis = "…";
				textResult = text + refToEllipsis;
				do
				{
					textResult = textResult.Substring(0, textResult.Length - 2) + refToEllipsis;
				} while (this.IsTextTooLong(graphics, textResult, font, columnWidth));
			}

			return textResult;
		}

		/// <summary>
		/// Creates the first page's slices only when none are open, so existing content on the
		/// current page is not flushed.
		/// </summary>
		private void GuaranteeRenderContext(PdfDocumentProcessor processor, byte number = 1)
		{
			if (this.CurrentRenderContexts.renderContexts == null)
			{
				CreateRenderContexts(processor, number);
			}
		}

		/// <summary>
		/// Adds slices up to requestedNumber on the current vertical page, each with new graphics
		/// starting at the left margin. Existing slices and their content are kept, and the array
		/// never shrinks.
		/// </summary>
		private void ExtendRenderContexts(PdfDocumentProcessor processor, byte requestedNumber)
		{
			int currentNumber = this.CurrentRenderContexts.renderContexts.Length;
			if (currentNumber < requestedNumber)
			{
				var newCtxs = new (PdfGraphics graphics, float renderStartXPos)[requestedNumber];
				Array.Copy(this.CurrentRenderContexts.renderContexts, newCtxs, currentNumber);
				for (int i = currentNumber; i < requestedNumber; i++)
				{
					newCtxs[i] = (processor.CreateGraphics(), this.PageMargins.leftMargin);
				}
				this.CurrentRenderContexts.renderContexts = newCtxs;
			}
		}

		/// <summary>
		/// Starts a new vertical page: flushes the current slices as PDF pages and resets the Y
		/// cursor and borders. Each new slice keeps the X start of the old slice with the same
		/// index, so indentation from open groups or detail grids carries over the page break.
		/// </summary>
		private void CreateRenderContexts(PdfDocumentProcessor processor, byte number = 1)
		{
			var arr = new (PdfGraphics graphics, float renderStartXPos)[number];
			for (int i = 0; i < number; i++)
			{
				arr[i] = (processor.CreateGraphics(), this.CurrentRenderContexts.renderContexts != null ? this.CurrentRenderContexts.renderContexts[i].renderStartXPos : this.PageMargins.leftMargin);
			}
			this.CloseRenderContexts(processor);
			this.CurrentRenderContexts.renderContexts = arr;
			// The content area runs from the top margin plus the header height down to the paper
			// height minus the footer height and the bottom margin. For example, with 14.2 point
			// margins and a 27.5 point header, rows start at 41.7.
			this.CurrentRenderContexts = (arr,
				this.PageMargins.topMargin + (this.IsShowPageHeaderAndFooter ? this.HeaderHeight : 0f),
				(float)this.Paper.Width - this.PageMargins.rightMargin,
				(float)this.Paper.Height - (this.IsShowPageHeaderAndFooter ? this.FooterHeight : 0f) - this.PageMargins.bottomMargin);
		}

		/// <summary>
		/// Renders each slice as a new PDF page in slice order and disposes its graphics, so a wide
		/// table produces its pages left to right for each vertical page. The right and bottom
		/// borders stay set for the header and footer pass.
		/// </summary>
		private void CloseRenderContexts(PdfDocumentProcessor processor)
		{
			if (this.CurrentRenderContexts.renderContexts != null && this.CurrentRenderContexts.renderContexts.Length > 0)
			{
				foreach (var item in this.CurrentRenderContexts.renderContexts)
				{
					processor.RenderNewPage(this.Paper, item.graphics, 72, 72);
					item.graphics.Dispose();
				}
				this.CurrentRenderContexts.renderContexts = null;
			}
		}

		/// <summary>
		/// Measures the text unconstrained with the generic default format and reports whether it
		/// is wider than maxWidth.
		/// </summary>
		private bool IsTextTooLong(PdfGraphics graphics, string text, Font font, float maxWidth)
		{
			var size = graphics.MeasureString(text, font, PdfStringFormat.GenericDefault, 72f, 72f);
			bool response = size.Width > maxWidth;
			return response;
		}      
		#endregion



		/// <summary>
		/// Second pass over the finished pages. Each page gets a fresh graphics object holding the
		/// header and the footer with its page number, counted from 1, and it is laid over the
		/// page's existing content.
		/// </summary>
		private void RenderHeadersAndFooters(PdfDocumentProcessor processor)
		{
			int pageNumber = 1;
			if (IsShowPageHeaderAndFooter)
			{
				foreach (PdfPage page in processor.Document.Pages)
				{
					using (PdfGraphics graphics = processor.CreateGraphics())
					{
						RenderPageHeader(graphics);
						RenderPageFooter(graphics, pageNumber);
						graphics.AddToPageForeground(page, 72, 72);
					}
					pageNumber++;
				}
			}
		}

		#region header & footer


		/// <summary>
		/// Recomputes HeaderHeight and HeaderCenter from the logos and the title width. The header
		/// grows to the tallest logo, and shorter logos are shifted down so all of them end at the
		/// same bottom line.
		/// </summary>
		private void ReadLogos(PdfGraphics graphics)
		{
			this.HeaderHeight = 2.5f * this.DefaultFontSize;
			// Requires bank object to be set
			ReadBankLogo();
			ReadPCLogo();

			Font font = GetFont(this.DefaultFontFamily, this.DefaultFontSize, FontStyle.Regular);
			SizeF sizeOfText = graphics.MeasureString(DocumentLink.DocumentName, font, new PdfStringFormat() { Alignment = PdfStringAlignment.Center }, 72f, 72f);
			float paperCenter = (float)(Paper.Width / 2);
			bool showTitleBelow = false;
			if (BankLogo.image != null)
			{
				HeaderHeight = Math.Max(HeaderHeight, BankLogo.leftLogoRect.Height);
				showTitleBelow = this.PageMargins.leftMargin + BankLogo.leftLogoRect.Width > paperCenter - sizeOfText.Width / 2;
			}
			if (PCLogo.image != null)
			{
				HeaderHeight = Math.Max(HeaderHeight, PCLogo.rightLogoRect.Height);
				showTitleBelow = Paper.Width - this.PageMargins.rightMargin - PCLogo.rightLogoRect.Width < paperCenter + sizeOfText.Width / 2;
			}
			if (BankLogo.image != null && BankLogo.leftLogoRect.Height < HeaderHeight)
			{
				BankLogo.leftLogoRect.Offset(0f, HeaderHeight - BankLogo.leftLogoRect.Height);
			}
			if (PCLogo.image != null && PCLogo.rightLogoRect.Height < HeaderHeight)
			{
				PCLogo.rightLogoRect.Offset(0f, HeaderHeight - PCLogo.rightLogoRect.Height);
			}
			// The free band lies between the right edge of the left logo and the left edge of the
			// right logo, or the margins where there is no logo.
			float xStartLeft = BankLogo.image != null ? this.PageMargins.leftMargin + BankLogo.leftLogoRect.Width : this.PageMargins.leftMargin;
			float xEndRight = PCLogo.image != null ? (float)this.Paper.Width - this.PageMargins.rightMargin - PCLogo.rightLogoRect.Width : (float)this.Paper.Width - this.PageMargins.rightMargin;
			// If the title fits in the band it is centred there. Otherwise it is centred on the
			// paper and an extra line is reserved below the logos.
			if (xEndRight - xStartLeft > sizeOfText.Width)
			{
				// we are centeral between both logos and docname has room to fit
				this.HeaderCenter = xStartLeft + (xEndRight - xStartLeft) / 2;
				showTitleBelow = false;
			}
			else
			{
				// show to close to one logo or under one
				this.HeaderCenter = paperCenter;
				showTitleBelow = true;
			}
			// For example, with a 40 point logo and a 9 point font, the header is 40 + 5 = 45
			// points when the title fits, or 40 + 12.6 + 5 = 57.6 when it moves below.
			HeaderHeight += showTitleBelow ? 1.4f * DefaultFontSize : 0;
			this.HeaderHeight += 5f;
		}

		/// <summary>
		/// Loads the logo file from BankHelper.BankLogoFilename and scales it to at most 150 points
		/// wide at the top left margin. For example, 300 × 100 becomes 150 × 50. A missing file or
		/// any load error leaves the logo empty.
		/// </summary>
		private void ReadBankLogo()
		{
			try
			{
				string bankLogoPath = BankHelper.BankLogoFilename;
				if (File.Exists(bankLogoPath))
				{
					System.Drawing.Image img = System.Drawing.Image.FromFile(bankLogoPath);
					float scale = img.Width > 150 ? (float)150 / img.Width : 1;
					RectangleF scaledRect = new RectangleF(this.PageMargins.leftMargin, this.PageMargins.topMargin, img.Width * scale, img.Height * scale);
					this.BankLogo = (img, scaledRect);
				}
			}
			catch {
				this.BankLogo.image = null;
			}
		}

		/// <summary>
		/// Loads the embedded PNG resource and scales it to at most 90 points wide, aligned to the
		/// right margin at the top. For example, 180 × 60 becomes 90 × 30. Any error leaves the
		/// logo empty.
		/// </summary>
		private void ReadPCLogo()
		{
			try
			{
				string name = @"ProfiCashLogo";
				var uriString = $"pack://application:,,,/Images/{name}.png";
				var uri1 = new Uri(uriString);
				var streamResourceInfo = System.Windows.Application.GetResourceStream(uri1);
				using (var httpResponseStream = streamResourceInfo.Stream)
				{
					// The resource is copied into a memory stream that stays open, because an
					// image created from a stream needs that stream for its whole lifetime.
					var memoryStream = new System.IO.MemoryStream();
					httpResponseStream.CopyTo(memoryStream);
					memoryStream.Position = 0;
					var dImage = System.Drawing.Image.FromStream(memoryStream);
					if (dImage is System.Drawing.Bitmap bmp)
					{
						bmp.SetResolution(300, 300);
					}
					float scale = dImage.Width > 90 ? (float)90 / dImage.Width : 1;
					RectangleF scaledRect = new RectangleF(
						(float)(Paper.Width - this.PageMargins.rightMargin - dImage.Width * scale),
						this.PageMargins.topMargin,
						dImage.Width * scale,
						dImage.Height * scale);
					this.PCLogo = (dImage, scaledRect);
				}
			}
			catch {
				this.PCLogo.image = null;
			}
		}
		#endregion

		#region graphic primitives
		/// <summary>
		/// Returns the cached pen for a colour string. A string starting with "#" and 7 or 9
		/// characters long is parsed as hex; anything else is passed to Color.FromName.
		/// </summary>
		private Pen GetPen(string color)
		{
			Pen pen;

			if (this.KnownPens.ContainsKey(color))
			{
				pen = this.KnownPens[color];
			}
			else
			{
				if (color.StartsWith("#"))
				{
					if (color.Length == 7 || color.Length == 9)
					{
						var parsed = ParseArgbString(color);
						var customColor = System.Drawing.Color.FromArgb(parsed.alpha, parsed.red, parsed.green, parsed.blue);
						pen = new System.Drawing.Pen(customColor);
						this.KnownPens.Add(color, pen);
						return pen;
					}
				}
				var namedColor = System.Drawing.Color.FromName(color);
				pen = new System.Drawing.Pen(namedColor);
				this.KnownPens.Add(color, pen);
			}

			return pen;
		}

		/// <summary>
		/// Returns the cached brush for a colour string, following the same parsing rules as
		/// GetPen.
		/// </summary>
		private SolidBrush GetBrush(string color)
		{
			SolidBrush brush;
			if (this.KnownBrushes.ContainsKey(color))
			{
				brush = this.KnownBrushes[color];
			}
			else
			{
				if (color.StartsWith("#"))
				{
					if (color.Length == 7 || color.Length == 9)
					{
						var parsed = ParseArgbString(color);
						var customColor = System.Drawing.Color.FromArgb(parsed.alpha, parsed.red, parsed.green, parsed.blue);
						brush = new SolidBrush(customColor);
						this.KnownBrushes.Add(color, brush);
						return brush;
					}
				}
				var namedColor = System.Drawing.Color.FromName(color);
				brush = new SolidBrush(namedColor);
				this.KnownBrushes.Add(color, brush);
			}

			return brush;
		}

		/// <summary>
		/// Parses "#RRGGBB" with full alpha, or "#AARRGGBB". For example, "#FF102030" gives alpha
		/// 255, red 16, green 32, blue 48.
		/// </summary>
		private (int alpha, int red, int green, int blue) ParseArgbString(string value)
		{
			int a, r, g, b;

			if (value.Length == 7)
			{
				// No alpha, add full abpha
				a = 255;
				r = Convert.ToInt32("0x" + value.Substring(1, 2), 16);
				g = Convert.ToInt32("0x" + value.Substring(3, 2), 16);
				b = Convert.ToInt32("0x" + value.Substring(5, 2), 16);
			}
			else
			{
				a = Convert.ToInt32("0x" + value.Substring(1, 2), 16);
				r = Convert.ToInt32("0x" + value.Substring(3, 2), 16);
				g = Convert.ToInt32("0x" + value.Substring(5, 2), 16);
				b = Convert.ToInt32("0x" + value.Substring(7, 2), 16);
			}

			return (a, r, g, b);
		}

		/// <summary>
		/// Reads FontFamily, FontSize and FontWeight from the element through reflection. A WPF
		/// size of 12 becomes 9 points. Only exactly Bold gives a bold font, and other weights
		/// print regular. A null element or missing property falls back to the defaults.
		/// </summary>
		private Font GetFont(FrameworkElement element, string defaultFontFamily = null, float? defaultFontSize = null)
		{
			Type t = element?.GetType();
			PropertyInfo fontFamilyProperty = t?.GetProperty("FontFamily", BindingFlags.Instance | BindingFlags.Public);
			string fontFamily = fontFamilyProperty != null ? fontFamilyProperty.GetValue(element).ToString() : defaultFontFamily ?? this.DefaultFontFamily;
			PropertyInfo fontSizeProperty = t?.GetProperty("FontSize", BindingFlags.Instance | BindingFlags.Public);
			float fontSize = fontSizeProperty != null ? FromScreenToPrintDots((double)fontSizeProperty.GetValue(element)) : defaultFontSize ?? this.DefaultFontSize;
			FontStyle fontStyle = FontStyle.Regular;
			PropertyInfo fontWeight = t?.GetProperty("FontWeight", BindingFlags.Instance | BindingFlags.Public);
			if (fontWeight != null)
			{
				if (((FontWeight)fontWeight.GetValue(element)).Equals(FontWeights.Bold))
				{
					fontStyle = FontStyle.Bold;
				}
			}
			return GetFont(fontFamily, fontSize, fontStyle);
		}


		/// <summary>
		/// Summary items always print at 9 points in the default family, bold only when their
		/// FontWeight is Bold.
		/// </summary>
		private Font GetFont(CustomThemeGridTotalSummaryItemEx item)
		{
			FontStyle fontStyle = item.FontWeight == FontWeights.Bold ? FontStyle.Bold : FontStyle.Regular;
			return GetFont(this.DefaultFontFamily, 9f, fontStyle);
		}

		/// <summary>
		/// Fonts are created once per (name, size, style) and the same instance is returned
		/// afterwards for the whole lifetime of this helper.
		/// </summary>
		private Font GetFont(string fontName, float fontSize, FontStyle fontStyle)
		{
			var fontId = (fontName, fontSize, fontStyle);
			if (!KnownFonts.ContainsKey(fontId))
			{
				var font = new Font(fontName, fontSize, fontStyle);
				this.KnownFonts.Add(fontId, font);
			}
			return this.KnownFonts[fontId];
		}

		/// <summary>
		/// Creates a converter of type T through its parameterless constructor on first use for a
		/// column and returns the cached entry afterwards. It shares KnownConverters with
		/// GetForegroundBrush, so both see entries added by either.
		/// </summary>
		private T GetConverterForColumn<T>(GridColumn column) where T : System.Windows.Data.IValueConverter
		{
			if (!this.KnownConverters.ContainsKey(column))
			{
				var converter = (T)Activator.CreateInstance(typeof(T));
				this.KnownConverters.Add(column, converter);
			}
			return (T)(object)this.KnownConverters[column];
		}
		#endregion

		#region render primitives
		/// <summary>
		/// Draws the left logo, the title centred on HeaderCenter and ending 5 points above the
		/// header's bottom edge, the right logo, and a rule 2 points below the title line.
		/// </summary>
		private void RenderPageHeader(PdfGraphics graphics)
		{
			var currentLogoYPos = this.PageMargins.topMargin + this.HeaderHeight - 5f;
			var brush = (SolidBrush)System.Drawing.Brushes.Black;
			var font = GetFont(this.DefaultFontFamily, this.DefaultFontSize, FontStyle.Regular);

			if (this.BankLogo.image != null)
			{
				graphics.DrawImage(this.BankLogo.image, this.BankLogo.leftLogoRect);
			}
			var format = new PdfStringFormat() { Alignment = PdfStringAlignment.Center };
			SizeF size = graphics.MeasureString(this.DocumentLink.DocumentName, font, format, 72f, 72f);
			currentLogoYPos -= size.Height;
			graphics.DrawString(this.DocumentLink.DocumentName, font, brush, this.HeaderCenter, currentLogoYPos, format);
			currentLogoYPos += size.Height;
			if (this.PCLogo.image != null)
			{
				graphics.DrawImage(this.PCLogo.image, this.PCLogo.rightLogoRect);
			}
			currentLogoYPos += 2f;
			RenderHorizontalRule(graphics, this.GetPen("Black"), currentLogoYPos);
		}

		/// <summary>
		/// Draws a rule FooterHeight − 2 points above the bottom margin and, 3 points below it, the
		/// print date on the left, the user line in the centre and "Seite n von total" on the
		/// right.
		/// </summary>
		private void RenderPageFooter(PdfGraphics graphics, int currentPage)
		{
			var currentYPos = (float)Paper.Height - this.PageMargins.bottomMargin - (this.IsShowPageHeaderAndFooter ? this.FooterHeight - 2f : 0f);
			var leftXPos = this.PageMargins.leftMargin;
			var centerXPos = (float)(Paper.Width / 2);
			var rightXPos = (float)(Paper.Width - this.PageMargins.rightMargin);
			var brush = this.GetBrush("Black");
			var font = this.GetFont(this.DefaultFontFamily, this.DefaultFontSize, FontStyle.Regular);
			RenderHorizontalRule(graphics, this.GetPen("Black"), currentYPos);

			// print date
			currentYPos += 3f;
			graphics.DrawString($"{PrintDate}", font, brush, leftXPos, currentYPos);
			// Print application version, current user name and current company name
			graphics.DrawString($"{PrintUserInformation}", font, brush, centerXPos, currentYPos,
				new PdfStringFormat() { Alignment = PdfStringAlignment.Center });
			// Page number of total pages
			graphics.DrawString($"Seite {currentPage} von {this.TotalPages}", font, brush, rightXPos, currentYPos,
				new PdfStringFormat() { Alignment = PdfStringAlignment.Far });
		}

		/// <summary>
		/// Draws a rule at the Y cursor on every open slice, from each slice's X start to the right
		/// border.
		/// </summary>
		private void RenderHorizontalRule(Pen pen)
		{
			foreach (var ctx in CurrentRenderContexts.renderContexts)
			{
				RenderHorizontalRule(ctx.graphics, pen, ctx.renderStartXPos, this.CurrentRenderContexts.rightPageBorderXPos, this.CurrentRenderContexts.renderStartYPos);
			}
		}

		/// <summary>
		/// Draws from the left margin to the right border stored in CurrentRenderContexts, which is
		/// still set during the header and footer pass.
		/// </summary>
		private void RenderHorizontalRule(PdfGraphics graphics, Pen pen, float yPos)
		{
			RenderHorizontalRule(graphics, pen, this.PageMargins.leftMargin, this.CurrentRenderContexts.rightPageBorderXPos, yPos);
		}

		private void RenderHorizontalRule(PdfGraphics graphics, Pen pen, float x1, float x2, float yPos)
		{
			graphics.DrawLine(pen, x1, yPos, x2, yPos);
		}
		#endregion

		private enum WidthUnit
		{
			Auto,
			Pixel,
			Star
		}
		/// <summary>
		/// A width value plus its unit. The unit defaults to Pixel, and GetColumnWidths(Grid) sets
		/// Star for star-sized Grid columns.
		/// </summary>
		private class WidthData
		{
			public float Value { get; set; }
			public WidthUnit Unit { get; set; } = WidthUnit.Pixel;
		}
		/// <summary>
		/// Layout record for one column. DesiredWidth is the final width in points, DesiredPage the
		/// horizontal slice index, OriginalColumnIndex the index into the source columns and
		/// DesiredColumnIndex the display order.
		/// </summary>
		private class ColumnWidth
		{
			public float DesiredWidth { get; set; }
			public byte DesiredPage { get; set; }
			public int OriginalColumnIndex { get; set; }
			public int DesiredColumnIndex { get; set; }
			public WidthData MinWidth { get; set; } = new WidthData();
			public WidthData MaxWidth { get; set; } = new WidthData();
			public WidthData ContentWidth { get; set; } = new WidthData();
		}
	}
}
