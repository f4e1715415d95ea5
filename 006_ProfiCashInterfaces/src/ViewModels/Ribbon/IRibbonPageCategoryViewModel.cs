/*
 * Ribbon category contract: a colored, selectable, licensed container holding an observable list
 * of ribbon pages, with context-sensitive and default flags.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonPageCategoryViewModel : IRibbonBaseItemViewModel, ILicensedModuleViewModel
    {
        Color Color { get; }
        bool IsSelected { get; set; }
        ObservableCollection<IRibbonPageViewModel> Pages { get; }
        /// <summary>
        /// IRibbonViewModel has a separate AddOrUpdateContextSensitiveCategory method for
        /// categories of this kind.
        /// </summary>
        bool IsContextSensitive { get; }
        bool IsDefault { get; }
    }
}
