namespace ProfiCash.Interfaces.ViewModels.Base
{
  using ProfiCash.Common.Enums;

  /// <summary>
  /// View model is licensed.
  /// </summary>
  /// <example>Mark AccountingView as licensed like this: "accountingVM.RequiredLicense = ModuleLicenseFlag.MT940;".</example>
  public interface ILicensedModuleViewModel
  {
    #region Properties

    /// <summary>
    /// License flag that must be present for this module; the example shows MT940 being assigned.
    /// </summary>
    ModuleLicenseFlag RequiredLicense { get; set; }
    #endregion Properties
  }
}
