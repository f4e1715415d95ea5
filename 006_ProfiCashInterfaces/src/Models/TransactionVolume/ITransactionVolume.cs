/*
 * Declares the cloneable, fully settable record of a transaction. Apart from the members noted
 * below, nearly all of it is strings: references, names, fourteen Zweck lines, categories, IBAN
 * and BIC fields and return codes. ISplitEntry and IVhu reuse its Alias, BuDat, Zeit and lfdnr
 * member names.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.TransactionVolume
{
    public interface ITransactionVolume : IModel, ICloneable
    {
        string Alias { get; set; }
        /// <summary>
        /// BuDat and ValDat are non-nullable DateTime values, so a missing date cannot be
        /// represented by null here.
        /// </summary>
        DateTime BuDat { get; set; }
        DateTime ValDat { get; set; }
        int Zeit { get; set; }
        /// <summary>
        /// lfdnr is a long here and in ISplitEntry, while IVhu declares its own lfdnr as int and
        /// only its U_lfdnr as long.
        /// </summary>
        long lfdnr { get; set; }
        /// <summary>
        /// The amount is a decimal next to the string SH; BetragVZ is a second decimal that this
        /// contract keeps independent of Betrag.
        /// </summary>
        decimal Betrag { get; set; }
        string SH { get; set; }
        string WKZ { get; set; }
        string BuSchl { get; set; }
        string Ref { get; set; }
        string BuText { get; set; }
        string PriNota { get; set; }
        string GVCode { get; set; }
        /// <summary>
        /// ABLZ and AKTO are strings here, unlike the int ABLZ and long AKtoNr in IPaymentOrder, so
        /// leading zeros can survive as text.
        /// </summary>
        string ABLZ { get; set; }
        string AKTO { get; set; }
        string TSchlErg { get; set; }
        string GrBuNr { get; set; }
        string AnzPos { get; set; }
        string BtxTAN { get; set; }
        string BnkRef { get; set; }
        string Name { get; set; }
        string Zusatz { get; set; }
        string Zweck1 { get; set; }
        string Zweck2 { get; set; }
        string Info { get; set; }
        string Zweck3 { get; set; }
        string Zweck4 { get; set; }
        string Zweck5 { get; set; }
        string Zweck6 { get; set; }
        string Zweck7 { get; set; }
        string Zweck8 { get; set; }
        string Zweck9 { get; set; }
        string Zweck10 { get; set; }
        string Zweck11 { get; set; }
        string Zweck12 { get; set; }
        string Zweck13 { get; set; }
        string Zweck14 { get; set; }
        string Kategorie { get; set; }
        string UKategorie { get; set; }
        string Feld_28 { get; set; }
        string WeitereRef { get; set; }
        string Art { get; set; }
        decimal BetragVZ { get; set; }
        string HS { get; set; }
        string BetragDesc { get; set; }
        string BetragAsc { get; set; }
        /// <summary>
        /// CAMT is an int member rather than a bool flag.
        /// </summary>
        int CAMT { get; set; }
        string U_Name { get; set; }
        string Name_2 { get; set; }
        string U_Name_2 { get; set; }
        string IBAN_2 { get; set; }
        string GID_Cred { get; set; }
        string Ref_E2E { get; set; }
        string Ref_Mandat { get; set; }
        string PurpCode { get; set; }
        string ScheckNr { get; set; }
        string RetCode { get; set; }
        string RetInfo { get; set; }
        string Ref_C54 { get; set; }
        string PayInf_ID { get; set; }
        string BIC_Cred { get; set; }
        string BIC_Debt { get; set; }
        string BankTxCode { get; set; }
        /// <summary>
        /// CrDeSwap is the only bool member of this record.
        /// </summary>
        bool CrDeSwap { get; set; }
    }
}
