/*
 * Lists documents gathered for printing and lets the user open one in a PDF preview tab or print
 * the selected ones in sequence while the print status is shown. LoadData fills PrintDocumentList,
 * and the print command works on SelectedPrintDocuments. ExecutePrintCommand renders each document
 * on a worker task through PrintDocumentCreator. That class reports progress through
 * PrintPageCallback, and a document that is not sent straight to the printer opens in a preview
 * dialog. The print loop, the cancel command and ConfirmClose share isPrinting and stopPrinting. A
 * listener on the global change registry keeps PrinterName in step with the saved printer setting
 * until the view is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Helpers.Printing;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    using Caliburn.Micro;
    using DevExpress.Xpf.Grid;

    using Application = System.Windows.Application;


    [IoCRegistration(typeof(IPrintDocumentSelectionViewModel), IoCInstantiationType.Transient)]
    public class PrintDocumentSelectionViewModel : DockingViewModel, IPrintDocumentSelectionViewModel
    {

        private ObservableRangeCollection<PrintDocumentItem> printDocumentList;

        private string printerName = "";

        private string printPageStatus="";

        private PrintDocumentItem selectedPrintDocument;
        /// <summary>
        /// Holds the multi-selection that the print loop works through; CanExecutePrintCommand
        /// requires it to be non-empty.
        /// </summary>
        private ObservableRangeCollection<PrintDocumentItem> selectedPrintDocuments;

        
        private bool showLoadingPanel;

        public ObservableRangeCollection<PrintDocumentItem> PrintDocumentList => printDocumentList ?? (printDocumentList = new ObservableRangeCollection<PrintDocumentItem>());

        /// <summary>
        /// The setter raises no change notification. Opening a document and printing a single one
        /// both read this field.
        /// </summary>
        public PrintDocumentItem SelectedPrintDocument
        {
            get => selectedPrintDocument;
            set
            {
                selectedPrintDocument = value;
            }
        }

        public ObservableRangeCollection<PrintDocumentItem> SelectedPrintDocuments => selectedPrintDocuments ?? (selectedPrintDocuments = new ObservableRangeCollection<PrintDocumentItem>());

        public bool ShowLoadingPanel
        {
            get => showLoadingPanel;
            set => Set(ref showLoadingPanel, value);
        }

        /// <summary>
        /// Bindings only pick up changes because ExecutePrintCommand raises this property's
        /// notification each time isPrinting changes.
        /// </summary>
        public string CancelCommandLabel => isPrinting ? Captions.PrintExport_PrintCancel : Captions.PrintExport_Close;
        /// <summary>
        /// Turns off selection while a print run is in progress.
        /// </summary>
        public bool SelectionMode => !isPrinting;


        /// <summary>
        /// Each access builds a new command instance.
        /// </summary>
        public ICommand PrintDocCommand => new DelegateCommand(ExecutePrintCommand, CanExecutePrintCommand);

        /// <summary>
        /// The double-click event arguments are ignored; the command always opens
        /// SelectedPrintDocument.
        /// </summary>
        public ICommand OpenCommand => new DelegateCommand<RowDoubleClickEventArgs>(e=>OpenDocumentCommand(), e=>true);

        public ICommand CloseCommand => new DelegateCommand(() => ClosePageCommand(), () => true);


        /// <summary>
        /// A fresh Guid gives every instance its own identity.
        /// </summary>
        public PrintDocumentSelectionViewModel() : base(Guid.NewGuid(), Captions.PrintDocumentSelection_Title)
        {
            printDocumentList = new ObservableRangeCollection<PrintDocumentItem>();
            isPrinting = false;
            // An empty saved setting makes the PrinterName setter fall back to the default print
            // queue.
            this.PrinterName = Settings.Default.PrinterSettingsControlList;
            notify = IoC.Get<IGlobalChangeNotifyRegistry>();
            // The listener registered here is removed only in ConfirmClose.
            notify.AddListener(this.PrinterSettingChanged, "PrinterSettings");
        }

        public string PrinterName
        {
            // Standarddrucker setzen, falls nicht angegeben
            get { return printerName; }
            set
            {
                // A null or empty value is replaced by the full name of the local default print
                // queue.
                printerName = String.IsNullOrEmpty(value) ? LocalPrintServer.GetDefaultPrintQueue().FullName : value;
                RaisePropertyChanged(() => PrinterName);
            }
        }

        public string PrintPageStatus
        {
            get { return printPageStatus; }
            set
            {
                printPageStatus = value;
                RaisePropertyChanged(() => PrintPageStatus);
            }
        }

        /// <summary>
        /// Appends one item per document and numbers the items from 1 in list order, so three
        /// documents get Ids 1, 2 and 3. Each item gets a new TabId that later keys its preview
        /// tab. Protocol files show their return text as the title. The work is synchronous, so the
        /// returned task is already completed.
        /// </summary>
        public Task LoadData(List<IDocument> collectedPrintPreviewModels)
        {
            var tabCounter = 1;
            foreach (var document in collectedPrintPreviewModels)
            {
                PrintDocumentList.Add(new PrintDocumentItem
                {
                    Id = tabCounter,
                    TabId = Guid.NewGuid().ToString(),
                    Title = (document.IsProtocolFile ? document.PtkReturnText : document.DocumentName),
                    TabTitle = (document.DocumentTitle),
                    document = document
                });

                tabCounter++;
            }
            return Task.CompletedTask;
        }

        public Task AbortLoading()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// Does nothing when no document is selected. The tab is keyed by the item's TabId, and the
        /// second callback loads the document only when its flag is true.
        /// </summary>
        protected void OpenDocumentCommand()
        {
            if (selectedPrintDocument != null)
            {

                Application.Current.Dispatcher.Invoke(() =>
                {
                    IoC.Get<IMainWindowViewModel>().SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                    {
                        vm.DisplayName = TabLimitHelper.GetTabTitle(null, selectedPrintDocument.TabTitle);
                    }
                    , (vm, opened) =>
                    {
                        if (opened)
                        {
                            vm.LoadData(selectedPrintDocument.document);
                        }
                    }, selectedPrintDocument.TabId);

                });


            }
        }

        /// <summary>
        /// Renders the selected document; if it was not printed directly, it opens the document in
        /// a preview tab instead.
        /// </summary>
        protected void PrintDocumentCommand()
        {
            // auswahl des Dokuments

            if (selectedPrintDocument != null)
            {
                var printDocumentHelper = new PrintDocumentCreator();
                var mStream = printDocumentHelper.CreatePdf(selectedPrintDocument.document, true);
                if (!printDocumentHelper.DirectPrintedToPrinter)
                {
                    OpenDocumentCommand();
                }
            }
        }
        /// <summary>
        /// While printing, this only sets the stop flag. The print loop checks that flag before
        /// each document, so the document in progress still finishes.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            if (isPrinting)
            {
                stopPrinting = true; // übernimmt Stoppen
            }
            else
            {
                Close();
            }
        }


        /// <summary>
        /// A page of -1 marks a finished document and shows "(gestoppt)" or "(fertig)". Otherwise
        /// it shows the page progress, for example "Dokument 2 von 3: Seite 4 von 10". It returns 0
        /// in every case, so stopping is never signalled through the return value.
        /// </summary>
        public int PrintPageCallback(int page = -1, int pages = -1)
        {
            string aFinish = "";
            if (page == -1)
            {
                // Dokument fertig bearbeitet
                aFinish = (stopPrinting ? "(gestoppt)" : "(fertig)");
                PrintPageStatus = (PrintPageStatus =
                    String.Format("Druckstatus: Dokument {0} von {1} {2}", docNumber, docCount, aFinish));
            }
            else
            {
                aFinish = (stopPrinting ? "(wird anschließend gestoppt)" : "");
                PrintPageStatus = String.Format("Druckstatus: Dokument {0} von {1}: Seite {2} von {3} {4}",
                    docNumber, docCount, page, pages, aFinish);
            }

            return 0; // alles ok, weiterdrucken
        }

        #region ExecutePrintCommand
        /// <summary>
        /// Disabled during a run and when nothing is selected.
        /// </summary>
        protected override bool CanExecutePrintCommand()
        {
            return !isPrinting && SelectedPrintDocuments.Count > 0;
        }

        protected override async void ExecutePrintCommand()
        {

            // The flags and notifications are set before the first await, so the UI switches to
            // cancel mode at once.
            isPrinting = true;
            stopPrinting = false;
            RaisePropertyChanged(() => CancelCommandLabel);
            RaisePropertyChanged(() => SelectionMode);

            // The document count is fixed at the start; the status text uses it together with
            // docNumber.
            docCount = SelectedPrintDocuments.Count;
            docNumber = 0;
            try
            {
            // Iterates over a copy, so changes to the selection during the awaits cannot disturb
            // the enumeration.
            foreach (var printDocItem in new List<PrintDocumentItem>(SelectedPrintDocuments))
            {
                if (stopPrinting)
                {
                    break;
                }

                docNumber++;
                MemoryStream mStream = null;

                PrintDocumentCreator printDocumentHelper = null;

                // PDF creation runs off the UI thread, so PrintPageCallback is invoked from that
                // worker.
                await Task.Run(() =>
                {
                    printDocumentHelper = new PrintDocumentCreator() {PrintPageCallback = PrintPageCallback};

                    mStream = printDocumentHelper.CreatePdf(printDocItem.document, true);
                });
                if (printDocumentHelper != null)
                {
                    if (!printDocumentHelper.DirectPrintedToPrinter)
                    {
                        if (mStream != null)
                        {
                            var vm = IoC.Get<IPdfPrintPreviewViewModel>();

                            vm.DefaultFileName = printDocItem.document.DocumentName;
                            vm.DisplayName = printDocItem.document.DocumentName;

                            await vm.LoadData(mStream);
                            // The title set before loading is shortened by TabLimitHelper before
                            // the dialog is shown.
                            vm.DisplayName = TabLimitHelper.GetTabTitle(null, vm.DisplayName);
                            IoC.Get<IMainWindowViewModel>().ShowDialog(vm.DisplayName, vm, "PrintPreviewDialog");
                        }

                    }
                }

            }
            }
            catch (Exception ex)
            {
                // Any exception ends the run; the remaining documents are skipped and the message
                // is shown.
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(ex.Message, Captions.PrintDocumentSelection_Title, MessageBoxButton.OK, MessageBoxImage.Error,
                     MessageBoxResult.OK);
            }
            finally
            {
                // Resets the printing state on success, stop or error alike, so the commands
                // become available again.
                isPrinting = false;
                RaisePropertyChanged(() => CancelCommandLabel);
                RaisePropertyChanged(() => SelectionMode);
            }

            // Writes the final status after the reset. For example, stopping after the second of
            // three documents shows "Dokument 2 von 3 (gestoppt)".
            PrintPageCallback();

            

            
        }

        #endregion

        protected void ClosePageCommand()
        {
            Close();
        }

        /// <summary>
        /// Refuses to close during a run. Otherwise it unregisters the listener added in the
        /// constructor.
        /// </summary>
        public override bool ConfirmClose()
        {
            if (isPrinting) return false;

            notify.RemoveListener(this.PrinterSettingChanged, "PrinterSettings");
            return true;
        }


        private bool isPrinting;
        private bool stopPrinting;
        private int docCount;
        private int docNumber;
        private IGlobalChangeNotifyRegistry notify;

        /// <summary>
        /// Reacts only to the "PrinterSettings" hint and reloads the printer name from the saved
        /// setting.
        /// </summary>
        private void PrinterSettingChanged(object sender, ChangeArgs e)
        {
            if (e.Hint == "PrinterSettings")
            {
                this.PrinterName = Settings.Default.PrinterSettingsControlList;
            }
        }
    }
}
