using System;
using System.Windows.Input;
using System.Windows.Media;
using ProfiCash.Common;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Backstage entry that runs a main window method and closes the backstage menu.
    /// </summary>
    public class RibbonBackstageButtonViewModel : RibbonBackstageItemViewModel, IRibbonBackstageButtonViewModel
    {
        private readonly string glyphPath;
        private ImageSource glyph;

        public RibbonBackstageButtonViewModel(string caption, Guid ID, Action execute, Func<bool> canExecute, string glyph = null)
        {
            Caption = caption;
            this.ID = ID;
            glyphPath = glyph;
            // A locked entry cannot run, even when it is reached without the backstage view.
            Command = new DelegateCommand(execute, () => IsEnabled && (canExecute?.Invoke() ?? true));
        }

        public ICommand Command { get; }

        public ImageSource Glyph => glyph ?? (glyph = ImageHelper.Instance.GetImageSource(glyphPath));
    }
}
