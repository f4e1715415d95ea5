namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Interface for the RibbonGalleryItemGroupViewModel.
    /// </summary>
    public interface IRibbonGalleryItemGroupViewModel : IRibbonBaseItemViewModel, IRibbonItemWithChildrenViewModel
    {
    }
}
