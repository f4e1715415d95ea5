/*
 * Declares a docking panel that InitFromModel fills from a list of VopName close matches.
 */
namespace ProfiCash.Interfaces.ViewModels
{
  using System.Collections.Generic;
  using ProfiCash.Interfaces.Services;
  using ProfiCash.Interfaces.ViewModels.Base;

  public interface IVoPCustomerUpdateViewModel : IDockingViewModel
  {
    #region Methods

    /// <summary>Initializes all properties from model</summary>
    void InitFromModel(List<VopName> vopCloseMatchList);

    #endregion Methods
  }
}
