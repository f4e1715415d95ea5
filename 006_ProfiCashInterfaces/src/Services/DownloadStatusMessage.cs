/*
 * Download status kinds with explicit values 0 to 2; Progress is numbered after Finished.
 */
namespace ProfiCash.Interfaces.Services
{
    public enum DownloadStatusMessage
    {
        Started = 0,
        Finished = 1,
        Progress = 2
    }
}
