/*
 * Shows a generated PDF in a docked preview tab and lets the user change the page setup, export or
 * e-mail the document. One of four LoadData overloads fills PdfMemoryStream on a background task,
 * from a native document pointer, an IDocument, a printable TemplatedLink or a ready stream, while
 * IsLoading gates the commands. Page setup, export and send work only through TemplatedLink,
 * except PDF, which is written straight from the in-memory stream. Before the export dialog opens,
 * reflection edits library view models and a process-wide enum cache to hide one export mode.
 * Closing a protocol of more than ten pages first runs a native delete step, which postpones the
 * close until it finishes.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Printing.Native.Lines;
using DevExpress.Xpf.Printing.PreviewControl;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraPrinting.Native;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Helpers.Printing;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;
using ProfiCash.Views.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels.Print
{
    /// <summary>
    /// Transient registration, so each resolve through the container yields a fresh preview with
    /// its own stream, flags and close state.
    /// </summary>
    [IoCRegistration(typeof(IPdfPrintPreviewViewModel), IoCInstantiationType.Transient)]
    public class PdfPrintPreviewViewModel : DockingViewModel, IPdfPrintPreviewViewModel
    {

        /// <summary>
        /// Backing field for IsLoading; the constructor sets it to false, so the commands are
        /// enabled until a LoadData overload starts.
        /// </summary>
        private bool isLoading;
        public string LoadingText => "Dokument wird geladen ...";

        /// <summary>
        /// The LoadData overloads set this from inside Task.Run, so the change notification is
        /// raised on a background thread. CanExport, CanSend and CanPageSetup all return false
        /// while it is true.
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            set
            {
                isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Stored by the TemplatedLink overload of LoadData and read again by ShowPageSetup, so a
        /// re-render after a page setup change keeps the earlier choice of printing only selected
        /// grid rows.
        /// </summary>
        private bool PrintSelectedRowsOnly { get; set; }

        private string defaultFileName;

        /// <summary>
        /// Name offered in the PDF save dialog. It is derived from the document or link name and
        /// has no extension and no invalid file name characters.
        /// </summary>
        public string DefaultFileName
        {
            get => defaultFileName;
            set
            {
                defaultFileName = value;

                // Colons become dots before the extension logic runs, so a colon can end up as the
                // last dot and be treated as an extension separator below.
                defaultFileName = defaultFileName?.Replace(":", ".");

                // Puffer, wenn die letzten Zeichen mit einem Punkt abschließen
                if (!string.IsNullOrEmpty(defaultFileName) && defaultFileName.Split('.').Last().Length > 4)
                {
                    // A last dot-separated segment longer than four characters is not taken as an
                    // extension. The added dot makes GetFileNameWithoutExtension strip only that
                    // empty tail. Example: "Auszug.Kontenliste" becomes "Auszug.Kontenliste." and
                    // then "Auszug.Kontenliste".
                    defaultFileName += ".";
                }
                else if (defaultFileName != null && defaultFileName.EndsWith(")")) // Damit der "(1).pdf" als extension bestehen bleibt
                {
                    // Example: "Konto.X(1)" has a last segment of four characters, so the first
                    // branch is skipped. With the added dot the result stays "Konto.X(1)"; without
                    // it the result would be "Konto".
                    defaultFileName += ".";
                }

                // Any short trailing segment is removed here. Example: "Protokoll-ABC.pdf" becomes
                // "Protokoll-ABC", and "Liste 1:2" becomes "Liste 1.2" and then "Liste 1".
                defaultFileName = Path.GetFileNameWithoutExtension(defaultFileName);
                defaultFileName = RemoveInvalidChars(defaultFileName);

                RaisePropertyChanged(() => DefaultFileName);
            }
        }

        /// <summary>
        /// Page count from the last render; DeleteProtocolFile compares it with ten.
        /// </summary>
        private int pageCount;
        /// <summary>
        /// Set when the window title passed to the pointer overload of LoadData ends with ".PTK".
        /// The check is case-sensitive. It chooses the protocol file name and the delete-on-close
        /// step.
        /// </summary>
        private bool isProtocolFile;
        /// <summary>
        /// Raw window title from the pointer overload. It is later passed to the native delete call
        /// as a C string.
        /// </summary>
        private string docTitle;
        /// <summary>
        /// Printable source for page setup and for every export format other than PDF. When it is
        /// null, only PDF export and send are possible.
        /// </summary>
        public TemplatedLink TemplatedLink { get; set; }
        /// <summary>
        /// Set after the first warm-up XLS export in Export or Send, so that export to memory runs
        /// at most once per preview instance.
        /// </summary>
        private bool IsExcelExported { get; set; }

        private MemoryStream pdfMemoryStream;
        /// <summary>
        /// Starts false. ConfirmClose uses it to run DeleteProtocolFile once before the base close
        /// logic is reached.
        /// </summary>
        private bool canClose;

        public MemoryStream PdfMemoryStream
        {
            get => pdfMemoryStream;
            set
            {
                pdfMemoryStream = value;
                RaisePropertyChanged(() => PdfMemoryStream);
            }
        }

        private ICommand pdfViewerCtrlPageSetupDialogShowingCommand;

        /// <summary>
        /// Created lazily on first access and then cached, so the view binds to one command
        /// instance.
        /// </summary>
        public ICommand PdfViewerCtrlPageSetupDialogShowingCommand =>
            pdfViewerCtrlPageSetupDialogShowingCommand ?? (pdfViewerCtrlPageSetupDialogShowingCommand =
                new DelegateCommand<PageSetupDialogShowingEventArgs>((PdfViewerCtrlPageSetupDialogShowing)));

        private ICommand pageSetupCommand;

        /// <summary>
        /// Enabled only when a TemplatedLink exists and no load is running. PDFs loaded from a
        /// pointer, an IDocument or a raw stream therefore cannot be reconfigured.
        /// </summary>
        public ICommand PageSetupCommand => pageSetupCommand ?? (pageSetupCommand =
            new DelegateCommand(() => ShowPageSetup(), () => CanPageSetup()));

        private bool CanPageSetup()
        {
            return TemplatedLink != null && !IsLoading;
        }

        /// <summary>
        /// PDF can be exported as soon as the rendered stream exists, even without a link. Every
        /// other format, and PDF as well, is allowed whenever TemplatedLink is set. Nothing is
        /// allowed while loading.
        /// </summary>
        private bool CanExport(ExportFormat format)
        {
            if (IsLoading)
            {
                return false;
            }
            if (format == ExportFormat.Pdf && PdfMemoryStream != null)
            {
                return true;
            }
            if (TemplatedLink != null)
            {
                return true;
            }

            return false;
        }

        private ICommand exportToCommand;

        /// <summary>
        /// The format comes in as the command parameter, and the same parameter feeds CanExport.
        /// </summary>
        public ICommand ExportToCommand => exportToCommand ?? (exportToCommand =
            new DelegateCommand<ExportFormat>(delegate (ExportFormat format) { Export(format); }, CanExport));

        private ICommand sendAsCommand;

        public ICommand SendAsCommand => sendAsCommand ?? (sendAsCommand =
            new DelegateCommand<ExportFormat>(delegate (ExportFormat format) { Send(format); }, CanSend));

        /// <summary>
        /// Uses the same rule as CanExport, so send and export are enabled and disabled together.
        /// </summary>
        private bool CanSend(ExportFormat format)
        {
            if (IsLoading)
            {
                return false;
            }
            if (format == ExportFormat.Pdf && PdfMemoryStream != null)
            {
                return true;
            }
            if (TemplatedLink != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The export and send dialogs offer only the format that was chosen; every other format is
        /// hidden.
        /// </summary>
        private static IEnumerable<ExportFormat> GetHiddenFormatsForExport(ExportFormat format)
        {
            return Enum.GetValues(typeof(ExportFormat)).Cast<ExportFormat>().Where(f => f != format);
        }

        /// <summary>
        /// Marks the viewer's page setup event as handled after putting the printer name from the
        /// user settings into it.
        /// </summary>
        private void PdfViewerCtrlPageSetupDialogShowing(PageSetupDialogShowingEventArgs e)
        {
            e.PrinterSettings.Settings.PrinterName = Settings.Default.PrinterSettingsControlList;
            e.Handled = true;
        }

        /// <summary>
        /// Every preview gets a new Guid as its docking identity. It is registered with
        /// TabLimitHelper here and unregistered in OnClosed, so these two calls must stay paired.
        /// </summary>
        public PdfPrintPreviewViewModel() : base(Guid.NewGuid(), "PDF Preview", DevExpress.Xpf.LayoutControl.Dock.Client,
            Orientation.Horizontal)
        {
            isLoading = false;
            TabLimitHelper.RegisterTab(this);
        }

        /// <summary>
        /// Lädt die PDF als Hintergrund-Task
        /// </summary>
        /// <param name="pDoc">Den DLL-Pointer</param>
        /// <param name="winTitle">Titelzeile im PDF</param>
        public Task LoadData(IntPtr pDoc, string winTitle, bool printDirectly)
        {
            // Remembered before the background task starts, so later close handling can use them
            // even if rendering fails.
            this.isProtocolFile = winTitle.EndsWith(".PTK");
            this.docTitle = winTitle;
            // Rendering runs on the thread pool. The returned task finishes once the stream, the
            // file name and the page count are set. A caller must await it before relying on
            // pageCount.
            return Task.Run(() =>
            {
                IsLoading = true;

                PrintDocumentCreator printDocumentCreator = new PrintDocumentCreator();

                PdfMemoryStream = printDocumentCreator.CreatePdf(pDoc, winTitle, false);
                if (isProtocolFile)
                {
                    // Example: a title of "ABC.PTK" gives "Protokoll-ABC.pdf", and the
                    // DefaultFileName setter turns that into "Protokoll-ABC".
                    DefaultFileName = "Protokoll-" + Path.GetFileNameWithoutExtension(this.docTitle) + ".pdf";
                }
                else
                {
                    DefaultFileName = printDocumentCreator.DocumentName;
                }
                IsLoading = false;
                this.pageCount = printDocumentCreator.PageCount;
            });
        }


        /// <summary>
        /// Lädt die PDF als Hintergrund-Task
        /// </summary>
        /// <param name="pDoc">Das Dokument</param>
        public Task LoadData(IDocument pDoc)
        {
            // This overload sets neither pageCount nor isProtocolFile, so closing such a preview
            // never runs the protocol delete step.
            return Task.Run(() =>
            {
                IsLoading = true;

                PrintDocumentCreator printDocumentCreator = new PrintDocumentCreator();

                PdfMemoryStream = printDocumentCreator.CreatePdf(pDoc, false);
                DefaultFileName = pDoc.DocumentName;
                IsLoading = false;
            });
        }

        /// <summary>
        /// Lädt die PDF als Hintergrund-Task
        /// </summary>
        /// <param name="finalLink">Der Druck-Link</param>
        /// <param name="evaluatedTemplates">Die vorgeladenen Templates</param>
        /// <param name="selectedRowsOnly">Nur die ausgewählten Zeilen drucken</param>
        public Task LoadData(TemplatedLink finalLink, Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates,
            bool selectedRowsOnly = true)
        {
            return Task.Run(() =>
            {
                // Stored first, so ShowPageSetup can later re-render with the same selection mode.
                // ShowPageSetup calls this overload again after margins, orientation or paper
                // change.
                this.PrintSelectedRowsOnly = selectedRowsOnly;
                IsLoading = true;

                PrintGridCreator printGridCreator = new PrintGridCreator();

                // Setting the stream raises PropertyChanged, which the bound viewer reacts to;
                // pageCount is taken from the creator after rendering.
                PdfMemoryStream = printGridCreator.CreatePdf(finalLink, evaluatedTemplates, false);
                IsLoading = false;
                this.pageCount = printGridCreator.PageCount;
                DefaultFileName = finalLink.DocumentName;
            });
        }

        /// <summary>
        /// Uses the caller's stream as it is: nothing is rendered or renamed, and the page count
        /// stays unchanged.
        /// </summary>
        public Task LoadData(MemoryStream memoryStream)
        {
            return Task.Run(() =>
            {
                IsLoading = true;

                PdfMemoryStream = memoryStream;
                IsLoading = false;
            });
        }

        /// <summary>
        /// First call: DeleteProtocolFile sets canClose to true before its first await. If no
        /// delete is needed, this returns true at once. If a delete starts, canClose is false again
        /// and the close is refused. The background step later sets canClose and calls Close, which
        /// comes back here and goes on to the base check.
        /// </summary>
        public override bool ConfirmClose()
        {
            if (!this.canClose)
            {
                DeleteProtocolFile();
                return canClose;
            }

            return base.ConfirmClose();
        }

        public override void OnClosed()
        {
            base.OnClosed();
            // Balances the RegisterTab call in the constructor.
            TabLimitHelper.UnregisterTab(this);
        }

        /// <summary>
        /// Runs synchronously up to its first await, which is why ConfirmClose can read canClose
        /// right after calling it. Only protocol files longer than ten pages take the native delete
        /// path; everything else leaves canClose true.
        /// </summary>
        private async void DeleteProtocolFile()
        {
            this.canClose = true;
            if (pdfMemoryStream == null)
            {
                return;
            }

            if (isProtocolFile && this.pageCount > 10)
            {
                var filename = this.docTitle;
                // Refuses the current close until the native call below has finished.
                this.canClose = false;
                await Task.Run(() =>
                {
                    BackendHelper backendHelper = new BackendHelper(this, "");

                    // Answers every backend callback with "0:". For "open_dlg_128" it first shows
                    // a modal dialog on the UI thread, filled from the callback text, before
                    // returning.
                    backendHelper.RegisterCustomCallback((s, t) =>
                    {
                        if (s == "open_dlg_128")
                        {
                            InvokeOnUiThread(() =>
                            {
                                using IAsk128DialogViewModel ask128DialogViewModel = IoC.Get<IAsk128DialogViewModel>();

                                ask128DialogViewModel.InitFromModel(t);

                                IoC.Get<IMainWindowViewModel>()?.ShowDialog("Protokoll löschen bis", ask128DialogViewModel);
                            });
                        }
                        return "0:";
                    });

                    CDatabaseNative cDatabaseNative = new CDatabaseNative();
                    // The title is converted before the delegate runs, and the converted value is
                    // captured for the native call.
                    var filenameCString = filename.AsCString();
                    backendHelper.CallBackend(999, delegate (CDatabaseNative db, IntPtr win)
                    {
                        cDatabaseNative.del_ptk_bis_pc12(win, filenameCString);
                    }, "", false);
                    // Disposed before the close is allowed again, so no backend callback can
                    // arrive after the window is gone.
                    backendHelper.Dispose();

                    this.canClose = true;
                    InvokeOnUiThread(() =>
                    {
                        // Runs on the UI thread. It starts a new close, which now passes
                        // ConfirmClose because canClose is true.
                        Close();
                    });

                });
            }
        }

        private void ShowPageSetup()
        {
            // The dialog edits a view model built from the link's current page settings, with
            // millimeters as the unit.
            PageSetupViewModel model = ViewModelSource.Create(() => new PageSetupViewModel(TemplatedLink.PrintingSystem.PageSettings, GraphicsUnit.Millimeter));
            bool result = false;

            Window ownerForm = System.Windows.Application.Current.MainWindow;

            // Shows the library's page setup view as a modal dialog, centered on the main window
            // and styled with the document viewer theme resources. result is true only when the
            // dialog returned OK.
            AssignableServiceHelper2<MainWindow, DialogService>.DoServiceAction(ownerForm, new DialogService
            {
                DialogStyle = (Style)System.Windows.Application.Current.FindResource(new NewDocumentViewerThemeKeyExtension
                {
                    ResourceKey = NewDocumentViewerThemeKeys.DialogStyle
                }),
                DialogWindowStartupLocation = WindowStartupLocation.CenterOwner,
                ViewTemplate = (DataTemplate)System.Windows.Application.Current.FindResource(new NewDocumentViewerThemeKeyExtension
                {
                    ResourceKey = NewDocumentViewerThemeKeys.PageSetupDialogService
                })
            }, delegate (DialogService svc)
            {
                result = DevExpress.Mvvm.DialogServiceExtensions.ShowDialog(svc, DevExpress.Mvvm.MessageButton.OKCancel, PrintingLocalizer.GetString(PrintingStringId.PageSetupDlg_Title), model) == DevExpress.Mvvm.MessageResult.OK;
            });
            // Cancel leaves the link and the rendered PDF as they are. After OK, each setting is
            // compared with the link, and only a real difference leads to a re-render.
            if (result)
            {
                bool isChanged = false;
                MarginsF marginsF = new MarginsF();
                if (model.Landscape != TemplatedLink.Landscape)
                {
                    TemplatedLink.Landscape = model.Landscape;
                    isChanged = true;
                }
                // Dialog margins are scaled by 3.94 and truncated before they are compared with
                // the link's integer margins. Example: 25 becomes 98.5 and then 98. Values that
                // truncate to the same integers count as unchanged.
                if ((int)(model.TopMargin * 3.94f) != TemplatedLink.Margins.Top
                    || (int)(model.RightMargin * 3.94f) != TemplatedLink.Margins.Right
                    || (int)(model.BottomMargin * 3.94f) != TemplatedLink.Margins.Bottom
                    || (int)(model.LeftMargin * 3.94f) != TemplatedLink.Margins.Left)
                {
                    // marginsF receives the dialog margins times 12 when the unit is millimeters,
                    // or times 1 otherwise. The link itself gets the 3.94-scaled integers in left,
                    // right, top, bottom order.
                    var factor = model.Unit == GraphicsUnit.Millimeter ? 12f : 1f;
                    marginsF.Top = model.TopMargin * factor;
                    marginsF.Right = model.RightMargin * factor;
                    marginsF.Bottom = model.BottomMargin * factor;
                    marginsF.Left = model.LeftMargin * factor;
                    TemplatedLink.Margins = new System.Drawing.Printing.Margins((int)(model.LeftMargin * 3.94f), (int)(model.RightMargin * 3.94f), (int)(model.TopMargin * 3.94f), (int)(model.BottomMargin * 3.94f));
                    isChanged = true;
                }
                else
                {
                    // When the margins are unchanged, the current page settings margins are
                    // reused, so the Assign call below does not move them.
                    marginsF.Top = TemplatedLink.PrintingSystem.PageSettings.TopMarginF;
                    marginsF.Right = TemplatedLink.PrintingSystem.PageSettings.RightMarginF;
                    marginsF.Bottom = TemplatedLink.PrintingSystem.PageSettings.BottomMarginF;
                    marginsF.Left = TemplatedLink.PrintingSystem.PageSettings.LeftMarginF;
                }

                if (model.PaperKind != TemplatedLink.PaperKind)
                {
                    TemplatedLink.PaperKind = model.PaperKind;
                    isChanged = true;
                }

                // Only when orientation, margins or paper kind actually changed is the page
                // settings object updated and the PDF rebuilt.
                if (isChanged)
                {
                    try
                    {
                        // Any exception thrown while computing the paper size or assigning page
                        // settings is caught here. The re-render below runs anyway, using the link
                        // properties set above.
                        System.Drawing.Size paperSize = PaperSizeCalculator.CalculatePaperSize(model.PaperKind);

                        // The paper size is converted from hundredths of an inch (the unit the
                        // size is taken to be in) to document units before it is assigned.
                        SizeF size = (SizeF)GraphicsUnitConverter.Convert(paperSize, GraphicsDpi.HundredthsOfAnInch, GraphicsDpi.Document);
                        TemplatedLink.PrintingSystem.PageSettings.Assign(marginsF, model.PaperKind, size, model.Landscape);
                    }
                    catch { }

                    var printSelectedRowsOnly = PrintSelectedRowsOnly;
                    Dictionary<TableView, Dictionary<object, bool>> map = null;

                    if (printSelectedRowsOnly)
                    {
                        // Captures selection for each grid and removes unselected rows from the
                        // grids' item sources, so the rebuilt PDF contains only the selected rows.
                        map = this.GetSelectedRows(TemplatedLink);
                    }
                    
                    // Clearing the stream blanks the viewer and makes PDF export unavailable
                    // unless a link exists, until LoadData sets the new stream.
                    this.PdfMemoryStream = null;

                    // Saves the updated page settings before the templates are preloaded, so the
                    // new render starts from them.
                    TemplatedLink.PrintingSystem.PageSettings.SaveSettings();

                    var evaluatedTemplates = new Dictionary<DataTemplate, FrameworkElement>();
                    TemplateEvaluator.PreLoadTemplates(TemplatedLink, ref evaluatedTemplates);

                    if (printSelectedRowsOnly)
                    {
                        // Runs after template preloading and restores grid selection from the
                        // captured map.
                        this.ReselectRowsRecursive(TemplatedLink, map);
                    }

                    // Not awaited; the re-render runs in the background while IsLoading disables
                    // the commands.
                    LoadData(TemplatedLink, evaluatedTemplates, PrintSelectedRowsOnly);
                }
            }
        }

        /// <summary>
        /// Returns a map from each captured TableView to the state of every row in it: true for
        /// selected, false for not. Grids without a selection are not in the map.
        /// </summary>
        private Dictionary<TableView, Dictionary<object, bool>> GetSelectedRows(TemplatedLink templatedLink)
        {
            Dictionary<TableView, Dictionary<object, bool>> map = new Dictionary<TableView, Dictionary<object, bool>>();

            CaptureRecursive(templatedLink, map);
            return map;
        }

        /// <summary>
        /// Recurses through composite links. Only printable control links whose control is a
        /// TableView are handled; any other link kind is ignored.
        /// </summary>
        static void CaptureRecursive(LinkBase link, Dictionary<TableView, Dictionary<object, bool>> map)
        {
            if(link is CompositeLink composite)
            {
                foreach (var item in composite.Links)
                {
                    CaptureRecursive(item, map);
                }

                return;
            }else if (link is PrintableControlLink printableControlLink)
            {
                // Zugriff auf das PrintableControl, das den eigentlichen Inhalt enthält
                var property = link.GetType().GetProperty("PrintableControl", BindingFlags.NonPublic | BindingFlags.Instance);
                var printableControl = (IPrintableControl)property.GetValue(link);

                if (printableControl is TableView tableView)
                {
                    var grid = tableView.Grid;
                    // Grids with no selection are neither filtered nor recorded, so all their rows
                    // are printed.
                    if(grid != null && grid.SelectedItems.Count > 0)
                    {
                        Dictionary<object, bool> selectedItems = new Dictionary<object, bool>();

                        var items = (IList)grid.ItemsSource;
                        foreach (var item in items)
                        {
                            // Keys are the row objects themselves, so an item that appears twice
                            // in ItemsSource makes Add throw.
                            selectedItems.Add(item, grid.SelectedItems.Contains(item));
                        }

                        // Iterates the dictionary rather than the list, so removing from the
                        // ItemsSource here does not disturb the enumeration.
                        foreach (var item in selectedItems.Where(x => !x.Value).Select(x => x.Key))
                        {
                            items.Remove(item);
                        }

                        map[tableView] = selectedItems;
                    }

                    
                }

                return;
            }
        }

        /// <summary>
        /// Counterpart of CaptureRecursive. It walks the same link tree and handles only TableViews
        /// that have an entry in the map.
        /// </summary>
        void ReselectRowsRecursive(LinkBase link, Dictionary<TableView, Dictionary<object, bool>> selectedRows)
        {
            if (link is CompositeLink composite)
            {
                foreach (var item in composite.Links)
                {
                    ReselectRowsRecursive(item, selectedRows);
                }

                return;
            }
            else if (link is PrintableControlLink printableControlLink)
            {
                // Zugriff auf das PrintableControl, das den eigentlichen Inhalt enthält
                var property = link.GetType().GetProperty("PrintableControl", BindingFlags.NonPublic | BindingFlags.Instance);
                var printableControl = (IPrintableControl)property.GetValue(link);

                if (printableControl is TableView tableView)
                {
                    var grid = tableView.Grid;
                    if (grid != null && selectedRows.ContainsKey(tableView))
                    {
                        var collection = selectedRows[tableView];

                        // Setze alle gespeicherten Elemente als ausgewählt
                        var items = (IList)grid.ItemsSource;
                        // The source is rebuilt from the map in its stored order, adding back and
                        // selecting only the rows marked true.
                        items.Clear();
                        grid.SelectedItems.Clear();

                        foreach (var item in collection)
                        {
                            if (item.Value)
                            {
                                items.Add(item.Key);
                                
                                grid.SelectedItems.Add(item.Key);
                            }
                        }


                    }

                }

                return;
            }
        }

        /// <summary>
        /// With a link: show the library export options dialog limited to one format. Without a
        /// link: show a plain PDF save dialog. In both cases ExecuteExport then writes the file,
        /// and with a link the file can be opened afterwards.
        /// </summary>
        private void Export(ExportFormat format)
        {
            if (CanExport(format))
            {
                bool doExport = false;
                ExportOptionsViewModel model = null;
                string path = null;
                if (TemplatedLink != null)
                {
                    IEnumerable<ExportFormat> hiddenFormatsForExport2 = GetHiddenFormatsForExport(format);
                    // Before the first dialog of this instance, the link is exported once to an
                    // in-memory XLS stream under a wait cursor. The cursor changes go through the
                    // dispatcher.
                    if (IsExcelExported == false)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                        });
                        ExportOptionsViewModel expModel = ExportOptionsViewModel.Create(TemplatedLink.PrintingSystem, ExportFormat.Xls, hiddenFormatsForExport2);
                        MemoryStream excel_stream = new MemoryStream();
                        TemplatedLink.ExportToXls(excel_stream, expModel.ExportOptions as XlsExportOptions);
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mouse.OverrideCursor = null;
                        });
                        IsExcelExported = true;
                    }

                    // These three calls edit the process-wide enum info for the XLS, XLSX and base
                    // export mode enums. After the first successful removal, later calls find no
                    // match and change nothing.
                    PatchExportModeEnums(XlsExportMode.SingleFilePageByPage);
                    PatchExportModeEnums(XlsxExportMode.SingleFilePageByPage);
                    PatchExportModeEnums2(typeof(XlsExportMode), "DevExpress.XtraPrinting.ExportModeBase", "SingleFilePageByPage");


                    // The model lists only the chosen format. The calls below strip the
                    // page-by-page mode from the model's available modes and from any combo box
                    // lines it already holds.
                    model = ExportOptionsViewModel.Create(TemplatedLink.PrintingSystem, format,
                        hiddenFormatsForExport2);
                    RemoveExportMode(model, "Xls", XlsExportMode.SingleFilePageByPage);
                    RemoveExportMode(model, "Xlsx", XlsxExportMode.SingleFilePageByPage);

                    if (format == ExportFormat.Xls)
                    {
                        RemoveComboBoxValue(model, XlsExportMode.SingleFilePageByPage);
                    }
                    else if (format == ExportFormat.Xlsx)
                    {
                        RemoveComboBoxValue(model, XlsxExportMode.SingleFilePageByPage);
                    }

                    this.AdjustExportOptions(model, format);

                    Window ownerForm = System.Windows.Application.Current.MainWindow;
                    AssignableServiceHelper2<MainWindow, DialogService>.DoServiceAction(ownerForm, new DialogService
                    {
                        DialogStyle = (Style)System.Windows.Application.Current.FindResource(new NewDocumentViewerThemeKeyExtension
                        {
                            ResourceKey = NewDocumentViewerThemeKeys.DialogStyle
                        }),
                        DialogWindowStartupLocation = WindowStartupLocation.CenterOwner,
                    }, delegate (DialogService svc)
                    {
                        svc.ViewTemplate = (DataTemplate)System.Windows.Application.Current.FindResource(new NewDocumentViewerThemeKeyExtension
                        {
                            ResourceKey = NewDocumentViewerThemeKeys.ExportOptionsDialog
                        });
                        // The dialog returns the command that closed it; only the model's
                        // SubmitCommand counts as confirming the export.
                        doExport = svc.ShowDialog(model.SubmitCommand, null,
                                       PrintingLocalizer.GetString(PrintingStringId.ExportOptionsDlg_WindowTitle), model) ==
                                   model.SubmitCommand;
                    });
                }
                else
                {
                    string text = "pdf";
                    // Builds a single-entry filter of the form "<localized PDF label>
                    // (*.pdf)|*.pdf", with DefaultFileName as the suggested name.
                    string text2 = PrintingLocalizer.GetString(PrintingStringId.ExportOptionsDlg_Format_Pdf) + " (*" + "." +
                                   text + ")|*" + "." + text;
                    SaveFileDialogService saveFileDialogService = new SaveFileDialogService
                    {
                        DefaultExt = text,
                        DefaultFileName = DefaultFileName,
                        Filter = text2
                    };
                    bool flag = DevExpress.Mvvm.SaveFileDialogServiceExtensions.ShowDialog(saveFileDialogService, (Action<CancelEventArgs>)null, null);
                    if (flag)
                    {
                        path = DevExpress.Mvvm.FileInfoExtensions.GetFullName(((DevExpress.Mvvm.ISaveFileDialogService)saveFileDialogService).File);
                        doExport = true;
                    }
                }

                if (doExport)
                {
                    // The dialog model's format is used when there is one; otherwise the format
                    // from the command parameter. path is non-null only on the save dialog branch.
                    bool flag2 = this.ExecuteExport(model != null ? model.ExportFormat : format, model, path);
                    if (flag2 && model != null)
                    {
                        // Opening the file is only possible on the dialog branch, because the
                        // plain PDF branch has no model to carry the option.
                        if (model.OpenFileAfterExport && File.Exists(model.FileName))
                        {
                            ProcessLaunchHelper.StartProcess(model.FileName, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans option lines whose runtime type name is "ComboBoxPropertyLine" and reads their
        /// non-public Content as a ComboBoxEdit. It removes at most the first item per line whose
        /// Value equals valueToRemove.
        /// </summary>
        private void RemoveComboBoxValue<T>(ExportOptionsViewModelBase model, T valueToRemove)
        {
            foreach (var line in model.ExportOptionLines)
            {
                if (line.GetType().Name == "ComboBoxPropertyLine")
                {
                    var propertyInfo = line.GetType().GetProperty("Content", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    var content = (ComboBoxEdit)propertyInfo.GetValue(line);
                    
                    ComboBoxItemWrapper findItem = null;
                    foreach (ComboBoxItemWrapper item in content.Items)
                    {
                        if (item.Value.Equals(valueToRemove))
                        {
                            findItem = item;
                            break;
                        }
                    }

                    if (findItem != null)
                    {
                        content.Items.Remove(findItem);
                    }
                }
            }
        }

        /// <summary>
        /// Finds AvailableExportModes on the model or on the nearest base type that declares it,
        /// then reads the property named by v from that object. If any step finds nothing, the
        /// method returns without changes.
        /// </summary>
        private void RemoveExportMode<T>(ExportOptionsViewModel model, string v, T valueToRemove) where T : Enum
        {
            Type modelType = model.GetType();

            var propertyInfo =
                modelType.GetProperty("AvailableExportModes",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

            // Fallback: Versuch, über die Basisklasse auf die Property zuzugreifen
            while (propertyInfo == null && modelType != typeof(object))
            {
                modelType = modelType.BaseType;
                propertyInfo = modelType.GetProperty("AvailableExportModes",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
            }

            if (propertyInfo == null)
            {
                // Property wurde nicht gefunden, Abbruch oder Fehlerbehandlung
                return;
            }

            object flags = propertyInfo.GetValue(model);

            if (flags == null)
            {
                // Property ist null, Abbruch oder Rückgabe eines Standardwerts
                return;
            }

            var flagsType = flags.GetType();
            var xlsProperty = flagsType.GetProperty(v, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

            if (xlsProperty == null)
            {
                // Property "Xls" wurde nicht gefunden, Abbruch oder Fehlerbehandlung
                return;
            }

            object xlsValue = xlsProperty.GetValue(flags);


            // Only a value that is an IEnumerable of T is filtered. The filtered list is written
            // back only when the property has a setter; otherwise nothing changes.
            if (xlsValue is IEnumerable<T> xlsEnumerable)
            {
                // Entferne die bestimmte Flag aus der Enumerable
                var updatedXls = xlsEnumerable.Where(x => !valueToRemove.Equals(x)).ToList();

                // Setze den aktualisierten Wert zurück in die Property
                if (xlsProperty.CanWrite)
                {
                    xlsProperty.SetValue(flags, updatedXls);
                }
            }
        }
        
        /// <summary>
        /// Reads the static non-public enumTypeCache field of System.Enum and asks it for the info
        /// of T. It then removes valueToRemove from the info's parallel values and names arrays. If
        /// any reflected member is missing, it returns without a change.
        /// </summary>
        private void PatchExportModeEnums<T>(T valueToRemove) where T : Enum
        {
            var enumType = typeof(T);
            var primitiveType = Enum.GetUnderlyingType(enumType);

            var enumClassType = typeof(Enum);
            var cacheField = enumClassType.GetField("enumTypeCache",
                BindingFlags.Static | BindingFlags.NonPublic);

            var enumCacheObject = cacheField?.GetValue(null);

            if (enumCacheObject == null)
            {
                return;
            }

            var enumCacheObjectType = enumCacheObject.GetType();
            var getEnumInfoMethod = enumCacheObjectType.GetMethod("GetEnumInfo", BindingFlags.Instance | BindingFlags.NonPublic);

            var enumValues = getEnumInfoMethod?.Invoke(enumCacheObject, new object[] { enumType });

            if (enumValues == null)
            {
                return;
            }

            var enumValuesType = enumValues.GetType();

            var valuesField = enumValuesType.GetField("values", BindingFlags.Public | BindingFlags.Instance);
            var namesField = enumValuesType.GetField("names", BindingFlags.Public | BindingFlags.Instance);

            var valuesArray = (Array)valuesField?.GetValue(enumValues);
            var namesArray = (string[])namesField?.GetValue(enumValues);

            if (valuesArray == null || namesArray == null)
            {
                return;
            }

            var valuesList = new List<object>(valuesArray.Cast<object>());
            var namesList = new List<string>(namesArray);

            // values and names are parallel arrays, so the same index is removed from both to keep
            // each name paired with its value.
            int index = valuesList.IndexOf(valueToRemove);

            if (index >= 0) // Prüfen, ob der Wert vorhanden ist
            {
                valuesList.RemoveAt(index);
                namesList.RemoveAt(index);

                // The new array is stored in the field before it is filled. The loop then fills
                // that same stored instance with values converted to the enum's underlying type.
                valuesArray = Array.CreateInstance(primitiveType, valuesList.Count);
                valuesField.SetValue(enumValues, valuesArray);
                namesField.SetValue(enumValues, namesList.ToArray());
                for (int i = 0; i < valuesList.Count; i++)
                {
                    valuesArray.SetValue(Convert.ChangeType(valuesList[i], primitiveType), i);
                }
            }
        }

        /// <summary>
        /// Same patch as PatchExportModeEnums, for an enum found by full name in the assembly of
        /// assemblyMember. GetType with throwOnError and Enum.Parse both throw if the type or the
        /// member name cannot be found.
        /// </summary>
        private void PatchExportModeEnums2(Type assemblyMember, string enumName, string enumValue)
        {
            var enumType = assemblyMember.Assembly.GetType(enumName, true);

            var valueToRemove = Enum.Parse(enumType, enumValue);

            var primitiveType = Enum.GetUnderlyingType(enumType);

            var enumClassType = typeof(Enum);
            var cacheField = enumClassType.GetField("enumTypeCache",
                BindingFlags.Static | BindingFlags.NonPublic);

            var enumCacheObject = cacheField?.GetValue(null);

            if (enumCacheObject == null)
            {
                return;
            }

            var enumCacheObjectType = enumCacheObject.GetType();
            var getEnumInfoMethod = enumCacheObjectType.GetMethod("GetEnumInfo", BindingFlags.Instance | BindingFlags.NonPublic);

            var enumValues = getEnumInfoMethod?.Invoke(enumCacheObject, new object[] { enumType });

            if (enumValues == null)
            {
                return;
            }

            var enumValuesType = enumValues.GetType();

            var valuesField = enumValuesType.GetField("values", BindingFlags.Public | BindingFlags.Instance);
            var namesField = enumValuesType.GetField("names", BindingFlags.Public | BindingFlags.Instance);

            var valuesArray = (Array)valuesField?.GetValue(enumValues);
            var namesArray = (string[])namesField?.GetValue(enumValues);

            if (valuesArray == null || namesArray == null)
            {
                return;
            }

            var valuesList = new List<object>(valuesArray.Cast<object>());
            var namesList = new List<string>(namesArray);

            int index = valuesList.IndexOf(valueToRemove);

            if (index >= 0) // Prüfen, ob der Wert vorhanden ist
            {
                valuesList.RemoveAt(index);
                namesList.RemoveAt(index);

                valuesArray = Array.CreateInstance(primitiveType, valuesList.Count);
                valuesField.SetValue(enumValues, valuesArray);
                namesField.SetValue(enumValues, namesList.ToArray());
                for (int i = 0; i < valuesList.Count; i++)
                {
                    valuesArray.SetValue(Convert.ChangeType(valuesList[i], primitiveType), i);
                }
            }
        }

        /// <summary>
        /// Same flow as Export, except that the send options dialog is used and the exported file
        /// is handed to MAPI afterwards. No enum or mode patching is done here.
        /// </summary>
        private void Send(ExportFormat format) { 

            if (CanSend(format))
            {
                bool doExport = false;
                var model = default(SendOptionsViewModel);
                string fileName = null;
                if (TemplatedLink != null)
                {
                    IEnumerable<ExportFormat> hiddenFormatsForExport2 = GetHiddenFormatsForExport(format);

                    // Shares the IsExcelExported flag with Export, so the warm-up export runs once
                    // in total, whichever of the two runs first.
                    if (IsExcelExported == false && TemplatedLink != null)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                        });
                        ExportOptionsViewModel expModel =
                            ExportOptionsViewModel.Create(TemplatedLink.PrintingSystem, ExportFormat.Xls, hiddenFormatsForExport2);
                        MemoryStream excel_stream = new MemoryStream();
                        TemplatedLink.ExportToXls(excel_stream, expModel.ExportOptions as XlsExportOptions);
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            Mouse.OverrideCursor = null;
                        });
                        IsExcelExported = true;
                    }

                    model = SendOptionsViewModel.Create(TemplatedLink.PrintingSystem, format, hiddenFormatsForExport2);
                    
                    this.AdjustExportOptions(model, format);

                    Window ownerForm = System.Windows.Application.Current.MainWindow;
                    AssignableServiceHelper2<MainWindow, DialogService>.DoServiceAction(ownerForm, new DialogService
                    {
                        DialogStyle = (Style)System.Windows.Application.Current.FindResource(new NewDocumentViewerThemeKeyExtension
                        {
                            ResourceKey = NewDocumentViewerThemeKeys.DialogStyle
                        }),
                        DialogWindowStartupLocation = WindowStartupLocation.CenterOwner,
                    }, delegate (DialogService svc)
                    {
                        svc.ViewTemplate = (DataTemplate)System.Windows.Application.Current.FindResource(new NewDocumentViewerThemeKeyExtension
                        {
                            ResourceKey = NewDocumentViewerThemeKeys.SendOptionsDialog
                        });
                        doExport = svc.ShowDialog(model.SubmitCommand, null,
                                       PrintingLocalizer.GetString(PrintingStringId.SendOptionsDlg_WindowTitle), model) ==
                                   model.SubmitCommand;
                    });
                }
                else
                {
                    string text = "pdf";
                    string text2 = PrintingLocalizer.GetString(PrintingStringId.ExportOptionsDlg_Format_Pdf) + " (*" + "." +
                                   text + ")|*" + "." + text;
                    SaveFileDialogService saveFileDialogService = new SaveFileDialogService
                    {
                        DefaultExt = text,
                        DefaultFileName = DefaultFileName,
                        Filter = text2
                    };
                    bool flag = DevExpress.Mvvm.SaveFileDialogServiceExtensions.ShowDialog(saveFileDialogService, (Action<CancelEventArgs>)null, null);
                    if (flag)
                    {
                        fileName = DevExpress.Mvvm.FileInfoExtensions.GetFullName(((DevExpress.Mvvm.ISaveFileDialogService)saveFileDialogService).File);
                        doExport = true;
                    }
                }

                if (doExport)
                {
                    // fileName is set only on the save dialog branch, and the mail attachment
                    // falls back to the model's file name otherwise.
                    bool flag2 = this.ExecuteExport(model != null ? model.ExportFormat : format, model, fileName);

                    if (flag2)
                    {
                        // A new EmailOptions instance supplies the recipient, subject and body, so
                        // only values that this object itself provides reach the mail.
                        EmailOptions emailOptions = new EmailOptions();

                        var recipients = GetRecipients(emailOptions);
                        var subject = GetMailSubject(emailOptions);
                        // An empty body is replaced by a single space.
                        var body = !string.IsNullOrEmpty(emailOptions.Body) ? emailOptions.Body : " ";

                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Runs on the UI thread with IntPtr.Zero as the window handle,
                            // attaching the one exported file.
                            MAPI.SendMail(IntPtr.Zero, new []{fileName ?? model.FileName}, subject, body, recipients);
                        });
                    }
                }
            }
        }
        
        /// <summary>
        /// For PDF, the option lines are replaced with an empty array through the property's
        /// non-public setter, so the dialog shows no options. For XLS and XLSX, it sets single-file
        /// mode, hides grid lines and turns off raw data mode. Other formats keep the library
        /// defaults.
        /// </summary>
        private void AdjustExportOptions(ExportOptionsViewModelBase model, ExportFormat format)
        {
            if (format == ExportFormat.Pdf)
            {
                LineBase[] value = new LineBase[0];
                PropertyInfo propertyInfo = typeof(ExportOptionsViewModelBase).GetProperty("ExportOptionLines");
                Type type = propertyInfo.DeclaringType;
                PropertyInfo property = type.GetProperty(propertyInfo.Name);
                MethodInfo setMethod = property.GetSetMethod(true);
                setMethod.Invoke(model, new object[1] { value });
            }
            else if (format == ExportFormat.Xls)
            {
                ((XlsExportOptions)model.ExportOptions).ExportMode = XlsExportMode.SingleFile;
                ((XlsExportOptions)model.ExportOptions).ShowGridLines = false;
                ((XlsExportOptions)model.ExportOptions).RawDataMode = false;
            }
            else if (format == ExportFormat.Xlsx)
            {
                ((XlsxExportOptions)model.ExportOptions).ExportMode = XlsxExportMode.SingleFile;
                ((XlsxExportOptions)model.ExportOptions).ShowGridLines = false;
                ((XlsxExportOptions)model.ExportOptions).RawDataMode = false;
            }
        }

        /// <summary>
        /// Splitting on every invalid file name character and joining the pieces deletes those
        /// characters. Example: "a?b" gives "ab". Null is passed through as null.
        /// </summary>
        public string RemoveInvalidChars(string filename)
        {
            if (filename == null)
            {
                return null;
            }

            return new string(filename.Split(Path.GetInvalidFileNameChars()).SelectMany(chars => chars).ToArray());
        }

        /// <summary>
        /// Returns true once the switch completes; a format without a case writes nothing and still
        /// returns true. Any exception is caught and reported in a message box and then gives
        /// false. The wait cursor is reset in both cases.
        /// </summary>
        private bool ExecuteExport(ExportFormat format, ExportOptionsViewModelBase model, string path = null)
        {
            bool isExported = false;

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Mouse.OverrideCursor = Cursors.Wait;
            });
            try
            {
                // An explicit path from the save dialog takes precedence over the file name
                // entered in the options dialog.
                string fileName = path ?? model.FileName;
                switch (format)
                {
                    case ExportFormat.Pdf:
                        FileStream fs_pdf = File.Create(fileName);

                        // The stream is rewound before copying, because an earlier copy or read
                        // may have left its position at the end.
                        PdfMemoryStream.Position = 0;
                        PdfMemoryStream.CopyTo(fs_pdf);

                        fs_pdf.Flush();
                        fs_pdf.Close();

                        break;
                    case ExportFormat.Htm:
                        TemplatedLink.ExportToHtml(fileName, model.ExportOptions as HtmlExportOptions);
                        break;
                    case ExportFormat.Rtf:
                        TemplatedLink.ExportToRtf(fileName, model.ExportOptions as RtfExportOptions);
                        break;
                    case ExportFormat.Docx:
                        TemplatedLink.ExportToDocx(fileName, model.ExportOptions as DocxExportOptions);
                        break;
                    case ExportFormat.Xls:
                        TemplatedLink.ExportToXls(fileName, model.ExportOptions as XlsExportOptions);
                        break;
                    case ExportFormat.Xlsx:
                        TemplatedLink.ExportToXlsx(fileName, model.ExportOptions as XlsxExportOptions);
                        break;
                    case ExportFormat.Csv:
                        TemplatedLink.ExportToCsv(fileName, model.ExportOptions as CsvExportOptions);
                        break;
                }
                isExported = true;
            }
            catch
            {
                IMainWindowViewModel mainWindowVM = IoC.Get<IMainWindowViewModel>();
                mainWindowVM.ShowMessageBox(Captions.Print_ExportError, Captions.Print_ExportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Mouse.OverrideCursor = null;
            });

            return isExported;
        }

        /// <summary>
        /// A non-blank subject from the options wins; otherwise the localized default subject is
        /// followed by a space and the printing system's user name.
        /// </summary>
        private string GetMailSubject(EmailOptions emailOptions)
        {
            if (!string.IsNullOrWhiteSpace(emailOptions.Subject))
            {
                return emailOptions.Subject;
            }
            return PreviewLocalizer.GetString(PreviewStringId.SendOptionsDlg_Subject) + " " + PrintingSystemBase.UserName;
        }

        /// <summary>
        /// The primary recipient from the options is always added as the first entry, even when its
        /// fields are empty. Additional recipients are appended after it.
        /// </summary>
        private RecipientCollection GetRecipients(EmailOptions emailOptions)
        {
            RecipientCollection recipientCollection = new RecipientCollection();
            recipientCollection.Add(new Recipient
            {
                Prefix = emailOptions.RecipientAddressPrefix,
                ContactName = emailOptions.RecipientName,
                Address = emailOptions.RecipientAddress
            });
            RecipientCollection recipientCollection2 = recipientCollection;
            if (emailOptions.AdditionalRecipients != null)
            {
                recipientCollection2.AddRange(emailOptions.AdditionalRecipients.ToArray());
            }
            return recipientCollection2;
        }
    }
}
