/*
 * Backstage entry that acts as a button: it adds an ICommand and an ImageSource glyph to the
 * licensed backstage item.
 */
using System.Windows.Input;
using System.Windows.Media;

using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageButtonViewModel : IRibbonBackstageItemViewModel, ILicensedModuleViewModel
    {
        ICommand Command { get; }
        ImageSource Glyph { get; }
    }
}
