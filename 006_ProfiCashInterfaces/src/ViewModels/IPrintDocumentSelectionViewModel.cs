/*
 * Declares a docked print document selection that loads a list of IDocument items asynchronously
 * through LoadData.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;

namespace ProfiCash.Interfaces.ViewModels;

public interface IPrintDocumentSelectionViewModel : IDockingViewModel
{
    Task LoadData(List<IDocument> collectedPrintPreviewModels);
}
