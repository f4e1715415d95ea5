namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Context menu entry that runs a command; shown as a button.
    /// </summary>
    public interface IContextMenuCommandViewModel : IContextMenuBaseViewModel
    {
    }
}
