namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Update check results; values 4 to 6 are failures. Unknown: the reference file could not be
    /// read or the download did not finish, so whether an update exists is not known.
    /// </summary>
    public enum ProgramUpdateStatus
    {
        NoUpdate = 0,
        LocalUpdateWaiting = 1,
        RemoteUpdateAvailable = 2,
        UpdateDownloaded = 3,
        DownloadError = 4,
        GeneralError = 5,
        ProxyAbort = 6,
        Unknown = 7
    }
}
