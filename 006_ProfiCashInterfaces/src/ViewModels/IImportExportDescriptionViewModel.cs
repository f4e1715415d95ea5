/*
 * Extends IDockingViewModel with one parameterless Init method for the import/export description
 * view; its effect lies in implementing classes.
 */
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
   public interface IImportExportDescriptionViewModel : IDockingViewModel {

      #region Public methods 
         void Init();
      #endregion

   }
}
