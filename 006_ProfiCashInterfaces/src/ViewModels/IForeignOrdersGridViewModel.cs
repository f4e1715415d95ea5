/*
 * Grid editor over IForeignOrders rows wrapped as IForeignOrdersItemViewModel, set up through Init
 * with one flag.
 */
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IForeignOrdersGridViewModel : IBaseEditorViewModel<IForeignOrdersItemViewModel, IForeignOrders>
    {
	    void Init(bool showOnlyDueOrders);
    }
}
