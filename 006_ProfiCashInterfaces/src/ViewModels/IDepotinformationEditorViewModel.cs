/*
 * Specialises the generic editor for IDepotinformationItemViewModel items over
 * Models.IDepotinformation and adds a parameterless CheckForAccounts call.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IDepotinformationEditorViewModel : IBaseEditorViewModel<IDepotinformationItemViewModel, Models.IDepotinformation>
    {
        void CheckForAccounts();
    }
}
