/*
 * Backend view model for a request-to-pay response, set up through InitFromModel with a nullable
 * long, so null is an accepted argument.
 */
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.DragAndDrop;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IJobCreationRequestToPayResponseViewModel: IBackendViewModel
   {
      void InitFromModel(long? rtpReqLfdNr);
   }
}
