namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Ribbon button with a drop-down list of child entries.
    /// </summary>
    public interface IRibbonSplitButtonViewModel : IRibbonButtonViewModel, IRibbonItemWithChildrenViewModel
    {
    }
}
