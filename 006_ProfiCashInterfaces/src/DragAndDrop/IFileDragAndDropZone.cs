/*
 * Bindable model of a file drop area. It holds label and description text, Allowed and IsHovered
 * flags, and a command that takes a StringCollection. It also raises property change
 * notifications.
 */
using System;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Base;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ProfiCash.Interfaces.DragAndDrop
{
    public interface IFileDragAndDropZone
    : IPropertyChangedBase, INotifyPropertyChanged
    {
        String Label { get; set; }

        String Description { get; set; }

        DelegateCommand<StringCollection> Command { get; set; }

        Boolean Allowed { get; set; }

        Boolean IsHovered { get; set; }
    }
}
