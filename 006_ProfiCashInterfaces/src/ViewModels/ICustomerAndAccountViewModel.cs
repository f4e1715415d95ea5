/*
 * Holds ICustomer, ICustomerAccount and IBank references beside flat settable properties, grouped
 * under customer, account, bank and further customer values.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICustomerAndAccountViewModel
    {
        ICustomer Customer { get; set; }
        ICustomerAccount CustomerAccount { get; set; }
        IBank Bank { get; set; }

        // Werte des Kunden
        int Nr { get; set; }
        string Alias { get; set; }
        string Name { get; set; }

        // Werte des Kontos
        long? KtoNr { get; set; }
        string KtoBez { get; set; }

        // Werte der Bank
        string Iban { get; set; }
        string Bic { get; set; }
        /// <summary>
        /// Blz and KtoNr are nullable while Nr is a plain int, so only the customer number always
        /// holds a value.
        /// </summary>
        int? Blz { get; set; }
        string BankName { get; set; }

        // Sonstige Werte des Kunden
        string Zusatz { get; set; }
        string Adresse { get; set; }
        string KndNr { get; set; }
    }
}
