using System;
using System.Collections.Generic;
using System.Windows;
using ProfiCash.Interfaces.ViewModels;


namespace ProfiCash.Interfaces.Helper
{

    /// <summary>
    /// One payee-name check result for a single transaction, as listed in the close-match, no-match
    /// or not-applicable lists of VoPResponse.
    /// </summary>
    public class VoPMatchTxInfo
    {
        public string actual_name { get; set; }
        public string creditor_name { get; set; }
        public string iban { get; set; }
        public string id { get; set; }
        public decimal amount { get; set; }
        public string reasonCode { get; set; }
    }

    /// <summary>
    /// Parsed result of a payee-name check response file, holding flags, per-category counts and
    /// sums, and the affected transactions.
    /// </summary>
    public class VoPResponse
    {

        public VoPResponse()
        { }

        // Flags

        public bool isOptOut { get; set; }

        /// <summary>
        /// Kept as returned by the parser so the response can be matched to the message it answers.
        /// </summary>
        public string OrgnlMsgId { get; set; }  // ID from original message (=EndToEndId)

        public bool error { get; set; }        // parser reported error => disable save button

        public string errorMessage { get; set; } = string.Empty;    // error message returned from parser

        public string warningMessage { get; set; } = string.Empty; // warning message from VoP parser

        /// <summary>
        /// Get-only and created with the object, so callers add to it and never find it null.
        /// </summary>
        public List<string> legal_notice { get; } = new List<string>();  // notice texts	returned from parser

        // Count

        public int numberNoMatch { get; set; }
        /// <summary>
        /// The four category counts are kept separately from numberTotal, which is not computed
        /// from them here.
        /// </summary>
        public int numberCloseMatch { get; set; }
        public int numberMatch { get; set; }
        public int numberNotAppl { get; set; }
        public int numberTotal { get; set; }

        // Sum

        public decimal sumNoMatch { get; set; }
        /// <summary>
        /// Sums use decimal so amounts stay exact; sumTotal is stored, not derived from the other
        /// sums.
        /// </summary>
        public decimal sumCloseMatch { get; set; }
        public decimal sumNotAppl { get; set; }
        public decimal sumMatch { get; set; }
        public decimal sumTotal { get; set; }

        // Listen

        public List<VoPMatchTxInfo> closeMatchList { get; } = new List<VoPMatchTxInfo>();

        /// <summary>
        /// Like the other lists, get-only and never null; an empty list means no transaction in
        /// that category.
        /// </summary>
        public List<VoPMatchTxInfo> noMatchList { get; } = new List<VoPMatchTxInfo>();

        public List<VoPMatchTxInfo> notApplList { get; } = new List<VoPMatchTxInfo>();

        public int artNo { get; set; }

        public bool isSignMode { get; set; } 
        
    }

    /// <summary>
    /// One payment entry read from a payment file: payee IBAN, name and amount.
    /// </summary>
    public class PaymentInformation
    {
        public string IBAN { get; set; }

        public string Name { get; set; }

        public decimal Amount { get; set; }
    }


    /// <summary>
    /// Soll VoPSammelVO.result nachgebildet werden
    /// </summary>
    public class PaymentSummaryInformation
    {
        public int CountPaymentInformation { get; set; }

        /// <summary>
        /// FTA.txt
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// FIL.xml
        /// </summary>
        public bool IsPaymentFile { get; set; }

        /// <summary>
        /// ppmtMeans=TRF
        /// </summary>
        public bool IsCreditTransfer { get; set; }

        /// <summary>
        /// ppmtMeans=DD
        /// </summary>
        public bool IsDebitTransfer { get; set; }

        /// <summary>
        /// VoPRequest:println=vopSammelVO.result.vopType
        /// </summary>
        public int VopType { get; set; }

        /// <summary>
        /// VoPRequest:println=vopSammelVO.result.vopTxCount
        /// </summary>
        public int CountTransactions { get; set; }

        /// <summary>
        /// VoPRequest:println=vopSammelVO.result.vopTotalAmount
        /// </summary>
        public decimal TotalSum { get; set; }

    }

    // Parameter vor dem Aufruf von VoP-Abfrage

    public class VOPParams
    {
        public bool directDebit { get; set; }              // from DCU, ini
        public ProfiCash.Interfaces.Models.IApplicantAccount selectedAccount { get; set; }    // current selected account in DCU
        public bool singleOrderPerJob { get; set; }        // multiple orders per job or single orders
        public int DLG { get; set; }                       // number of selected and editable rows
        public bool isDummySelected { get; set; }          // is the currently selected row of the grid a dummy order
        public string DialogMode { get; set; }             // edit (similar to "edit"), new, imported (for each filetype and orderType a separate mode)
        public int gvType { get; set; }                    // Gutschrift / Lastschrift
    }
    
    // VoP-Status für diese Aktion

    public class VOPStatus
    {
        public bool vopVisible { get; set; }
        /// <summary>
        /// Starts disabled; the status must be switched on explicitly before the check can be used.
        /// </summary>
        public bool vopEnabled { get; set; } = false;
        public bool vopActive { get; set; }
    }

    /// <summary>
    /// Order groups used when deciding whether the payee-name check applies.
    /// </summary>
    public enum VopOrderTypeSelection
    {
        UBERWEISUNGEN,                        // editable orders | single editable order, all other supported
        LASTSCHRIFT,                          // editable orders | single editable order, all other supported
        ALL,                                  // editable orders | single editable order, always supported or unsupported
        TERMINIERTE_UBERWEISUNGEN,            // terminated orders, orfers and terminated
        DAUERAUFTRAGE                         // standing orders, supported or unsupported

    }
}
