namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines the connection type
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// no connection type
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// HBCI connection type
        /// </summary>
        HBCI = 1,
        /// <summary>
        /// EBICS connection type
        /// </summary>
        EBICS = 2
    }
}
