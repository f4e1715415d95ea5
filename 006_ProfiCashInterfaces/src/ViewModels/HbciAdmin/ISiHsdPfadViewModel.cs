using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the SiHsdPfadViewModel.
    /// </summary>
    public interface ISiHsdPfadViewModel : IPropertyChangedBase
    {
    }
}
