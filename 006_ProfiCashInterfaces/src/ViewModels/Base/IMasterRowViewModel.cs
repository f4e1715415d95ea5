/*
 * Expandable master row: HasSubItems and IsExpanded are settable, and ExpandedChanged tells
 * listeners.
 */
using System;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    public interface IMasterRowViewModel

    {
        bool HasSubItems { get; set; }
        bool IsExpanded { get; set; }

        event EventHandler ExpandedChanged;
    }
}
