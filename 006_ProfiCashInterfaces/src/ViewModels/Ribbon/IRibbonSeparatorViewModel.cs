namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    /// <summary>
    /// Separator between ribbon entries.
    /// </summary>
    public interface IRibbonSeparatorViewModel : IRibbonBaseItemViewModel
    {
    }
}
