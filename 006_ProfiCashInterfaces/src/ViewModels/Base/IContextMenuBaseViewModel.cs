namespace ProfiCash.Interfaces.ViewModels.Base
{
    /// <summary>
    /// Entry of a docked view's context menu; the menu binds its caption, icon and command.
    /// </summary>
    public interface IContextMenuBaseViewModel : ICommandViewModel
    {
    }
}
