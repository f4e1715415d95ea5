/*
 * Holds one payment order as a flat set of settable properties behind IPaymentOrder, with no
 * behaviour of its own. IsImputedOder is just one of the values. Nothing in this class reads it,
 * so any choice of table based on it happens outside.
 */
using System;
using ProfiCash.Interfaces.Models.PaymentOrder;

namespace ProfiCash.Models.PaymentOrder
{
    /// <summary>
    /// A payment order record (table 20000, or an imputed-order table when IsImputedOder is set).
    /// </summary>
    public class PaymentOrder : Model, IPaymentOrder
    {
        public bool IsImputedOder { get; set; }
        public long LfdNr { get; set; }
        public string AAlias { get; set; }
        public int ABLZ { get; set; }
        public long AKtoNr { get; set; }
        public string EAlias { get; set; }
        public int EBLZ { get; set; }
        public long EKtoNr { get; set; }
        public string EIBAN { get; set; }
        public string WKZ { get; set; }
        /// <summary>
        /// Betrag, Brutto and the skonto and tax amounts are decimal. Cent values such as 0.10 are
        /// therefore stored exactly, without binary floating-point rounding.
        /// </summary>
        public decimal Betrag { get; set; }
        /// <summary>
        /// faellig, Beginn, Ende and Dat_Mandat are non-nullable DateTime values. When unset they
        /// read as DateTime.MinValue, not null, so code that means "no date" has to test for that
        /// value.
        /// </summary>
        public DateTime faellig { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public string Turnus { get; set; }
        public int Gruppe { get; set; }
        public string TxtSchl { get; set; }
        public string Jahr { get; set; }
        public decimal Brutto { get; set; }
        public decimal Skontopro { get; set; }
        public decimal Skontoabs { get; set; }
        /// <summary>
        /// Zweck1 to Zweck14 are fourteen separate string properties, not a collection. Each one
        /// the caller does not set stays null.
        /// </summary>
        public string Zweck1 { get; set; }
        public string Zweck2 { get; set; }
        public string Zweck3 { get; set; }
        public string Zweck4 { get; set; }
        public string Zweck5 { get; set; }
        public string Zweck6 { get; set; }
        public string Zweck7 { get; set; }
        public string Zweck8 { get; set; }
        public string Zweck9 { get; set; }
        public string Zweck10 { get; set; }
        public string Zweck11 { get; set; }
        public string Zweck12 { get; set; }
        public string Zweck13 { get; set; }
        public string Zweck14 { get; set; }
        public string Absname { get; set; }
        public string Empname { get; set; }
        /// <summary>
        /// Absname_1 and Empname_1 are held apart from Absname and Empname. Nothing here copies or
        /// links values between them.
        /// </summary>
        public string Absname_1 { get; set; }
        public string Empname_1 { get; set; }
        public string BelegNr { get; set; }
        public string Kategorie { get; set; }
        public string UKategorie { get; set; }
        public string Fibu { get; set; }
        public decimal Mwstpro { get; set; }
        public decimal Mwstabs { get; set; }
        public bool bank_vw { get; set; }
        public string Ref_Auftr { get; set; }
        public string Ref_Mandat { get; set; }
        public DateTime Dat_Mandat { get; set; }
        /// <summary>
        /// LS_Art is an int, so an order that never sets it carries 0.
        /// </summary>
        public int LS_Art { get; set; }
        public string PurpCode { get; set; }
        public string abweichAG { get; set; }
        public string abweichKnd { get; set; }
        public string XXX { get; set; }
    }
}
