/*
 * Checks a download server for a newer program version, downloads its installer and starts it.
 * Each check first builds a proxy. CheckRemote then fetches and parses the reference file under a
 * process-wide lock and hands the installer entry to a step supplied by the caller.
 * CheckForRemoteUpdate only saves an info page into a temp folder, while CheckAndDownloadUpdate
 * downloads the installer into an update folder below the configured data directory.
 * CheckForOfflineUpdate later reads the reference file left in that folder to report an installer
 * that is ready for ApplyUpdate.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Updater;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IProgramUpdateService))]
    public class ProgramUpdateService : Service, IProgramUpdateService
    {
        private const string UPDATE_INFO_FILENAME = "info.htm";
        /// <summary>
        /// The lock is static, so one lock covers every instance. CheckRemote and
        /// CheckForOfflineUpdate each hold it for their whole run, including the download step
        /// passed to CheckRemote. As a result, one check in this process does not parse a reference
        /// file while another check rewrites it.
        /// </summary>
        private static readonly SemaphoreSlim mutex = new SemaphoreSlim(1, 1);

        /// <summary>
        /// The reference file name comes from the AFU ini. It is used both as the remote name under
        /// the update URL and as the local file name.
        /// </summary>
        private readonly string referenceFile;
        private readonly string programPath;
        /// <summary>
        /// This is the persistent download target below the configured data folder.
        /// CheckAndDownloadUpdate fills it, and CheckForOfflineUpdate and ApplyUpdate read from it.
        /// </summary>
        private readonly string updateFolderPath;
        /// <summary>
        /// CheckForRemoteUpdate writes here. Files in this folder do not count as a waiting offline
        /// update.
        /// </summary>
        private readonly string updateTempFolderPath;

        private readonly IConfigurationService configService;
        private readonly IUserService userService;
        private readonly IInternetOptionsService internetService;

        private readonly IMainWindowViewModel mainWindowViewModel;

        /// <summary>
        /// Holds the message from the most recently parsed reference file. It stays null until a
        /// check stores one.
        /// </summary>
        private string lastSpecialMessage;

        /// <summary>
        /// This field hides the base class Log property, so all logging in this class goes to the
        /// logger named Updater.
        /// </summary>
        private ProfiCash.Common.Logger Log = ProfiCash.Common.Logger.Get("Updater");

        /// <summary>
        /// The arguments are the status, the bytes received so far across all files, the overall
        /// percent and the total expected bytes. Started and Finished are raised with zeros.
        /// </summary>
        private event Action<DownloadStatusMessage, long, int, long> DownloadStatusChanged;

        public ProgramUpdateService(IConfigurationService configService, IUserService userService, IInternetOptionsService internetService,
            IMainWindowViewModel mainWindowViewModel)
        {
            this.configService = configService;
            this.userService = userService;
            this.internetService = internetService;

            this.mainWindowViewModel = mainWindowViewModel;

            this.programPath = Path.GetDirectoryName(ProfiCash.Common.PathUtils.ApplicationPath);
            this.updateFolderPath = Path.Combine(configService.GetValue<string>("Daten", "INI"), "Update");
            this.updateTempFolderPath = Path.Combine(Path.GetTempPath(), "Profi cash Update.TMP");            

            this.referenceFile = configService.GetValue<string>("refdat", "CONNECT", ConfigFile.AFU_Ini);
        }        

        public async Task<ProgramUpdateStatus> CheckAndDownloadUpdate(string installedVersion)
        {
            // A null proxy means the user cancelled the proxy credential prompt in GetProxy.
            IWebProxy webProxy = await GetProxy();
            if (webProxy == null)
                return ProgramUpdateStatus.ProxyAbort;

            return await CheckRemote(this.updateFolderPath, installedVersion, webProxy, async (updatedFileList, proxy) =>
            {
                Log.Info($"Found {updatedFileList.Count()} files with updates. Checking for files to download...");

                List<ProgramFileUpdateInformation> downloadFileList = new List<ProgramFileUpdateInformation>();

                foreach (ProgramFileUpdateInformation updatedFile in updatedFileList)
                {
                    // Entries marked Manual_Always are skipped and never downloaded here.
                    if (updatedFile.CheckMethod == ProgramFileUpdateCheckMethod.Manual_Always)
                        continue;

                    FileInfo localFileInfo = new FileInfo(Path.Combine(this.updateFolderPath, updatedFile.CompressedFileName));

                    // Check if we already have the latest version - same file name and same file length
                    if (localFileInfo.Exists && localFileInfo.Length == updatedFile.FileSize)
                        continue;

                    Log.Info($"Adding file {localFileInfo.Name} to download list.");
                    downloadFileList.Add(updatedFile);
                }

                // An empty list still returns true. So when the installer is already present with
                // the expected size, the result is UpdateDownloaded without any transfer. A failed
                // download gives Unknown.
                bool downloadResult = await DownloadUpdatedFiles(this.ConstructUpdateUrl(), this.updateFolderPath, downloadFileList, proxy);

                Log.Info($"Finished downloading updated files.");

                return downloadResult ? ProgramUpdateStatus.UpdateDownloaded : ProgramUpdateStatus.Unknown;
            });            
        }

        public async Task<ProgramUpdateStatus> CheckForRemoteUpdate(string installedVersion, bool auto)
        {
            // Update checks are enabled only when CHECK_UPDATE is exactly 1.
            bool check = configService.GetValue<int>("CHECK_UPDATE", "INI", ConfigFile.AFU_Ini) == 1;
            if (!check)
                return ProgramUpdateStatus.NoUpdate;

            string lastCheckDay = configService.GetValue<string>("CHECK_DATUM", "INI", ConfigFile.AFU_Ini);

            if (auto && check)
            {
                // Automatic checks run at most once a day: a stored yyyyMMdd value of today or
                // later skips the check. An empty or unparseable value never skips it, and manual
                // checks ignore the stored date.
                bool isLastCheckParsed = DateTime.TryParseExact(lastCheckDay, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime lastCheckDateTime);

                if (!string.IsNullOrEmpty(lastCheckDay) && isLastCheckParsed && lastCheckDateTime.Date >= DateTime.Today)
                    return ProgramUpdateStatus.NoUpdate;
            }

            IWebProxy webProxy = await GetProxy();
            if (webProxy == null)
            {
                // The date is stored even when the credential prompt is cancelled, so automatic
                // checks do not prompt again on the same day.
                this.configService.SetValue<string>("CHECK_DATUM", DateTime.Today.ToString("yyyyMMdd"), "INI", ConfigFile.AFU_Ini);
                return ProgramUpdateStatus.ProxyAbort;
            }

            ProgramUpdateStatus status = await CheckRemote(this.updateTempFolderPath, installedVersion, webProxy, async (updatedFileList, proxy) =>
            {
                Log.Info($"Found {updatedFileList.Count()} files with updates.");

                // Download info file
                await DownloadFile(this.ConstructUpdateUrl() + "/" + UPDATE_INFO_FILENAME, UPDATE_INFO_FILENAME, this.updateTempFolderPath, proxy);

                // The info page is saved in the temp folder, at the path that
                // GetUpdateInfoFilename returns.
                return ProgramUpdateStatus.RemoteUpdateAvailable;
            });

            // Only GeneralError and Unknown leave the date unchanged, so a failed check is retried
            // at the next automatic start. NoUpdate and RemoteUpdateAvailable mark today as
            // checked.
            if (status != ProgramUpdateStatus.GeneralError && status != ProgramUpdateStatus.Unknown)
            {
                this.configService.SetValue<string>("CHECK_DATUM", DateTime.Today.ToString("yyyyMMdd"), "INI", ConfigFile.AFU_Ini);
            }

            return status;
        }

        public async Task<ProgramUpdateStatus> CheckForOfflineUpdate(string installedVersion)
        {
            Log.Info($"Checking for downloaded update ready to install...");

            // Uses the same static lock as CheckRemote, so this method does not read the reference
            // file while a remote check in this process rewrites it.
            await mutex.WaitAsync();

            try
            {
                return await Task.Run(() =>
                {
                    // The local variable shadows the field, which only supplies the file name. It
                    // points at the reference file that CheckAndDownloadUpdate left in the update
                    // folder; without that file the result is NoUpdate.
                    string referenceFile = Path.Combine(this.updateFolderPath, this.referenceFile);
                    if (File.Exists(referenceFile))
                    {
                        Log.Info($"Reference file found in update folder. Checking for updated files...");

                        ProgramUpdateInformation programUpdateInformation = RefDatParser.ParseReferenceFile(referenceFile);
                        bool updateAvailable = FileUtils.CheckForUpdate(programUpdateInformation, installedVersion);

                        if (updateAvailable)
                        {
                            // The message is stored only when the local reference file announces a
                            // newer version.
                            this.lastSpecialMessage = programUpdateInformation.Message;

                            // Check if the installer is downloaded
                            if (FileUtils.CheckForInstallerDownloaded(programUpdateInformation, this.updateFolderPath))
                            {
                                Log.Info("Update available and installer downloaded. Offline update available.");
                                return ProgramUpdateStatus.LocalUpdateWaiting;
                            }
                            else
                            {
                                Log.Info("Update available, but installer not downloaded yet. Offline update not available.");
                                return ProgramUpdateStatus.NoUpdate;
                            }
                        }
                        else
                        {

                            Log.Info($"Latest version already installed. No update available.");
                            return ProgramUpdateStatus.NoUpdate;
                        }
                    }
                    return ProgramUpdateStatus.NoUpdate;
                });
            }
            catch (Exception ex)
            {
                Log.Error("An error occurred during CheckForOfflineUpdate:", ex);
                // Any exception from parsing or from the file checks becomes GeneralError. The
                // lock is released in finally in every case.
                return ProgramUpdateStatus.GeneralError;
            }
            finally
            {
                mutex.Release();
            }
        }

        public string GetUpdateInfoFilename()
        {
            // This is where CheckForRemoteUpdate saves the info page when it finds an update.
            return Path.Combine(this.updateTempFolderPath, UPDATE_INFO_FILENAME);
        }

        public void ApplyUpdate()
        {
            string iniPath = IniFileHelper.GetWpcIniPath();
            string programPath = Path.GetDirectoryName(ProfiCash.Common.PathUtils.ApplicationPath);

            // Builds the installer command line in the form /update /maindir="<program folder>"
            // /ini="<ini path>". Each path is quoted so that spaces in it survive.
            string updateOptions = "/update /maindir=\"" + programPath + "\" /ini=\"" + iniPath + "\"";

            Log.Info("Starting Profi cash Update using options: " + updateOptions);

            try
            {
                // The installer starts from the update folder, and the main window closes only
                // after a successful start. A missing or unstartable executable raises
                // Win32Exception, which shows an error box instead and leaves the window open.
                Process.Start(Path.Combine(this.updateFolderPath, "Profi_cash_13_Installer.exe"), updateOptions);
                this.mainWindowViewModel.Close();
            }
            catch (Win32Exception ex)
            {
                Log.Error("Could not execute program updater: ", ex);
                this.mainWindowViewModel.ShowMessageBox(
                    Common.Resources.Captions.ProgramUpdate_ErrorExecutingUpdater,
                    Common.Resources.Captions.ApplicationName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK
                );
            }
        }

        public string GetSpecialMessage()
        {
            // Returns the message from the last check that stored one, or null if none has.
            return lastSpecialMessage;
        }        

        /// <summary>
        /// Callbacks receive the events raised by DownloadUpdatedFiles. Registering the same
        /// delegate twice makes it run twice, until it has been unregistered twice.
        /// </summary>
        public void RegisterDownloadStatusCallback(Action<DownloadStatusMessage, long, int, long> callback)
        {
            this.DownloadStatusChanged += callback;
        }

        public void UnregisterDownloadStatusCallback(Action<DownloadStatusMessage, long, int, long> callback)
        {
            this.DownloadStatusChanged -= callback;
        }

        /// <summary>
        /// Each of dir, url and scheme from the CONNECT section falls back to a built-in default
        /// when empty. The parts are joined as scheme, "://", server, "/", dir, and trailing
        /// slashes are removed. For example, a dir of "auto/upd13/" gives a base URL ending in
        /// "auto/upd13", so callers can append "/" and a file name.
        /// </summary>
        private string ConstructUpdateUrl()
        {
            string url = configService.GetValue<string>("dir", "CONNECT", ConfigFile.AFU_Ini);
            string server = configService.GetValue<string>("url", "CONNECT", ConfigFile.AFU_Ini);
            string schema = configService.GetValue<string>("scheme", "CONNECT", ConfigFile.AFU_Ini);

            if (string.IsNullOrEmpty(url))
            {
                url = "auto/upd13";
            }
            if (string.IsNullOrEmpty(server))
            {
                server = "download-server.example";
            }
            if (string.IsNullOrEmpty(schema))
            {
                schema = "https";
            }

            string updateServerUrl = schema + "://" + server + "/" + url;
            if (string.IsNullOrEmpty(updateServerUrl))
                updateServerUrl = null;
            else
                updateServerUrl = updateServerUrl.TrimEnd(new char[] { '/' });            

            return updateServerUrl;
        }        

        /// <summary>
        /// Downloads the reference file into folderPath and parses it. When it announces a newer
        /// version, the method passes a one-entry list holding only the installer entry to
        /// changesFoundFunc, whose status becomes the result. Otherwise the result is Unknown when
        /// the reference download fails with a web error, NoUpdate when there is no newer version,
        /// and GeneralError when installer info is missing or any exception occurs.
        /// </summary>
        private async Task<ProgramUpdateStatus> CheckRemote(string folderPath, string installedVersion, IWebProxy proxy, Func<IEnumerable<ProgramFileUpdateInformation>, IWebProxy, Task<ProgramUpdateStatus>> changesFoundFunc)
        {
            // The lock is held until changesFoundFunc finishes, so installer downloads are covered
            // too. The outer finally releases it even when the inner catch returns.
            await mutex.WaitAsync();

            try
            {
                string updateBaseUri = this.ConstructUpdateUrl();
                Log.Info($"Checking for available update at {updateBaseUri}...");

                try
                {
                    // The download, parsing and the caller's step run on the thread pool.
                    return await Task.Run(async () =>
                    {
                        Log.Info($"Downloading reference file...");

                        // Download reference file
                        if (await DownloadFile(updateBaseUri + "/" + referenceFile, referenceFile, folderPath, proxy))
                        {
                            Log.Info($"Checking for update...");

                            ProgramUpdateInformation programUpdateInformation = RefDatParser.ParseReferenceFile(Path.Combine(folderPath, this.referenceFile));
                            bool updateAvailable = FileUtils.CheckForUpdate(programUpdateInformation, installedVersion);
                            // The message is stored even when no update is found, so
                            // GetSpecialMessage reflects the last reference file read from the
                            // server.
                            this.lastSpecialMessage = programUpdateInformation.Message;

                            if (updateAvailable)
                            {
                                // Check if an installer to self update is available
                                ProgramFileUpdateInformation installerFileInfo = RefDatParser.GetInstallerFileInfo(programUpdateInformation);

                                if (installerFileInfo != null)
                                {
                                    List<ProgramFileUpdateInformation> updatedFileList = new List<ProgramFileUpdateInformation>()
                                    {
                                        installerFileInfo
                                    };

                                    return await changesFoundFunc(updatedFileList, proxy);
                                }
                                else
                                {
                                    Log.Error("refprofi.dat does not contain installer info - no update available");
                                    return ProgramUpdateStatus.GeneralError;
                                }
                            }
                            else
                            {

                                Log.Info($"No update available.");
                                return ProgramUpdateStatus.NoUpdate;
                            }
                        }
                        else
                        {
                            Log.Error($"Cound not download reference file - update check not possible!");
                            return ProgramUpdateStatus.Unknown;
                        }
                    });
                }
                catch (Exception ex)
                {
                    Log.Error("An error occurred during CheckRemote:", ex);
                    return ProgramUpdateStatus.GeneralError;
                }
            }
            finally
            {
                mutex.Release();
            }
        }

        /// <summary>
        /// Saves fileUri as localFileName in folderPath, first creating the folder and deleting any
        /// existing file. It returns true on success and false on a WebException. Access and I/O
        /// errors are logged and rethrown, and CheckRemote turns them into GeneralError. The
        /// optional updateProgress receives bytes received, percent and total for this file.
        /// </summary>
        private async Task<bool> DownloadFile(string fileUri, string localFileName, string folderPath, IWebProxy proxy, Action<long, int, long> updateProgress = null)
        {
            Log.Info("Trying to download " + fileUri + "...");

            using (WebClient client = new WebClient())
            {
                // Adds TLS 1.2 to the protocol set unless the system default is in use. The
                // setting is static, so it applies to every later connection in the process.
                if (ServicePointManager.SecurityProtocol != SecurityProtocolType.SystemDefault)
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                // Bypasses every cache, so each call fetches the server's current copy of the
                // file.
                client.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                client.DownloadProgressChanged += (sender, e) => updateProgress?.Invoke(e.BytesReceived, e.ProgressPercentage, e.TotalBytesToReceive);
                client.Proxy = proxy;

                string localFileFullPath = string.Empty;
                try
                {
                    localFileFullPath = Path.Combine(folderPath, localFileName);

                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);

                    if (File.Exists(localFileFullPath))
                        File.Delete(localFileFullPath);

                    await client.DownloadFileTaskAsync(fileUri, localFileFullPath);

                    Log.Info($"Downloaded {fileUri} to {localFileFullPath}");

                    return true;
                }
                catch (UnauthorizedAccessException e)
                {
                    Log.Error($"Access exception while trying to download {fileUri} to {localFileFullPath} - HResult {e.HResult}", e);
                    throw;
                }
                catch (IOException e)
                {
                    Log.Error($"I/O error while trying to download {fileUri} to {localFileFullPath}", e);
                    throw;
                }
                catch (WebException e)
                {
                    Log.Error($"Error downloading file {localFileName}: {e.Message}");
                    return false;
                }
            }
        }

        /// <summary>
        /// Downloads the listed files in order and stops at the first one that returns false.
        /// Finished is raised both on that stop and on normal completion.
        /// </summary>
        private async Task<bool> DownloadUpdatedFiles(string updateBaseUri, string folderPath, IEnumerable<ProgramFileUpdateInformation> downloadFileList, IWebProxy proxy)
        {
            long totalDownloadSize = downloadFileList.Sum(x => x.FileSize);
            long totalBytesDownloaded = 0;

            DownloadStatusChanged?.Invoke(DownloadStatusMessage.Started, 0, 0, 0);

            foreach (ProgramFileUpdateInformation fileInfo in downloadFileList)
            {
                bool result = await DownloadFile(updateBaseUri + "/" + fileInfo.CompressedFileName, Path.Combine(folderPath, fileInfo.CompressedFileName), folderPath, proxy,
                    (d, p, t) =>
                    {
                        long currentTotalBytes = totalBytesDownloaded + d;
                        // The overall percent uses the sizes declared in the reference data. With
                        // files of 1000 and 3000 bytes, 500 bytes into the second gives (1000 +
                        // 500) / 4000 * 100 = 37.5, which rounds to 38.
                        int currentTotalProgress = Convert.ToInt32(Math.Round((currentTotalBytes / (double)totalDownloadSize) * 100.0, 0));
                        DownloadStatusChanged?.Invoke(DownloadStatusMessage.Progress, currentTotalBytes, currentTotalProgress, totalDownloadSize);
                    });

                if (!result)
                {
                    DownloadStatusChanged?.Invoke(DownloadStatusMessage.Finished, 0, 0, 0);
                    return false;
                }

                // Adds the declared size rather than the bytes actually received, so progress for
                // the next file starts from the sum of declared sizes.
                totalBytesDownloaded += fileInfo.FileSize;
            }

            DownloadStatusChanged?.Invoke(DownloadStatusMessage.Finished, 0, 0, 0);

            return true;
        }

        /// <summary>
        /// Returns null only when the user cancels the credential prompt, and callers treat that as
        /// ProxyAbort.
        /// </summary>
        private async Task<IWebProxy> GetProxy()
        {
            IInternetOptions internetOptions = this.internetService.Get();
            if (internetOptions.Provider == Common.Enums.InternetProvider.HTTP_Proxy)
            {
                WebProxy proxy = new WebProxy();
                if (internetOptions.ProxyAuth == true)
                {
                    // A missing stored user or password opens the credential view. Credentials
                    // entered there are set on this proxy only and are not written back here.
                    if (string.IsNullOrEmpty(internetOptions.Proxy_User) || string.IsNullOrEmpty(internetOptions.Proxy_Pass))
                    {
                        bool entered = false;

                        await this.mainWindowViewModel.ShowProxyCredentialsView((ok, username, password) =>
                        {
                            entered = ok;
                            if (ok)
                            {
                                proxy.Credentials = new NetworkCredential(username, password);
                            }
                        });
                        if (!entered)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        proxy.Credentials = new NetworkCredential(internetOptions.Proxy_User, internetOptions.Proxy_Pass);
                    }
                }
                else
                {
                    // Without proxy authentication, the logged-on user's default credentials are
                    // sent.
                    proxy.Credentials = CredentialCache.DefaultCredentials;
                }
                string address = internetOptions.Proxyadresse + ((!string.IsNullOrEmpty(internetOptions.Proxyanschluss)) ? (":" + internetOptions.Proxyanschluss) : string.Empty);
                if (!address.ToLowerInvariant().StartsWith("http://") && !address.ToLowerInvariant().StartsWith("https://"))
                {
                    address = "http://" + address;
                }
                proxy.Address = new Uri(address);

                return proxy;
            }
            else
            {
                // Any provider other than HTTP_Proxy uses the system proxy settings with default
                // credentials.
                IWebProxy proxy = WebRequest.GetSystemWebProxy();
                proxy.Credentials = CredentialCache.DefaultCredentials;
                return proxy;
            }
        }
    }
}
