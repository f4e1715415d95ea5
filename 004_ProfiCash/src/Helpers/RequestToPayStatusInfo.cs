/*
 * Plain data holders with public fields and no behaviour: one pairs short and long message texts
 * with a result value, and the other gathers identifiers, timestamps, an amount, two IBANs, status
 * codes and their text forms.
 */
using System;

namespace ProfiCash.Helpers
{
    public class RequestToPayStatusMessage
    {
        public string MessageShort;
        public string MessageLong;
        public RequestToPayStatusMessageResult Result;
    }

    public class RequestToPayStatusInfo
    {
        /// <summary>
        /// Only these two fields have initializers: rc starts at 0 and UpdateRc at -1. Every other
        /// field keeps its type's default.
        /// </summary>
        public int rc = 0;
        public int UpdateRc = -1;

        public string Message;

        public string MsgId;
        public DateTime CreDtTm;
        public string GrpHdrPtyName;

        public string OrgnlMsgId;
        public DateTime OrgnlCreDtTm;

        public string OrgnlPmtInfId;
        public string OrgnlEndToEndId;

        public string TxSts;
        public string StsRsnInfCd;
        public decimal OrgnlTxRefAmt;
        public string OrgnlTxRefDbtrAcctIban;
        public string OrgnlTxRefCdtrAcctIban;

        public string TxStsText;
        public string StsRsnInfCdText;
    }
}
