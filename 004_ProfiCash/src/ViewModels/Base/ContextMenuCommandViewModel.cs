/*
 * Context menu entry that pairs a caption and an icon with the command it runs. All three are set
 * once in the constructor and exposed through get-only properties.
 */
#region Imports

using ProfiCash.Interfaces.ViewModels.Base;
using System.Windows.Input;
using System.Windows.Media;

#endregion // Imports

namespace ProfiCash.ViewModels.Base
{
    public class ContextMenuCommandViewModel : PropertyChangedBase, IContextMenuCommandViewModel
    {
        #region Constructors

        public ContextMenuCommandViewModel(string caption, ICommand command, ImageSource icon)
        {
            Caption = caption;
            Command = command;
            Icon = icon;
        }

        #endregion // Constructors


        #region Properties

        public string Caption { get; }

        public ICommand Command { get; }

        public ImageSource Icon { get; }

        #endregion // Properties
    }
}
