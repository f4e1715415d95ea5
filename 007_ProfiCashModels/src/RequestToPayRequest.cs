/*
 * Holds one request record that shares most fields with RequestToPay. It adds AIBAN, ABIC, ZBIC,
 * ZName, ZOrgId, OriMsgId, OriPmtInf, CrtDtTm, RcvDtTm and the Rsp fields. Like RequestToPay, it
 * defines no key-based Equals or GetHashCode.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class RequestToPayRequest : Model, IRequestToPayRequest
    {
        public long LfdNr { get; set; }
        public String AAlias { get; set; }
        public int ABLZ { get; set; }
        public long AKtoNr { get; set; }
        public String ZAlias { get; set; }
        public int ZBLZ { get; set; }
        public long ZKtoNr { get; set; }
        public String ZIBAN { get; set; }
        public String WKZ { get; set; }
        public decimal Betrag { get; set; }
        /// <summary>
        /// Several names shared with RequestToPay differ only in letter case (E2E_Ref against
        /// E2e_ref, also BelegName, BelegPath, AnfBeleg, AendBetr and AendDatum), so a
        /// case-sensitive match by name between the two types misses them.
        /// </summary>
        public String E2E_Ref { get; set; }
        public String Zweck1 { get; set; }
        public String Zweck2 { get; set; }
        public String Zweck3 { get; set; }
        public String Zweck4 { get; set; }
        public DateTime Abldat { get; set; }
        public DateTime Zahldat { get; set; }
        public String BelegName { get; set; }
        public String BelegPath { get; set; }
        public Boolean AnfBeleg { get; set; }
        public Boolean AendBetr { get; set; }
        public Boolean AendDatum { get; set; }
        public String Zahlart { get; set; }
        public String Status { get; set; }
        public int JobNr { get; set; }
        /// <summary>
        /// OrderNr is a long here, whereas RequestToPay carries a String OrderId.
        /// </summary>
        public long OrderNr { get; set; }
        public String AIBAN { get; set; }
        public String ABIC { get; set; }
        public String ZBIC { get; set; }
        public String ZName { get; set; }
        public String ZOrgId { get; set; }
        public String OriMsgId { get; set; }
        public String OriPmtInf { get; set; }
        public DateTime CrtDtTm { get; set; }
        public DateTime RcvDtTm { get; set; }
        public String RspStatus { get; set; }
        public decimal RspBetrag { get; set; }
        public DateTime RspZahlDat { get; set; }
    }
}
