namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines the status of a request to pay
    /// </summary>
    public enum RequestToPayStatus
    {
        ORDERCREATED = 1,
        JOBCREATED = 2,
        SENT = 3,
        PAID = 4,
        CHANGED = 5,
        CANCELLED = 6,
        REJECTED = 7,
        /// <summary>
        /// No member has the value 8, and UNKNOWN is 99. The numbers are explicit, so declaration
        /// order does not matter.
        /// </summary>
        DELETED = 9,
        ACCP = 10,
        ACWC = 11,
        ACTC = 12,
        PNDG = 13,
        RJCT = 14,
        UNKNOWN = 99
    }
}
