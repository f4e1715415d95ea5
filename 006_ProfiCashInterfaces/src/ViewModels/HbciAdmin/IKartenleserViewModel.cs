using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the KartenleserViewModel.
    /// </summary>
    public interface IKartenleserViewModel : IPropertyChangedBase
    {
    }
}
