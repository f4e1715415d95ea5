namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines the status of a request to pay request
    /// </summary>
    public enum RequestToPayRequestStatus
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no member.
        /// </summary>
        RECEIVED = 1,
        RESPJOBREADY = 2,
        RESPJOBSENT = 3,
        ORDERCREATED = 4,
        SENT = 5,
        RESPEXPIRED = 6,
        PAYMEXPIRED = 7,
        REJECTED = 8,
        PENDING = 9,
        SEND = 10,
        ACCEPTED = 11,
        NONE = 12,
        ERROR = 13
    }
}
