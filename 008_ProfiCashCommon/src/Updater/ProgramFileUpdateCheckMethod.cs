namespace ProfiCash.Common.Updater
{
    /// <summary>
    /// gets the update check method
    /// </summary>
    public enum ProgramFileUpdateCheckMethod
    {
        /// <summary>
        /// gets CheckSum
        /// </summary>
        ChecksumIfExists,

        /// <summary>
        /// gets CheckSum
        /// </summary>
        Checksum,
        /// <summary>
        /// gets ModifyDateUTC
        /// </summary>
        Date,
        /// <summary>
        /// gets Delete
        /// </summary>
        Delete,
        /// <summary>
        /// gets Manual_Always: never downloaded by the update check
        /// </summary>
        Manual_Always
    }
}
