/*
 * Lets a view model drive a DevExpress table view it cannot see directly: editing rows in the edit
 * form, inserting a new row from a template view model, expanding and collapsing master rows, and
 * printing the grid into a preview. The View dependency property is the one shared state, and
 * every operation works on whatever view is bound there. Printing temporarily removes unselected
 * rows from the grid's source list, builds a composite print link, and puts the rows back after
 * the document is built. The name of the calling class decides which of two preview view models
 * shows the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.Properties;
using DevExpress.Mvvm.UI;
using Settings = ProfiCash.Properties.Settings;

namespace ProfiCash.Behaviors
{
    public class GridControlService : ServiceBase, IGridControlService
    {
        /// <summary>
        /// Registered as a dependency property so the table view can be bound in XAML; the null
        /// default is why most methods first check View.
        /// </summary>
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(TableView), typeof(GridControlService), new PropertyMetadata(null));
        public TableView View
        {
            get { return (TableView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }
        /// <summary>
        /// Carries the template view model from NewRow to View_AddingNewRow, and only for the
        /// length of one AddNewRow call.
        /// </summary>
        private IViewModelBase newItemViewModel;

        public void EditRow(IViewModelBase itemViewModel)
        {
            if (View == null || View.DataControl == null || itemViewModel == null)
                return;

            // Selected and current item are set before the form opens, so ShowEditForm edits this
            // item and not whatever row was focused before.
            View.DataControl.SelectedItem = itemViewModel;
            View.DataControl.CurrentItem = itemViewModel;

            View.ShowEditForm();
        }

        public void CancelRow()
        {
            if (View == null)
                return;

            // The pending edit is cancelled before the form is hidden, so hiding the form cannot
            // keep half-entered values.
            View.CancelRowEdit();
            View.HideEditForm();
        }

        public void CommitRow()
        {
            if (View == null)
                return;

            // Values are committed first and the form closed afterwards; closing first could drop
            // the edits.
            View.CommitEditing();
            View.CloseEditForm();
        }

        public void NewRow<T>(T templateViewModel) where T : IViewModelBase
        {
            if (View == null)
                return;

            // Any row edit still open is dropped first, so the new row does not compete with an
            // unfinished one.
            CancelRow();

            // The handler is attached only around AddNewRow, so rows added any other way do not
            // receive the template.
            View.AddingNewRow += View_AddingNewRow;
            newItemViewModel = templateViewModel;
            View.AddNewRow();
            View.AddingNewRow -= View_AddingNewRow;
            View.ShowEditForm();
        }

        /// <summary>
        /// Hands the stored template to the grid as the new row object, then clears the field so a
        /// later add cannot reuse it.
        /// </summary>
        private void View_AddingNewRow(object sender, AddingNewEventArgs e)
        {
            e.NewObject = newItemViewModel;
            newItemViewModel = null;
        }

        public void PrintGrid(Func<TemplatedLink, TemplatedLink> setupFunc, bool showModal = false)
        {
            // With two or more selected rows only the selection is printed; with zero or one the
            // whole grid is printed, apart from the case below.
            View.PrintSelectedRowsOnly = View.Grid.SelectedItems.Count > 1;

            if (View.Grid.SelectedItems.Count == 1)
            {
                // One selected row is printed alone as well when the runtime type name of the
                // SelectedItems collection contains the full name of
                // ITransactionVolumeItemViewModel.
                if (View.Grid.SelectedItems.GetType().FullName.Contains(typeof(ITransactionVolumeItemViewModel).FullName))
                    View.PrintSelectedRowsOnly = true;
            }

            // Stays empty unless only the selection is printed, and RestoreOldGridDataIfFiltered
            // uses an empty dictionary to mean nothing needs restoring.
            Dictionary<object, bool> prePrintItems = new Dictionary<object, bool>();
            if (View.PrintSelectedRowsOnly)
            {
                GridControl g = View.Grid;
                System.Collections.IList gridDataList = (System.Collections.IList)g.ItemsSource;
                foreach (var it in gridDataList)
                {
                    // Records every source item in its original order with its selection state, so
                    // both can be rebuilt; an item that appears twice in the source list makes Add
                    // throw.
                    prePrintItems.Add(it, g.SelectedItems.Contains(it));
                }

                // Loops over the dictionary, not over gridDataList, so removing from the list does
                // not change the sequence being looped over. Example: items A, B, C with A and C
                // selected leave only A and C in the list.
                foreach (var it in prePrintItems.Where(x => x.Value == false).Select(x => x.Key))
                {
                    gridDataList.Remove(it);
                }
            }
            
            List<TemplatedLink> links = new List<TemplatedLink>();
            // A caption row stating the active filter is printed above the grid, but only while
            // filtering is enabled and the filter panel has text.
            if (View.Grid.IsFilterEnabled && !string.IsNullOrEmpty(View.FilterPanelText))
            {
                SimpleLink filterStringLink = new SimpleLink(ResourceHelper.GetResource<DataTemplate>("GridFilterStringPrintTemplate"), 1);
                filterStringLink.CreateDetail += (s, e) =>
                {
                    SimpleLink l = (SimpleLink)s;
                    // The caption is given the usable page width so the template can stretch
                    // across the whole printed page.
                    e.Data = new
                    {
                        Caption = string.Format(Captions.PrintTemplate_FilteredByCaption, View.FilterPanelText),
                        Width = l.PrintingSystem.PageSettings.UsablePageSizeInPixels.Width
                    };
                };
                links.Add(filterStringLink);
            }
            links.Add(new PrintableControlLink(View));
            CompositeLink composite = new CompositeLink(links);
            // The caller can wrap or replace the composite link, for example to set a document
            // name; a null setupFunc prints the composite as it is.
            TemplatedLink finalLink = setupFunc != null ? setupFunc(composite) : composite;

            // The removed rows come back only once the print document has been built, because
            // building it still reads the shortened list.
            finalLink.CreateDocumentFinished += (sender, e) =>
            {
                RestoreOldGridDataIfFiltered(prePrintItems);
            };

            // The text-file path restores the rows at once and returns, so no preview tab is
            // opened.
            if (PrintTextFileHelper.ShowAsTextFile())
            {
                PrintTextFileHelper.OpenTextFileInEditor(View.Grid, finalLink.DocumentName);
                RestoreOldGridDataIfFiltered(prePrintItems);
                return;
            }
            
            // When no further tab may be opened, nothing is shown and the rows are restored
            // directly.
            if (TabLimitHelper.CanDisplayTab)
            {
                var sTabTitle = finalLink.DocumentName;

                // Some link templates should be preloaded for coherent printing
                Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates = new Dictionary<DataTemplate, FrameworkElement>();
                bool preEval = true;
                // Frame 1 is the method that called PrintGrid, and the switch matches only the
                // simple name of its declaring type.
                StackFrame sf = new StackTrace().GetFrame(1);
                var arr = sf.GetMethod().DeclaringType;
                switch (arr.Name)
                {
                    case "AccountListViewModel":
                    case "AccountPreviewViewModel":
                    case "CategoryEditorViewModel":
                    case "CurrencyEditorViewModel":
                    case "EndToEndEditorViewModel":
                    case "AssignmentCriteriaEditorViewModel":
                    case "TransactionVolumeDetailsViewModel":
                    case "BalanceOverviewViewModel":
                    case "BankEditorViewModel":
                    case "NoteEditorViewModel":
                    case "CountryEditorViewModel":
                    case "DueOrdersGridViewModel":
                    case "PurposeEditorViewModel":
                    case "DepotinformationEditorViewModel":
                    case "RequestToPayStatusGridViewModel":
                    case "ExchangeRateEditorViewModel":
                    case "ForeignPayerViewModel":
                    case "ForeignHistoricalOrderGridViewModel":
                    case "ForeignOrderGroupViewModel":
                    case "ForeignOrdersGridViewModel":
                    case "HistoricalOrderGridViewModel":
                    case "ImputedOrderGridViewModel":
                    case "OrderGroupEditorViewModel":
                    case "PaymentOrderGridViewModel":
                    case "RemitteeAndPayerViewModel":
                    case "RequestToPayGridViewModel":
                    case "ManualAccountEntriesViewModel":
                    case "RequestToPayGridBaseViewModel":
                    case "TransactionVolumeAllAccountsMainViewModel":
                    case "TransactionVolumeBaseViewModel":
                    case "TransactionVolumeMainBaseViewModel":
                    case "RequestToPayHistoryGridViewModel":
                    case "RequestToPayRequestGridViewModel":
                    case "RequestToPayRequestGridBaseViewModel":

                        // The listed callers get preloaded templates and the PDF preview view
                        // model; every other caller keeps preEval true and gets
                        // IPrintPreviewViewModel.
                        preEval = false;
                        break;
                    default:
                        break;
                }

                if (!preEval)
                {
                    // Fills evaluatedTemplates, which LoadData then receives together with the
                    // selected-only flag.
                    TemplateEvaluator.PreLoadTemplates(finalLink as CompositeLink, ref evaluatedTemplates);
                }
                    

                // Modal printing shows the preview as a dialog; otherwise a preview tab is added
                // and selected in the main window.
                if (showModal)
                {
                    if (preEval)
                    {
                        var pdfVm = IoC.Get<IPrintPreviewViewModel>();
                        pdfVm.DisplayName = sTabTitle;
                        pdfVm.LoadPrintData(finalLink);
                        IoC.Get<IMainWindowViewModel>().ShowDialog(string.Format(
                            Captions.PrintPreviewTitleCaption, pdfVm.DisplayName),
                            pdfVm, "PrintPreviewDialog");
                    }
                    else
                    {
                        IPdfPrintPreviewViewModel vm = IoC.Get<IPdfPrintPreviewViewModel>();
                        vm.DisplayName = sTabTitle;
                        vm.TemplatedLink = finalLink;
                        vm.LoadData(finalLink, evaluatedTemplates, View.PrintSelectedRowsOnly);
                        IoC.Get<IMainWindowViewModel>().ShowDialog(string.Format(
                            Captions.PrintPreviewTitleCaption, vm.DisplayName),
                            vm, "PrintPreviewDialog");
                    }
                    
                }
                else
                {
                    if (preEval)
                    {
                        IoC.Get<IMainWindowViewModel>().SelectAndAddViewModelIfNotExists<IPrintPreviewViewModel>(
                            vm => vm.DisplayName = TabLimitHelper.GetTabTitle(null, sTabTitle),
                            (vm, exists) =>
                            {
                                vm.LoadPrintData(finalLink);
                            }, Guid.NewGuid().ToString());
                    }
                    else
                    {
                        IoC.Get<IMainWindowViewModel>().SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(
                            vm =>
                            {
                                vm.DisplayName = sTabTitle;
                                vm.TemplatedLink = finalLink;
                            },
                            (vm, exists) =>
                            {
                                vm.LoadData(finalLink, evaluatedTemplates, View.PrintSelectedRowsOnly);
                            }, Guid.NewGuid().ToString());
                    }
                }
            }
            else
            {
                // With no tab allowed no document is built, so the handler attached above would
                // not restore the rows; they are restored here.
                RestoreOldGridDataIfFiltered(prePrintItems);
            }
        }

        /// <summary>
        /// Clears the source list and selection, then re-adds every recorded item in its original
        /// order and reselects those marked true. Example: {A:true, B:false, C:true} gives A, B, C
        /// again with A and C selected. A second call with the same dictionary produces the same
        /// result.
        /// </summary>
        private void RestoreOldGridDataIfFiltered(Dictionary<object, bool> prePrintItems)
        {
            if (prePrintItems.Count > 0)
            {
                GridControl g = View.Grid;
                System.Collections.IList gridDataList = (System.Collections.IList)g.ItemsSource;
                gridDataList.Clear();
                g.SelectedItems.Clear();
                foreach (var it in prePrintItems)
                {
                    gridDataList.Add(it.Key);
                    if (it.Value)
                    {
                        g.SelectedItems.Add(it.Key);
                    }
                }
            }
        }

        public void BeginEdit()
        {
            // Suspends grid updates until the matching EndEdit, so calls must come in pairs; both
            // methods require View to be set.
            View.Grid.BeginDataUpdate();
        }

        public void EndEdit()
        {
            View.Grid.EndDataUpdate();
        }

        public void ExpandRow<T>(T itemViewModel) where T : IMasterRowViewModel
        {
            if (itemViewModel != null)
            {
                // FindRow turns the view model into the grid's row handle; IsExpanded is then set
                // so the view model agrees with the grid.
                View.Grid.ExpandMasterRow(View.Grid.FindRow(itemViewModel), null);
                itemViewModel.IsExpanded = true;
            }
        }
        public void CollapseRow<T>(T itemViewModel) where T: IMasterRowViewModel
        {
            if (itemViewModel != null)
            {
                // Mirrors ExpandRow: the row is collapsed by its handle and the view model's
                // IsExpanded is cleared.
                View.Grid.CollapseMasterRow(View.Grid.FindRow(itemViewModel), null);
                itemViewModel.IsExpanded = false;
            }
        }

        public void ExpandAllMasterRows()
        {
            // Does nothing when no view is bound or its grid is a plain GridControl rather than
            // GridControlEx.
            if (View?.Grid is GridControlEx grid)
            {
                grid.ExpandAllMasterRows();
            }
        }

        public void CollapseAllMasterRows()
        {
            if (View?.Grid is GridControlEx grid)
            {
                grid.CollapseAllMasterRows();
            }
        }
    }
}
