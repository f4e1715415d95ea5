/*
 * Docking view model for creating a request to pay; InitFromModel takes an optional string t, so
 * callers may omit it.
 */
using System.ComponentModel.DataAnnotations;


using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IJobCreationRequestToPayViewModel: IDockingViewModel
   {
      void InitFromModel(string t = "");
   }
}
