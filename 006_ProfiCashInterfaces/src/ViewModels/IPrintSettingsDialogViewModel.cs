/*
 * Declares a print settings dialog with an InitPrinters setup call.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IPrintSettingsDialogViewModel : IDialogViewModel
{
    void InitPrinters();
}
