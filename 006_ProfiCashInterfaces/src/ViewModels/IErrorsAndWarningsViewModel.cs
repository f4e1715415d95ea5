/*
 * Contract for a docking view that collects errors and warnings, each given as a context and a
 * text, and can show them modally.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IErrorsAndWarningsViewModel : IDockingViewModel
    {
        void ShowModal();
        void AddError(string context, string text);
        void AddWarning(string context, string text);
        bool IsEmpty();
        bool HasErrors();
        void Clear();
    }
}
