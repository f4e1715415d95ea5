/*
 * Routes print output either into a PDF preview tab in the main window or into the shared print
 * collection. Each preview is opened through the main window view model with two callbacks and a
 * newly generated GUID string as the last argument. The first callback sets the tab title, and the
 * second loads the document into the view model. The handle-based overloads choose the route from
 * the directPrint flag or from a suffix on the window title.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Caliburn.Micro;

using ProfiCash.Common;
using ProfiCash.Helpers;
using ProfiCash.Helpers.Printing;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Print;

namespace ProfiCash.Helpers
{
    public class PrintPreviewHelper
    {
        public async Task HandlePrintFile(IntPtr pDoc, string winTitle, bool directPrint)
        {
            PrintDocumentCreator documentHelper = new PrintDocumentCreator();
            // When directPrint is set, a preview opens only if the creator reports that the job
            // did not go straight to a printer, so the PDF stream serves as the fallback view.
            MemoryStream mStream = documentHelper.CreatePdf(pDoc, winTitle, directPrint);
            if (directPrint)
            {
                if (!documentHelper.DirectPrintedToPrinter)
                {
                    await IoC.Get<IMainWindowViewModel>()
                        .SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                        {
                            vm.DefaultFileName = documentHelper.DocumentName;
                            vm.DisplayName = DocumentHelper.GetTabTitle(winTitle);
                        }, (vm, exists) =>
                        {
                            vm.LoadData(mStream);
                        }, Guid.NewGuid().ToString());
                }
            }
            else
            {
                // Without directPrint, the raw document handle is queued in the print collection
                // instead of being previewed.
                IPrintCollection PC = IoC.Get<IPrintCollection>();
                PC.Add(new Document(pDoc, winTitle));
            }
        }

        /// <summary>
        /// Shows an already rendered PDF stream in a new preview tab; unlike the first overload, it
        /// sets no default file name.
        /// </summary>
        public async Task HandlePrintFile(MemoryStream mStream, string winTitle)
        {
            await IoC.Get<IMainWindowViewModel>()
                                        .SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                                        {
                                            vm.DisplayName = DocumentHelper.GetTabTitle(winTitle);
                                        }, (vm, exists) =>
                                        {
                                            vm.LoadData(mStream);
                                        }, Guid.NewGuid().ToString());
        }

        public async Task HandlePrintFile(IntPtr pDoc, string winTitle)
        {
            IPrintCollection PC = IoC.Get<IPrintCollection>();
            // Titles ending in the DR$$ marker open a preview that loads from the handle itself; a
            // null winTitle throws here.
            if (winTitle.EndsWith("DR$$"))
            {
                await IoC.Get<IMainWindowViewModel>()
                        .SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                        {
                            vm.DisplayName = DocumentHelper.GetTabTitle(winTitle);
                        }, (vm, exists) =>
                        {
                            vm.LoadData(pDoc, winTitle, false);
                        }, Guid.NewGuid().ToString());
            }
            else
            {
                PC.Add(new Document(pDoc, winTitle));
            }
        }

        public async Task ShowPrintFile(MemoryStream mStream, string winTitle, bool directPrint)
        {
            await IoC.Get<IMainWindowViewModel>()
                                     .SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                                     {
                                         vm.DisplayName = DocumentHelper.GetTabTitle(winTitle);
                                     }, (vm, exists) =>
                                     {
                                         vm.LoadData(mStream);
                                     }, Guid.NewGuid().ToString());
        }
    }
}
