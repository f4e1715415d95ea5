/*
 * Program update contract. Three async checks take the installed version string: one combined with
 * download, one offline, and one remote with an auto flag. Each returns a ProgramUpdateStatus.
 * ApplyUpdate has no result. Registered callbacks receive a DownloadStatusMessage plus a long, an
 * int and a long.
 */
using System;
using System.Threading.Tasks;

namespace ProfiCash.Interfaces.Services
{
    public interface IProgramUpdateService
    {
        Task<ProgramUpdateStatus> CheckAndDownloadUpdate(string installedVersion);
        Task<ProgramUpdateStatus> CheckForOfflineUpdate(string installedVersion);
        Task<ProgramUpdateStatus> CheckForRemoteUpdate(string installedVersion, bool auto);

        void ApplyUpdate();

        string GetUpdateInfoFilename();
        string GetSpecialMessage();
        void RegisterDownloadStatusCallback(Action<DownloadStatusMessage, long, int, long> callback);
        void UnregisterDownloadStatusCallback(Action<DownloadStatusMessage, long, int, long> callback);
    }
}
