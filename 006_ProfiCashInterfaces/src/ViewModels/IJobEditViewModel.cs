/*
 * Backend view model for editing a job, adding ExecuteDashboardAction as a parameterless call with
 * no return value.
 */
using System.ComponentModel.DataAnnotations;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IJobEditViewModel: IBackendViewModel
   {
      void ExecuteDashboardAction();
   }
}
