namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Interface for the RibbonGalleryItemViewModel.
    /// </summary>
    public interface IRibbonGalleryItemViewModel : IRibbonButtonViewModel
    {
    }
}
