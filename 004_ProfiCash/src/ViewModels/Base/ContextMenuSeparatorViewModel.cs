/*
 * Separator entry in a context menu list; it holds no data.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.ViewModels.Base
{
    public class ContextMenuSeparatorViewModel : IContextMenuSeparatorViewModel
    {
    }
}
