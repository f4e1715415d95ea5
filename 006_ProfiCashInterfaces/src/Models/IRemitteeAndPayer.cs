/*
 * Extends ICustomer with a settable HasAccounts flag, and the contract does not derive that flag
 * from any account data.
 */
namespace ProfiCash.Interfaces.Models
{
  public interface IRemitteeAndPayer : ICustomer
  {
    bool HasAccounts { get; set; }
  }
}
