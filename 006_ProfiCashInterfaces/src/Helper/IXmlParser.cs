/*
 * Reads payment XML. SepaPain and Pain00100109 return a parser for a file. That parser yields the
 * message id, per-payment IBAN, name and amount, and a summary, and it keeps TypeDescription and
 * IsPaymentFile as settable state.
 */
namespace ProfiCash.Interfaces.Helper
{
    using System.Collections.Generic;

    public interface IXmlParser
    {
        #region Public Methods and Operators

        PaymentSummaryInformation GetPaymentSummaryInformation(bool optOutForSingleOrderJobs, string filename);

        string TypeDescription { get; set; }

        bool IsPaymentFile { get; set; }

        IXmlParser SepaPain(string file);

        IXmlParser Pain00100109(string file);

        string GetMessageId();
        List<PaymentInformation> GetPaymentInformations(string filename);

        #endregion
    }
}
