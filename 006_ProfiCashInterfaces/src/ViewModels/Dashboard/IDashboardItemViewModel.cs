/*
 * A dashboard tile that can load data and, through DevExpress ISupportServices, host MVVM
 * services. It has a fixed Name and a settable DisplayName, a DevExpress layout Dock position and
 * a WPF Orientation. It offers two caption buttons, A and B, each with its own glyph, command and
 * tooltip. OnClosed is a plain method that callers invoke.
 */
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDashboardItemViewModel : IPropertyChangedBase, ILoadDataViewModel, ISupportServices
    {

        #region Properties
        string Name { get; }
        string DisplayName { get; set; }
        DevExpress.Xpf.LayoutControl.Dock Position { get; set; }
        Orientation Orientation { get; set; }
        DataTemplateSelector CaptionTemplateSelector { get; set; }

        string CaptionButtonAGlyph { get; set; }
        string CaptionButtonBGlyph { get; set; }

        ICommand CaptionButtonACommand { get; set; }
        ICommand CaptionButtonBCommand { get; set; }

        string CaptionButtonATooltip { get; set; }
        string CaptionButtonBTooltip { get; set; }

        void OnClosed();
        #endregion
    }
}
