/*
 * Declares a docked print preview selection that Init fills synchronously from a list of IDocument
 * items, with a settable page status string.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;

namespace ProfiCash.Interfaces.ViewModels;

public interface IPrintPreviewSelectionViewModel : IDockingViewModel
{
    void Init(List<IDocument> printPreviewViewModels);
    string PrintPageStatus { get; set; }
}
