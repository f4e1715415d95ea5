/*
 * Builds a PDF into a MemoryStream from either an IDocument or a native pointer with window title;
 * printDirect defaults to false.
 */
using System;
using System.IO;

namespace ProfiCash.Interfaces.ViewModels.Print
{
    public interface IPrintDocumentCreator
    {
        MemoryStream CreatePdf(IDocument document, Boolean printDirect = false);

        MemoryStream CreatePdf(IntPtr pDoc, String winTitle, Boolean printDirect = false);
    }
}
