/*
 * Loads an ISO 20022 pain file through FilePC11Crypt.ReadFile, classifies it by its XML namespace
 * as a credit transfer, direct debit or other file, and extracts transactions, totals and the
 * message id. SepaPain (or Pain00100109) must run first, because it sets the namespace and
 * Document element that every later getter reads. The classification result stays in the public
 * properties and feeds GetPaymentSummaryInformation. Parse failures are shown to the user in an
 * error box and not rethrown, so callers get empty or partial results.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ProfiCash.Helpers
{
    [IoCRegistration(typeof(IXmlParser), Common.Attributes.IoCInstantiationType.Instance)]
    public class XmlParser : IXmlParser
    {
        /// <summary>
        /// Set by Init from the parsed root. Every element lookup combines tag names with this
        /// namespace.
        /// </summary>
        private XNamespace xnamespace = string.Empty;
        private XElement document;

        /// <summary>
        /// Element names and the child-element paths used with getValue and getValueSearch; each
        /// path is followed from the element passed in.
        /// </summary>
        private const string PAIN00100109 = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09";
        private const string SEPAPAINPaymentInformation = "PmtInf";
        private const string PAIN00100109CreditorTransferTransactionInformation = "CdtTrfTxInf";

        private readonly string[] PAIN00100109TxIban = new string[] { "CdtrAcct", "Id", "IBAN" };
        private readonly string[] PAIN00100109TxName = new string[] { "Cdtr", "Nm" };
        private readonly string[] PAIN00100109TxAmount = new string[] { "Amt", "InstdAmt" };
        private readonly string[] PAIN00100109MsgId = new string[] { "CstmrCdtTrfInitn", "GrpHdr", "MsgId" };
        private readonly string[] SEPAPAINTotalNbOfTxs = new string[] { "GrpHdr", "NbOfTxs" };
        private readonly string[] SEPAPAINTotalCtrlSum = new string[] { "GrpHdr", "CtrlSum" };
        private readonly string[] PAIN00100109SvcLvlCd = new string[] { "PmtTpInf", "SvcLvl", "Cd" };
        private readonly string[] PAIN00100109NbOfTxs = new string[] { "NbOfTxs" };

        /// <summary>
        /// Results of the last SepaPain call. PaymentType is 1 for credit transfer files, 2 for
        /// direct debit files and 0 otherwise.
        /// </summary>
        public string TypeDescription { get; set; }
        public bool IsPaymentFile { get; set; }
        public int PaymentType { get; set; }

        private XElement getElement(XElement element, string tag) 
        {
            return element.Element(xnamespace + tag);
        }

        /// <summary>
        /// Descendants searches the whole subtree, not only direct children.
        /// </summary>
        private IEnumerable<XElement> getElementList(XElement element, string tag)
        {
            return element.Descendants(xnamespace + tag);
        }

        /// <summary>
        /// Follows the tag path one child level at a time and returns the text of the last element.
        /// If any step is missing, the result is an empty string. Example: CdtrAcct/Id/IBAN under a
        /// transaction gives its IBAN.
        /// </summary>
        private string getValue(XElement element, string[] tags)
        {
            XElement el = element;
            foreach (string tag in tags)
            {
                if (el == null) break;
                el = el.Element(xnamespace + tag);
            }
            return el?.Value ?? string.Empty;
        }

        /// <summary>
        /// Takes the first descendant named by the first tag anywhere in the subtree, then follows
        /// the remaining tags as direct children. If no such descendant exists, First throws and
        /// the caller's catch reports it.
        /// </summary>
        private string getValueSearch(XElement element, string[] tags)
        {
            IEnumerable<XElement> el = element.Descendants(xnamespace + tags[0]); // Used to find the first...
            if (el == null) return string.Empty;
            return getValue(el.First(), tags.Skip(1).ToArray());
        }

        /// <summary>
        /// Classifies the file by substrings of its namespace and returns this for chaining.
        /// </summary>
        public IXmlParser SepaPain(string file)
        {
            XNamespace xns = Init(file);
            IsPaymentFile = true;
            PaymentType = 0;
            // Specific versions are tested before the generic "pain" check; reordering would mark
            // real payment files as non-payment files.
            if (xns.NamespaceName.Contains("pain.001.001.09"))
            {
                TypeDescription = "SEPA Überweisungsdatei";
                PaymentType = 1;
            }
            else if (xns.NamespaceName.Contains("pain.008.001.08"))
            {
                TypeDescription = "SEPA Lastschriftdatei";
                PaymentType = 2;
            }
            else if (xns.NamespaceName.Contains("pain.001.001.03") || xns.NamespaceName.Contains("pain.001.003.03"))
            {
                TypeDescription = "SEPA Überweisungsdatei (veraltet)";
                PaymentType = 1;
            }
            else if (xns.NamespaceName.Contains("pain.008.001.02"))
            {
                TypeDescription = "SEPA Lastschriftdatei (veraltet)";
                PaymentType = 2;
            }
            else if (xns.NamespaceName.Contains("pain"))
            {
                TypeDescription = "SEPA Datei (keine Zahlungsdatei)";
                IsPaymentFile = false;
            }
            else 
            {
                TypeDescription = "Unbekanntes Dateiformat";
                IsPaymentFile = false;
            }
            return this;
        }

        /// <summary>
        /// Same as SepaPain: any supported pain version is accepted, not only pain.001.001.09.
        /// </summary>
        public IXmlParser Pain00100109(string file)
        {
            return SepaPain(file);
        }

        /// <summary>
        /// Parses the file and stores its root namespace and Document element. On any failure it
        /// shows the error and returns XNamespace.None, leaving the earlier state in place.
        /// </summary>
        private XNamespace Init(string xmlFile)
        {
            try
            {
                string pc11FileContents = FilePC11Crypt.ReadFile(xmlFile);
                XDocument doc = XDocument.Parse(pc11FileContents);

                XNamespace xns = doc.Root.Name.Namespace;
                xnamespace = xns;
                document = doc.Element(xns + "Document");
                return xns;
            }
            catch (Exception e)
            {
                errorMessage(xmlFile, e);
                return XNamespace.None;
            }
        }

        /// <summary>
        /// Variant that uses a given namespace instead of the root's. It shows an error and returns
        /// null when no Document element exists in that namespace.
        /// </summary>
        private IXmlParser Init(string xns, string xmlFile)
        {
            try
            {
                string pc11FileContents = FilePC11Crypt.ReadFile(xmlFile);
                XDocument doc = XDocument.Parse(pc11FileContents);


                xnamespace = xns;

                document = doc.Element(xnamespace + "Document");
                if (document == null)
                {
                    document = doc.Element(xnamespace + "Document");
                    throw new Exception("Die Datei ist kein gültiges pain.001.001.09 Dokument");
                }
            }
            catch (Exception e)
            {
                errorMessage(xmlFile, e);
                return null;
            }
            return this;
        }

        /// <summary>
        /// Returns one entry for every CdtTrfTxInf element. If something fails partway, the error
        /// is shown and the entries collected so far are returned.
        /// </summary>
        public List<PaymentInformation> GetPaymentInformations(string filename)
        {
            List<PaymentInformation> returnList = new List<PaymentInformation>();
            try
            {
                IEnumerable<XElement> items = getElementList(document, PAIN00100109CreditorTransferTransactionInformation);
                foreach (XElement item in items)
                {
                    // Missing IBAN or name become empty strings. Amounts are parsed with en-US
                    // rules, so "1234.56" gives 1234.56.
                    returnList.Add(new PaymentInformation()
                    {
                        IBAN = getValue(item, PAIN00100109TxIban),
                        Name = getValue(item, PAIN00100109TxName),
                        Amount = decimal.Parse(getValue(item, PAIN00100109TxAmount), DefaultCulture)
                    });
                }
            }
            catch (Exception e)
            {
                errorMessage(filename, e);
            }
            return returnList;
        }

        /// <summary>
        /// Builds the summary from the stored classification. Counts, sums and VopType are only
        /// read for payment files.
        /// </summary>
        public PaymentSummaryInformation GetPaymentSummaryInformation(bool optOutForSingleOrderJobs, string filename)
        {
            PaymentSummaryInformation ps = new PaymentSummaryInformation();
            ps.Description = TypeDescription;
            ps.IsPaymentFile = IsPaymentFile;
            // Both flags are false when PaymentType is 0.
            ps.IsCreditTransfer = PaymentType == 1;
            ps.IsDebitTransfer = PaymentType == 2;
            ps.VopType = 0;
            if (IsPaymentFile)
            {
                try
                {
                    IEnumerable<XElement> paymentInformations = getElementList(document, SEPAPAINPaymentInformation);
                    ps.CountPaymentInformation = paymentInformations.Count();
                    // Group header totals are taken from the first GrpHdr found; the optional control
                    // sum may be absent, other missing or malformed values end up in the error message.
                    ps.CountTransactions = int.Parse(getValueSearch(document, SEPAPAINTotalNbOfTxs));
                    string ctrlSum = getValueSearch(document, SEPAPAINTotalCtrlSum);
                    if (ctrlSum.Length > 0)
                        ps.TotalSum = decimal.Parse(ctrlSum, DefaultCulture);
                    // VopType stays 0 for non-SEPA service levels, becomes 2 when any PmtInf block
                    // is SEPA, and becomes 1 when a SEPA block has exactly one transaction and
                    // opt-out is not allowed for single orders. Example: SEPA blocks with 3 and
                    // then 1 transactions give 2, then 1. With the flag set, the result stays 2.
                    if (ps.IsCreditTransfer)
                    {
                        ps.VopType = 0; // Standard for empty or DEFAULT payments
                        foreach (var payment in paymentInformations)
                        {
                            var serviceLevel = getValue(payment, PAIN00100109SvcLvlCd);
                            if ("SEPA".Equals(serviceLevel))
                            {
                                ps.VopType = 2; // Standard SEPA
                                string noOfTxs = getValue(payment, PAIN00100109NbOfTxs);
                                if ("1".Equals(noOfTxs) && !optOutForSingleOrderJobs)
                                {
                                    ps.VopType = 1; // Single order SEPA, no opt-out!
                                    // Stopping here keeps later blocks from changing a
                                    // single-order result.
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    errorMessage(filename, e);
                }
            }
            return ps;
        }

        /// <summary>
        /// The path starts at CstmrCdtTrfInitn, so a Document with a different child element
        /// returns an empty string.
        /// </summary>
        public string GetMessageId()
        {
            return getValue(document, PAIN00100109MsgId);
        }

        /// <summary>
        /// Shows the file name and exception message in the main window's error box. Callers
        /// continue after it returns.
        /// </summary>
        private void errorMessage( string filename, Exception ex)
        {
            IoC.Get<IMainWindowViewModel>().ShowMessageBoxError("Die XML Datei konnte nicht verarbeitet werden:\n" + filename + "\nFehler:\n" + ex.Message);
        }
        #region DataRefernces
        /// <summary>
        /// en-US uses '.' as the decimal separator, which matches the amount format in these files
        /// regardless of the user's locale.
        /// </summary>
        private static CultureInfo DefaultCulture = new CultureInfo("en-US");
        #endregion
    }
}
