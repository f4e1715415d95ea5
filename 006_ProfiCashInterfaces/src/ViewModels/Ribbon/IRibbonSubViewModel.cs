namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Interface for the RibbonSubViewModel.
    /// </summary>
    public interface IRibbonSubViewModel : IRibbonIconBaseItemViewModel, IRibbonItemWithChildrenViewModel
    {
    }
}
