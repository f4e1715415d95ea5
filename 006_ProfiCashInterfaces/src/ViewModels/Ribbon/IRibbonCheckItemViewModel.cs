/*
 * Ribbon icon item with an ICommand and a settable IsChecked state.
 */
using System.Windows.Input;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonCheckItemViewModel : IRibbonIconBaseItemViewModel
    {
        ICommand Command { get; }
        bool IsChecked { get; set; }
    }
}
