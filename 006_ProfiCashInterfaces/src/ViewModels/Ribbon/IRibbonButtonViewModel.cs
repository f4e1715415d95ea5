/*
 * Ribbon icon item that carries an ICommand.
 */
using System.Windows.Input;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonButtonViewModel : IRibbonIconBaseItemViewModel
    {
        ICommand Command { get; }
    }
}
