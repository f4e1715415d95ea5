/*
 * Backend view model for payment dispatch job creation, exposing SetupVOP, which takes an initial
 * VOPStatus, VOPParams and a manualDistribution flag.
 */
using System.ComponentModel.DataAnnotations;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Helper;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IJobCreationPaymentDispatcherViewModel : IBackendViewModel
    {
        void SetupVOP(VOPStatus vopInitialStatus, VOPParams vopParams, bool manualDistribution);
    }
}
