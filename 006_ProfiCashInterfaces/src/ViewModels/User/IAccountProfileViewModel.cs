/*
 * Dockable view model that is set up through InitFromModel, whose argument t is optional.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.User
{
    public interface IAccountProfileViewModel: IDockingViewModel
    {
        void InitFromModel(string t = "");
    }
}
