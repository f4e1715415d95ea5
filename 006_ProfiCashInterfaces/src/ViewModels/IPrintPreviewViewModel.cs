/*
 * Declares a docked print preview over a DevExpress TemplatedLink, initialised from a pointer, a
 * file or an IDocument. PrintLink may be null, and Print defaults directPrintExec to false.
 */
using System;
using DevExpress.Xpf.Printing;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;

namespace ProfiCash.Interfaces.ViewModels;

public interface IPrintPreviewViewModel : IDockingViewModel
{
    TemplatedLink? PrintLink { get; set; }
    void LoadPrintData(TemplatedLink printLink);
    void LoadPrintData();
    void OnInit(IntPtr pDoc, string winTitle);
    void OnInit(string file, string winTitle);
    void OnInit(IDocument document);
    void Print(bool directPrintExec = false);
    string Title { get; }
}
