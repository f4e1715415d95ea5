/*
 * Declares three CreatePdf overloads, each returning the resulting PDF as an in-memory
 * MemoryStream.
 */
using System;
using System.IO;

namespace ProfiCash.Interfaces.ViewModels.Print
{
    public interface IPrintKontrollListHelper
    {
        /// <summary>
        /// This overload takes the document as a raw pointer plus a window title, not as an
        /// IDocument.
        /// </summary>
        MemoryStream CreatePdf(IntPtr pDoc, string winTitle, bool printDirect = false);
        MemoryStream CreatePdf(IDocument document, bool printDirect = false);
        MemoryStream CreatePdf(IDocument document, object settings);
    }
}
