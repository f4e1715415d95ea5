/*
 * Save, undo and refresh each have a Can check. Save takes closeAfterSave and returns a bool, and
 * Saved notifies listeners.
 */
using System;
using System.Windows.Input;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    public interface ISaveViewModel
    {
        ICommand SaveCommand { get; }
        event EventHandler Saved;

        void Undo();

        void Refresh();

        bool Save(bool closeAfterSave);

        bool CanUndo();

        bool CanRefresh();

        bool CanSave();
    }
}
