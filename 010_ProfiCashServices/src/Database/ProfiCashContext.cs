namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Values of the current session that the database connections use.
    /// </summary>
    public static class ProfiCashContext
    {
        /// <summary>
        /// The password a connection is opened with (0: none).
        /// </summary>
        public static int Passwd { get; }
    }
}
