/*
 * Dockable PDF preview with four LoadData overloads: a native document pointer with window title,
 * an IDocument, a DevExpress TemplatedLink with evaluated templates, or a ready MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Printing;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Print
{
    public interface IPdfPrintPreviewViewModel : IDockingViewModel
    {
        String              DefaultFileName { get; set; }
        TemplatedLink       TemplatedLink { get; set; }
        MemoryStream        PdfMemoryStream { get; set; }

        Task LoadData(IntPtr pDoc, String winTitle, Boolean printDirectly);
        Task LoadData(IDocument pDoc);

        /// <summary>
        /// selectedRowsOnly defaults to true, so a caller that leaves it out gets the true path.
        /// </summary>
        Task LoadData(TemplatedLink finalLink, Dictionary<DataTemplate, FrameworkElement> evaluatedTemplates, Boolean selectedRowsOnly = true);
        Task LoadData(MemoryStream memoryStream);
    }
}
