/*
 * Exposes bank and account details for reading only; KtoNr and Blz may be null.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICustomerAccountAndBankViewModel
    {
        string BankName { get; }
        long? KtoNr { get; }
        string Iban { get; }
        string Bic { get; }
        int? Blz { get; }
    }
}
