/*
 * Lists printable documents in a one-column grid and either opens the single selected one or
 * prints all selected ones. OK and a row double-click open the selected item as a text file or in
 * a PDF preview dialog, subject to the open-tab limit. Print walks a snapshot of the selection.
 * Each PDF is built on a worker thread, progress is reported through PrintPageCallback, and a
 * preview opens for each document that was not sent straight to the printer. While printing runs,
 * Cancel and window closing only set a stop flag. That flag is checked before each document, so
 * the current one always finishes.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Common.Extensions;
using ProfiCash.Helpers.Printing;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Print;
using IColumnInfo = ProfiCash.Interfaces.Common.IColumnInfo;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IPrintPreviewSelectionViewModel), IoCInstantiationType.InstancePerDependency)]
    public class PrintPreviewSelectionViewModel : DockingViewModel, IPrintPreviewSelectionViewModel
    {
        #region Memberfields
        /// <summary>
        /// Progress text for the view. It is rewritten by PrintPageCallback during and after
        /// printing.
        /// </summary>
        private string printPageStatus = string.Empty;
        private ObservableRangeCollection<IDocument> items;
        private IDocument selectedItem;
        private ObservableRangeCollection<IDocument> selectedItems;
        private ICommand rowDoubleClickCommand;
        private ICommand itemsSourceChangedCommand;
        /// <summary>
        /// Protected, so derived view models can supply their own column set.
        /// </summary>
        protected ObservableCollection<IColumnInfo> columns;
        private bool isPrinting;
        /// <summary>
        /// Set by Cancel or a close attempt during printing. It is read before each document and in
        /// the status text.
        /// </summary>
        private bool stopPrinting;
        private int docCount;
        private int docNumber;
        #endregion 

        #region Properties
        public ObservableRangeCollection<IDocument> Items
        {
            get
            {
                return items ?? (items = new ObservableRangeCollection<IDocument>());
            }
        }

        public IDocument SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                this.RaisePropertyChanged(() => SelectedItem);
            }
        }

        public ObservableRangeCollection<IDocument> SelectedItems
        {
            get
            {
                return selectedItems ?? (selectedItems = new ObservableRangeCollection<IDocument>());
            }
        }

        public ObservableCollection<IColumnInfo> Columns
        {
            get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); }
        }

        public ICommand RowDoubleClickCommand
        {
            get
            {
                // A double-click runs the same path as OK.
                return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(ExecuteOkCommand));
            }
        }

        public ICommand ItemsSourceChangedCommand
        {
            get
            {
                // Each time the grid's item source changes, the first item becomes the selected
                // one. An empty list gives null.
                return itemsSourceChangedCommand
                       ?? (itemsSourceChangedCommand = new DelegateCommand(() => SelectedItem = Items.FirstOrDefault()));
            }
        } 
        #endregion

        public PrintPreviewSelectionViewModel()
            : base(Guid.NewGuid(), Captions.PrintSelection_Caption, Dock.Client, System.Windows.Controls.Orientation.Horizontal)
        {
        }
        /// <summary>
        /// Columns are rebuilt before the documents are added, so repeated calls reset the columns
        /// but append to Items.
        /// </summary>
        public void Init(List<IDocument> printPreviewViewModels)
        {
            InitColumns();
            Items.AddRange(printPreviewViewModels);
        }

        private void InitColumns()
        {
            Columns.Clear();
            // One read-only column, sorted ascending by document name, takes the full star width
            // with a 60-pixel minimum.
            Columns.Add(new ColumnInfo
            {
                FieldName = "DocumentName",
                Header = Captions.PrintSelection_DocumentTitle,
                SortIndex = 0,
                SortOrder = ColumnSortOrder.Ascending,
                ReadOnly = true,
                EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                Width = new GridColumnWidth(1, GridColumnUnitType.Star),
                MinWidth = 60,
            });
        }
        
        protected override void ExecuteOkCommand()
        {


            // In text mode the selected item must be the concrete Document type, or the cast
            // throws.
            if (PrintTextFileHelper.ShowAsTextFile())
            {
                var doc = (Document)SelectedItem;
                PrintTextFileHelper.OpenTextFileInEditor(doc);
            }

            else
            {
                // When no further tab may be opened, the user is told and no preview is created.
                if (!TabLimitHelper.CanDisplayTab)
                {
                       var main = IoC.Get<IMainWindowViewModel>();
                    main.ShowMessageBox(Captions.FK_OtherOpenedViews, Captions.FK_OtherOpenedViewsTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk,
                         MessageBoxResult.OK);
                    return;
                }
                var printPreviewViewModel = IoC.Get<IPdfPrintPreviewViewModel>();
                printPreviewViewModel.LoadData(SelectedItem);
                // The preview's name is passed through the tab-limit helper before the dialog is
                // shown under that name.
                printPreviewViewModel.DisplayName = TabLimitHelper.GetTabTitle(null, printPreviewViewModel.DisplayName);
                IoC.Get<IMainWindowViewModel>().ShowDialog(printPreviewViewModel.DisplayName, printPreviewViewModel, "PrintPreviewDialog");
            }
        }

        protected override bool CanExecuteOkCommand()
        {
            // Opening works only for exactly one selection while nothing is printing.
            return
                !isPrinting && SelectedItems.Count == 1;
        }

        protected override void ExecuteCancelCommand()
        {
            // During printing, Cancel only requests a stop and leaves the dialog open.
            if (isPrinting)
            {
                stopPrinting = true;
            }
            else
            {
                Close();
            }
        }

        public override bool ConfirmClose()
        {
            if (isPrinting)
            {
                // Returning false keeps the window open until printing ends, and sets the stop
                // flag like Cancel does.
                stopPrinting = true;
                return false;
            }

            return base.ConfirmClose();
        }

        public string CancelCommandLabel
        {
            get
            {
                // The button reads "cancel" while printing and "close" otherwise. Printing raises
                // a change for it at start and end.
                return isPrinting ? Captions.CancelCaption : Captions.CloseCaption;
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
        /// A page of -1 marks the final status after the loop. For example, document 2 of 3 stopped
        /// gives "Druckstatus: Dokument 2 von 3 (gestoppt)". During a run, page 4 of 7 gives
        /// "Druckstatus: Dokument 2 von 3: Seite 4 von 7 ", plus a note when a stop is pending. The
        /// method always returns 0.
        /// </summary>
        public int PrintPageCallback(int page = -1, int pages = -1)
        {
            string stopInfo = "";
            if (page == -1)
            {
                stopInfo = stopPrinting ? "(gestoppt)" : "(fertig)";
                // The property is assigned twice by a chained assignment, so the change event
                // fires twice with the same text.
                PrintPageStatus =
                    PrintPageStatus =
                        $"Druckstatus: Dokument {docNumber} von {docCount} {stopInfo}";
            }
            else
            {
                stopInfo = stopPrinting ? "(wird anschließend gestoppt)" : "";
                PrintPageStatus = $"Druckstatus: Dokument {docNumber} von {docCount}: Seite {page} von {pages} {stopInfo}";
            }
            return 0;
        }

        protected override async void ExecutePrintCommand()
        {
            // The flags and the button label are set before the first await, so the commands and
            // Cancel see the running state at once.
            isPrinting = true;
            stopPrinting = false;
            RaisePropertyChanged(() => CancelCommandLabel);

            docCount = SelectedItems.Count;
            docNumber = 0;
            try
            {
            // Iterates a copy, so changing the grid selection during the awaits does not change
            // the set being printed.
            foreach (var doc in SelectedItems.ToList())
            {
                if (stopPrinting)
                    break;
                docNumber++;
                MemoryStream mStream = null;
                PrintDocumentCreator printDocumentHelper = null;

                // PDF creation runs on a worker thread, and the callback is wired before CreatePdf
                // so page progress reaches the status text.
                await Task.Run(() =>
                {
                    printDocumentHelper = new PrintDocumentCreator();
                    printDocumentHelper.PrintPageCallback = PrintPageCallback;
                    mStream = printDocumentHelper.CreatePdf(doc, true);
                }).ConfigureAwait(true);

                // A preview opens only when the helper produced a stream and did not send the
                // document straight to the printer.
                if (printDocumentHelper != null && !printDocumentHelper.DirectPrintedToPrinter && mStream != null)
                {
                    var vm = IoC.Get<IPdfPrintPreviewViewModel>();
                    vm.DefaultFileName = doc.DocumentName;
                    vm.DisplayName = doc.DocumentName;
                    await vm.LoadData(mStream);

                    vm.DisplayName = TabLimitHelper.GetTabTitle(null, vm.DisplayName);
                    Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowDialog(vm.DisplayName, vm, "PrintPreviewDialog");
                }
            }

            }
            catch (Exception ex)
            {
                // Any exception ends the whole run. The remaining documents are skipped and the
                // message is shown.
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(ex.Message, Captions.PrintSelection_Caption, MessageBoxButton.OK, MessageBoxImage.Error,
                     MessageBoxResult.OK);
            }
            finally
            {
            // The finally block always resets the state and writes the final status line, whether
            // the run finished, stopped or failed.
            isPrinting = false;
            RaisePropertyChanged(() => CancelCommandLabel);
            PrintPageCallback();
            }
        }

        protected override bool CanExecutePrintCommand()
        {
            // Printing needs at least one selected document and no run in progress.
            return !isPrinting && SelectedItems.Count > 0;
        }
    }
}
