/*
 * Customer account IModel holding BLZ, KtoNr, IBAN, ISOLKZ and Swift. IBAN_ok is a stored bool, so
 * whoever sets it decides whether it matches IBAN.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface ICustomerAccount : IModel
    {
        string Alias { get; set; }
        int BLZ { get; set; }
        long KtoNr { get; set; }
        int Nr { get; set; }
        bool LS { get; set; }
        string Bezeichng { get; set; }
        string IBAN { get; set; }
        string ISOLKZ { get; set; }
        string Swift { get; set; }
        bool IBAN_ok { get; set; }
    }
}
