/*
 * Docking view model for request-to-pay dispatch: InitFromModel takes an optional alias list that
 * defaults to null, and SelectedOrders holds a settable list of IRequestToPay orders.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Helper;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IJobCreationRequestToPayDispatcherViewModel : IDockingViewModel
    {
        void InitFromModel(List<string> aliasList = null);

        List<IRequestToPay> SelectedOrders { get; set; }
    }
}
