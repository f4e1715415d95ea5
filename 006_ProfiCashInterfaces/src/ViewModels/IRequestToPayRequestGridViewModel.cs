/*
 * Declares a docked, data-loading request-to-pay request grid with Init and commands to create and
 * show orders.
 */
using System.Windows.Input;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IRequestToPayRequestGridViewModel: IDockingViewModel, ILoadDataViewModel
{
    void Init();

    ICommand CreateOrderCommand { get; }
    ICommand ShowOrderCommand { get; }
}
