namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Marker of a context menu entry that is shown as a separator.
    /// </summary>
    public interface IContextMenuSeparatorViewModel
    {
    }
}
