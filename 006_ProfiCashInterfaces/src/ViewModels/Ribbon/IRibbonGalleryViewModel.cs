namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Interface for the RibbonGalleryViewModel.
    /// </summary>
    public interface IRibbonGalleryViewModel : IRibbonIconBaseItemViewModel, IRibbonItemWithChildrenViewModel
    {
    }
}
