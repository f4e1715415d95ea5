namespace ProfiCash.Helpers
{
    /// <summary>
    /// REQUEST-TO-PAY Status-Meldung Übertragungsstatus
    /// </summary>
    public enum RequestToPayStatusMessageResult
    {
        /// <summary>
        /// Transfer status of a request-to-pay status message.
        /// </summary>
        Accepted,
        Pending,
        Failed
    }
}
