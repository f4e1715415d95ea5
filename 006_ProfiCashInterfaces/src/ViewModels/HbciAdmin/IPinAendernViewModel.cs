using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the PinAendernViewModel.
    /// </summary>
    public interface IPinAendernViewModel : IPropertyChangedBase
    {
    }
}
