using System;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Ribbon button: its command runs execute while the button is shown and enabled and
    /// canExecute allows it, so a button hidden by the licence or locked by the user's rights
    /// cannot run from the favourites either.
    /// </summary>
    public class RibbonButtonViewModel : RibbonIconBaseItemViewModel, IRibbonButtonViewModel
    {
        public RibbonButtonViewModel(IRibbonBaseItemViewModel parent,
                                     string caption,
                                     Guid ID,
                                     string glyph,
                                     string largeGlyph,
                                     RibbonItemStyles ribbonStyle,
                                     Action execute,
                                     Func<bool> canExecute,
                                     bool allowDropOnFavorite = false,
                                     string tooltip = null,
                                     string favoriteCaption = null)
            : base(parent, caption, ID, glyph, largeGlyph, ribbonStyle, allowDropOnFavorite, tooltip, favoriteCaption)
        {
            Command = new DelegateCommand(execute, () => IsVisible && IsEnabled && (canExecute?.Invoke() ?? true));
        }

        public ICommand Command { get; }
    }
}
