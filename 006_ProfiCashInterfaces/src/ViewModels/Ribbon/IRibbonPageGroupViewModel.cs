/*
 * Ribbon group contract: a glyph and an observable list of ribbon items, between a page's Groups
 * and the individual items.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonPageGroupViewModel : IRibbonBaseItemViewModel, ILicensedModuleViewModel
    {
        ImageSource Glyph { get; }
        ObservableCollection<IRibbonItemViewModel> Items { get; }
    }
}
