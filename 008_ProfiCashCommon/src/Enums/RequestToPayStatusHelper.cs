using System;
using System.Collections.Generic;
using System.Linq;

namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// Texts of the status codes of an outgoing request to pay (RequestToPayStatus names; a
    /// rejection is stored as "RJCT/REASON").
    /// </summary>
    public static class RequestToPayStatusHelper
    {
        private static readonly Dictionary<RequestToPayStatus, string> StatusTexts = new Dictionary<RequestToPayStatus, string>
        {
            { RequestToPayStatus.ORDERCREATED, "Auftrag erstellt" },
            { RequestToPayStatus.JOBCREATED, "Job erstellt" },
            { RequestToPayStatus.SENT, "Gesendet" },
            { RequestToPayStatus.PAID, "Bezahlt" },
            { RequestToPayStatus.CHANGED, "Geändert" },
            { RequestToPayStatus.CANCELLED, "Storniert" },
            { RequestToPayStatus.REJECTED, "Abgelehnt" },
            { RequestToPayStatus.DELETED, "Gelöscht" },
            { RequestToPayStatus.ACCP, "Vom Zahler angenommen" },
            { RequestToPayStatus.ACWC, "Vom Zahler mit Änderungen angenommen" },
            { RequestToPayStatus.ACTC, "Technisch geprüft und angenommen" },
            { RequestToPayStatus.PNDG, "In Bearbeitung" },
            { RequestToPayStatus.RJCT, "Abgelehnt" },
            { RequestToPayStatus.UNKNOWN, "Unbekannt" },
        };

        /// <summary>
        /// The status named by code (its status part, before a "/"), or UNKNOWN.
        /// </summary>
        public static RequestToPayStatus RequestToPayCode(string code)
        {
            string name = code?.Split('/')[0].Trim();
            return Enum.GetNames(typeof(RequestToPayStatus)).Contains(name)
                ? (RequestToPayStatus)Enum.Parse(typeof(RequestToPayStatus), name)
                : RequestToPayStatus.UNKNOWN;
        }

        /// <summary>
        /// The text of a status code; a code that is no status is returned as it is.
        /// </summary>
        public static string RequestToPayStatusToText(string status)
        {
            var code = RequestToPayCode(status);
            return code == RequestToPayStatus.UNKNOWN && status?.Trim() != nameof(RequestToPayStatus.UNKNOWN) ? status ?? string.Empty : StatusTexts[code];
        }

        /// <summary>
        /// The text of a reason code: the program has no texts for reason codes, so it is the code.
        /// </summary>
        public static string RequestToPayReasonToText(string reason)
        {
            return reason ?? string.Empty;
        }

        /// <summary>
        /// The text of "STATUS" or "STATUS/REASON", e.g. "Abgelehnt: AM04".
        /// </summary>
        public static string RequestToPayStatusReasonToText(string statusAndReason)
        {
            var parts = (statusAndReason ?? string.Empty).Split('/');
            string text = RequestToPayStatusToText(parts[0]);
            return parts.Length == 2 && parts[1].Length > 0 ? text + ": " + RequestToPayReasonToText(parts[1]) : text;
        }

        /// <summary>
        /// True for a request that was sent and is still open for payment: sent, or accepted or
        /// pending at the payer.
        /// </summary>
        public static bool HasStatusCanBePaid(this string status)
        {
            switch (RequestToPayCode(status))
            {
                case RequestToPayStatus.SENT:
                case RequestToPayStatus.ACCP:
                case RequestToPayStatus.ACWC:
                case RequestToPayStatus.ACTC:
                case RequestToPayStatus.PNDG:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Texts of the status of an incoming request to pay (RequestToPayRequestStatus names).
    /// </summary>
    public static class RequestToPayRequestStatusHelper
    {
        private static readonly Dictionary<RequestToPayRequestStatus, string> StatusTexts = new Dictionary<RequestToPayRequestStatus, string>
        {
            { RequestToPayRequestStatus.RECEIVED, "Empfangen" },
            { RequestToPayRequestStatus.RESPJOBREADY, "Antwort-Job erstellt" },
            { RequestToPayRequestStatus.RESPJOBSENT, "Antwort gesendet" },
            { RequestToPayRequestStatus.ORDERCREATED, "Zahlungsauftrag erstellt" },
            { RequestToPayRequestStatus.SENT, "Zahlungsauftrag gesendet" },
            { RequestToPayRequestStatus.RESPEXPIRED, "Antwortfrist abgelaufen" },
            { RequestToPayRequestStatus.PAYMEXPIRED, "Zahlungsfrist abgelaufen" },
        };

        /// <summary>
        /// The text of a status name; a name that is no status is returned as it is.
        /// </summary>
        public static string RequestToPayStatusToText(string status)
        {
            return Enum.GetNames(typeof(RequestToPayRequestStatus)).Contains(status)
                ? StatusTexts[(RequestToPayRequestStatus)Enum.Parse(typeof(RequestToPayRequestStatus), status)]
                : status ?? string.Empty;
        }
    }

    /// <summary>
    /// The answers a payer can give to a request to pay, and the reasons of a rejection, as code
    /// and text.
    /// </summary>
    public static class RequestToPayRequestResponseStatusHelper
    {
        /// <summary>
        /// ACCP, ACWC and RJCT with their texts; withCode puts the code before each text.
        /// </summary>
        public static Dictionary<string, string> GetRTPRequestResponseStatusDictionary(bool withCode)
        {
            return WithCode(new Dictionary<string, string>
            {
                { "ACCP", "Annehmen" },
                { "ACWC", "Mit Änderungen annehmen" },
                { "RJCT", "Ablehnen" },
            }, withCode);
        }

        /// <summary>
        /// The reason codes of a rejection (those of the status report schema) with their texts;
        /// withCode puts the code before each text.
        /// </summary>
        public static Dictionary<string, string> GetRTPRequestResponseReasonDictionary(bool withCode)
        {
            return WithCode(new Dictionary<string, string>
            {
                { "AM04", "Unzureichende Deckung" },
            }, withCode);
        }

        private static Dictionary<string, string> WithCode(Dictionary<string, string> texts, bool withCode)
        {
            return withCode ? texts.ToDictionary(x => x.Key, x => x.Key + " - " + x.Value) : texts;
        }
    }
}
