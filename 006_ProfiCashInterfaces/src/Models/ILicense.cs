namespace ProfiCash.Interfaces.Models
{
  using ProfiCash.Common.Enums;

  /// <summary>
  /// LicenseFlags is read-only and is derived from the Has* flags.
  /// </summary>
  public interface ILicense
  {
    bool HasHBCI { get; set; }

    bool HasEBICS { get; set; }

    bool HasAZV { get; set; }

    bool HasCMM { get; set; }

    /// <summary>
    /// "Etikettendrucker" wird statt tatsächlichen POS-Druck verwendet
    /// </summary>
    bool HasWP { get; set; }

    ModuleLicenseFlag LicenseFlags { get; }
  }
}
