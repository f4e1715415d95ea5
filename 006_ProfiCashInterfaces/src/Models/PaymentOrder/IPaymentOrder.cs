/*
 * Declares the cloneable, fully settable payment order record. The ordering side is identified by
 * AAlias, ABLZ and AKtoNr, and the receiving side by EAlias, EBLZ, EKtoNr and EIBAN. The record
 * also holds an amount with WKZ, several DateTime members, fourteen Zweck lines, Absname and
 * Empname pairs, Kategorie and UKategorie, and mandate references. No member is read-only.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.PaymentOrder
{
    public interface IPaymentOrder : IModel, ICloneable
    {
        /// <summary>
        /// The member is named exactly as declared, including its spelling, so implementations and
        /// callers must use this name.
        /// </summary>
        bool IsImputedOder { get; set; }
        long LfdNr { get; set; }
        string AAlias { get; set; }
        /// <summary>
        /// ABLZ is an int and AKtoNr a long, so leading zeros cannot be kept; for example 0012345
        /// is stored as 12345.
        /// </summary>
        int ABLZ { get; set; }
        long AKtoNr { get; set; }
        string EAlias { get; set; }
        int EBLZ { get; set; }
        long EKtoNr { get; set; }
        /// <summary>
        /// Only the receiving side has an IBAN member here; the ordering side is identified by
        /// AAlias, ABLZ and AKtoNr alone.
        /// </summary>
        string EIBAN { get; set; }
        string WKZ { get; set; }
        /// <summary>
        /// Betrag, Brutto, the Skonto pair and the Mwst pair are decimals, which avoids the binary
        /// rounding errors of float or double.
        /// </summary>
        decimal Betrag { get; set; }
        DateTime faellig { get; set; }
        DateTime Beginn { get; set; }
        DateTime Ende { get; set; }
        string Turnus { get; set; }
        int Gruppe { get; set; }
        string TxtSchl { get; set; }
        string Jahr { get; set; }
        decimal Brutto { get; set; }
        decimal Skontopro { get; set; }
        decimal Skontoabs { get; set; }
        string Zweck1 { get; set; }
        string Zweck2 { get; set; }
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
        string Absname { get; set; }
        string Empname { get; set; }
        string Absname_1 { get; set; }
        string Empname_1 { get; set; }
        string BelegNr { get; set; }
        string Kategorie { get; set; }
        string UKategorie { get; set; }
        string Fibu { get; set; }
        decimal Mwstpro { get; set; }
        decimal Mwstabs { get; set; }
        bool bank_vw { get; set; }
        string Ref_Auftr { get; set; }
        string Ref_Mandat { get; set; }
        /// <summary>
        /// This date, like faellig, Beginn and Ende, is a non-nullable DateTime, so an absent date
        /// must be expressed by some DateTime value instead of null.
        /// </summary>
        DateTime Dat_Mandat { get; set; }
        int LS_Art { get; set; }
        string PurpCode { get; set; }
        string abweichAG { get; set; }
        string abweichKnd { get; set; }
        string XXX { get; set; }
    }
}
