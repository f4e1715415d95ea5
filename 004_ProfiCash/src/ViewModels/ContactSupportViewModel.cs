/*
 * Backs the contact-support panel. It reads the bank's web address and support email from
 * configuration, asks the native database layer whether remote support is available, and lists
 * local log and trace files that can be attached to a support email. The constructor does the
 * configuration and native lookups once, and LoadData fills ProtocolList later on a background
 * task. OpenEmail combines the ticked recipient options with the selected ProtocolFile entries and
 * hands both to the Windows API service, so the view must set the checkbox flags and
 * SelectedProtocols before that command runs.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Transient registration, so each resolution of IContactSupportViewModel builds a new instance
    /// and repeats the constructor's configuration and native lookups.
    /// </summary>
    [IoCRegistration(typeof(IContactSupportViewModel), IoCInstantiationType.Transient)]
    public class ContactSupportViewModel : DockingViewModel, IContactSupportViewModel, ILoadDataViewModel
    {
        #region Constants
        #endregion


        #region Private members
        private DelegateCommand openInternetCommand;
        private DelegateCommand openEmailCommand;
        private DelegateCommand startRemoteAccessCommand;
        private bool isBankEmailChecked;
        private bool isSecondEmailChecked;
        private ObservableRangeCollection<ProtocolFile> protocolList;
        private bool showLoadingPanel;
        private bool showRemoteAccess;
        private string remoteAccessPhoneNumber;
        /// <summary>
        /// Backing field for IsProtocolChecked; when it is true, getEmailAttachments turns
        /// SelectedProtocols into attachment paths.
        /// </summary>
        public bool isProtocolChecked;
        #endregion

        #region Properties
        public string BankUri { get; set; }
        public string BankEmail { get; set; }
        public string SecondEmail { get; set; }

        /// <summary>
        /// Created lazily on first access and never replaced, so a binding keeps seeing the same
        /// instance; LoadData appends to it without clearing it first.
        /// </summary>
        public ObservableRangeCollection<ProtocolFile> ProtocolList
        {
            get
            {
                return protocolList ?? (protocolList = new ObservableRangeCollection<ProtocolFile>());
            }
        }

        /// <summary>
        /// Holds the view's current selection as plain objects; getEmailAttachments casts each
        /// entry to ProtocolFile, so only ProtocolFile instances may be here while
        /// IsProtocolChecked is true.
        /// </summary>
        private List<object> selectedProtocols = new List<object>();
        public List<object> SelectedProtocols
        {
            get
            {
                return selectedProtocols;
            }
            set
            {
                selectedProtocols = value;
            }
        }

        public bool IsBankEmailChecked
        {
            get
            {
                return isBankEmailChecked;
            }
            set
            {
                // IsEmailReady is computed from this flag, so it has to be re-announced whenever
                // the flag changes.
                isBankEmailChecked = value;
                RaisePropertyChanged(() => IsEmailReady);
            }
        }

        public bool IsSecondEmailChecked
        {
            get
            {
                return isSecondEmailChecked;
            }
            set
            {
                isSecondEmailChecked = value;
                RaisePropertyChanged(() => IsEmailReady);
            }
        }

        /// <summary>
        /// True when at least one recipient option is ticked; it has no backing field and relies on
        /// the two checkbox setters to announce its changes.
        /// </summary>
        public bool IsEmailReady
        {
            get
            {
                return IsBankEmailChecked || IsSecondEmailChecked;
            }
        }

        public bool IsProtocolChecked
        {
            get
            {
                return isProtocolChecked;
            }
            set
            {
                isProtocolChecked = value;
                RaisePropertyChanged(() => IsProtocolChecked);
            }
        }

        public bool ShowLoadingPanel
        {
            get
            {
                return showLoadingPanel;
            }
            set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        /// <summary>
        /// Set only in the constructor from the native lookup and never announced, so its value is
        /// fixed for the lifetime of the instance.
        /// </summary>
        public bool ShowRemoteAccess
        {
            get
            {
                return showRemoteAccess;
            }
        }

        /// <summary>
        /// With a non-empty phone number the number is inserted into the first caption template;
        /// otherwise the text without a phone number is returned.
        /// </summary>
        public string RemoteAccessInfoText
        {
            get
            {
                if (!String.IsNullOrEmpty(remoteAccessPhoneNumber))
                    return String.Format(Captions.ContactSupport_RemoteAccessInfoWithPhone, remoteAccessPhoneNumber);
                else
                    return Captions.ContactSupport_RemoteAccessInfoWithoutPhone;
            }
        }
        #endregion


        #region Commands
        public ICommand OpenInternetCommand
        {
            get
            {
                // Created once and reused; the lambda reads BankUri each time it executes, so
                // later changes to BankUri take effect.
                return openInternetCommand = openInternetCommand ?? new DelegateCommand(() => UrlHelper.OpenUrl(BankUri));
            }
        }

        public ICommand OpenEmailCommand
        {
            get
            {
                return openEmailCommand = openEmailCommand ?? new DelegateCommand(OpenEmail);
            }
        }

        public ICommand StartRemoteAccessCommand
        {
            get
            {
                // Each execution creates a fresh CDatabaseNative to start the remote support
                // session.
                return startRemoteAccessCommand = startRemoteAccessCommand ?? new DelegateCommand(() => new CDatabaseNative().gad_start_OnlineSupport());
            }
        }
        #endregion


        #region Constructors
        public ContactSupportViewModel() : base(Guid.Empty, Captions.RibbonButton_ContactSupportCaption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            var bullService = IoC.Get<IConfigurationService>();
            // An empty or missing "internet" entry in the ProfiCash INI configuration is replaced
            // by the built-in address below.
            BankUri = bullService.GetValue<string>("internet", "INI", ConfigFile.ProfiCash);
            if (String.IsNullOrEmpty(BankUri))
                BankUri = "www.bank.example/firmenkunden.html";

            // A configured bank email pre-ticks the bank recipient option through the property
            // setter, which also announces IsEmailReady; without one, a null value becomes an
            // empty string.
            BankEmail = bullService.GetValue<string>("email", "INI", ConfigFile.ProfiCash);
            if (String.IsNullOrEmpty(BankEmail))
                BankEmail = String.Empty;
            else
                IsBankEmailChecked = true;

            var ddn = new CDatabaseNative();
            var remoteUrlBytes = new byte[600];
            var remotePhoneNumberBytes = new byte[600];
            // The native call fills both 600-byte buffers, and a return value of 1 or more enables
            // remote access. The phone number is read from its buffer whatever the return value
            // is, and RemoteAccessInfoText falls back to its phone-less text when that string is
            // empty.
            showRemoteAccess = ddn.gad_getOnlineSupportUrl(remoteUrlBytes, remotePhoneNumberBytes) >= 1;
            remoteAccessPhoneNumber = remotePhoneNumberBytes.AsString();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null receiver list means validation failed and a message was already shown, so no mail
        /// is created; an empty list (no option ticked) still creates a mail with no recipients.
        /// </summary>
        private void OpenEmail()
        {
            var wbService = IoC.Get<IWindowsApiService>();

            var receiverList = getEmailReceivers();
            if (receiverList != null)
                wbService.CreateMail(String.Empty, String.Empty, receiverList, getEmailAttachments());
        }

        /// <summary>
        /// The bank address comes first, then each comma-separated entry of SecondEmail, trimmed,
        /// so "a, b" adds "a" and "b". It returns null after showing an error when the second
        /// option is ticked but SecondEmail is empty.
        /// </summary>
        private IEnumerable<String> getEmailReceivers()
        {
            var receiverList = new List<String>();

            if (IsBankEmailChecked)
                receiverList.Add(BankEmail);

            if (IsSecondEmailChecked)
            {
                if (String.IsNullOrEmpty(SecondEmail))
                {
                    var main = IoC.Get<IMainWindowViewModel>();
                    main.ShowMessageBox(Captions.ContactSupport_SecondaryMailInvalid_Caption, Captions.Dialog_Error_Title, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);

                    return null;
                }

                var emailList = SecondEmail.Split(new char[] { ',' });
                foreach (var mail in emailList)
                {
                    receiverList.Add(mail.Trim());
                }
            }

            return receiverList;
        }

        /// <summary>
        /// Returns null rather than an empty sequence when attachments are not wanted. The Select
        /// is lazy, so the cast to ProtocolFile happens when the caller enumerates the result,
        /// against whatever SelectedProtocols holds at that moment.
        /// </summary>
        private IEnumerable<String> getEmailAttachments()
        {
            if (IsProtocolChecked)
                return SelectedProtocols.Select(p => ((ProtocolFile)p).Path);
            else
                return null;
        }
        #endregion


        #region ILoadDataViewModel methods
        /// <summary>
        /// Runs through ILoadDataHelper, which supplies the token source tks. File probing fills a
        /// local list inside Task.Run, and ProtocolList is touched only after the await, in a
        /// single AddRange.
        /// </summary>
        public async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var protocols = new List<ProtocolFile>();

                // The token is passed to Task.Run but not checked inside the lambda, so
                // cancellation can only stop the probing before it starts.
                await Task.Run(() =>
                {
                    var userService = IoC.Get<IUserService>();
                    var user = userService.GetCurrentUser();
                    // Formats FrmNr with at least four digits, so an integral value of 7 gives
                    // "0007"; this prefix names the user-specific .PTK files below.
                    var fileName = String.Format("{0,0:d4}", user.FrmNr);

                    var configService = IoC.Get<IConfigurationService>();
                    // Single files are looked up in the "daten" folder from the BASE
                    // configuration, and trace folders under the "prgdaten" folder from the
                    // PROFISHARE configuration.
                    var userPath = configService.GetValue<string>("daten", "INI", ConfigFile.BASE);
                    var profiShareFolder = configService.GetValue<string>("prgdaten", "INI", ConfigFile.PROFISHARE);

                    var ptk = true;
                    var hbci = true;
                    var ebics = true;
                    var logHbci = true;
                    var logEbics = true;

                    (var fileInfo, var directory) = (new FileInfo(Path.Combine(userPath, "Profi cash.log")), default(DirectoryInfo));
                    // Missing files are skipped, so the list holds only files that existed at
                    // probing time, in the order they are checked here.
                    if (fileInfo.Exists)
                        protocols.Add(new ProtocolFile(fileInfo.FullName));

                    (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, "Profi cash Update.log")), default(DirectoryInfo));
                    if (fileInfo.Exists)
                        protocols.Add(new ProtocolFile(fileInfo.FullName));

                    if (ptk)
                    {
                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, fileName + ".PTK")), default(DirectoryInfo));
                        if (fileInfo.Exists)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));
                    }

                    if (logHbci)
                    {
                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, fileName + "HBCI.PTK")), default(DirectoryInfo));
                        if (fileInfo.Exists && hbci)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));

                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, "HBCI_DAT.TRC")), default(DirectoryInfo));
                        if (fileInfo.Exists)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));

                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, "HBCI_TRC.TRC")), default(DirectoryInfo));
                        if (fileInfo.Exists)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));

                        (fileInfo, directory) = (default(FileInfo), new DirectoryInfo(Path.Combine(profiShareFolder, "HBCI", "TRACES")));
                        // A missing TRACES folder is skipped; otherwise every file matching each
                        // pattern is added, grouped by pattern in the order of the loops.
                        if (directory.Exists)
                        {
                            foreach (var f in directory.GetFiles("hbci_trc_*.trc"))
                                protocols.Add(new ProtocolFile(f.FullName));

                            foreach (var f in directory.GetFiles("hbci_dat_*.trc"))
                                protocols.Add(new ProtocolFile(f.FullName));

                            foreach (var f in directory.GetFiles("tr*.trc"))
                                protocols.Add(new ProtocolFile(f.FullName));
                        }
                    }

                    if (logEbics)
                    {
                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, fileName + "DFUE.PTK")), default(DirectoryInfo));
                        if (fileInfo.Exists && ebics)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));

                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, "EBICS_TRC.TRC")), default(DirectoryInfo));
                        if (fileInfo.Exists)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));

                        (fileInfo, directory) = (new FileInfo(Path.Combine(userPath, "EBICS_KRN.TRC")), default(DirectoryInfo));
                        if (fileInfo.Exists)
                            protocols.Add(new ProtocolFile(fileInfo.FullName));

                        (fileInfo, directory) = (default(FileInfo), new DirectoryInfo(Path.Combine(profiShareFolder, "EBICS", "TRACES")));
                        // EBICS traces are gathered the same way from the EBICS\TRACES folder
                        // under the PROFISHARE data folder.
                        if (directory.Exists)
                        {
                            foreach (var f in directory.GetFiles("ebics_trc_*.trc"))
                                protocols.Add(new ProtocolFile(f.FullName));

                            foreach (var f in directory.GetFiles("ebics_krn_*.trc"))
                                protocols.Add(new ProtocolFile(f.FullName));
                        }
                    }

                }, tks.Token);

                // Runs after the background task completes, so the bound collection is changed
                // outside Task.Run; calling LoadData again appends the files again rather than
                // replacing them.
                ProtocolList.AddRange(protocols);
            });
        }

        public async Task AbortLoading()
        {
            // Hands cancellation of a running LoadData to ILoadDataHelper.
            await ILoadDataHelper.AbortLoading(this);
        }
        #endregion


        #region ProtocolFile model
        /// <summary>
        /// Row model for one log or trace file, filled once from the file system in the
        /// constructor; its properties do not follow later changes to the file.
        /// </summary>
        public class ProtocolFile
        {
            public ProtocolFile(String path)
            {
                Path = path;

                // These placeholder values stay when the file does not exist at construction time.
                Name = "N.N.";
                Date = "N.N.";
                Size = "N.N.";

                var file = new FileInfo(path);
                if (file.Exists)
                {
                    Name = file.Name;
                    Date = file.LastWriteTime.ToString();

                    // Starts at 1 GiB and shifts right by 10 bits (divides by 1024) until the
                    // whole-number quotient is non-zero or the factor reaches 1, which picks the
                    // largest unit giving at least 1.
                    var sizeFactor = 1024L * 1024L * 1024L;

                    while (sizeFactor > 1)
                    {
                        var fileSize = file.Length / sizeFactor;
                        if (fileSize > 0)
                            break;
                        else
                            sizeFactor = sizeFactor >> 10;
                    }

                    // The quotient is truncated and the suffix follows the final factor: 5,000
                    // bytes stop at factor 1024 and give "4 KB", 500 bytes fall through to factor
                    // 1 and give "500  B", and an empty file gives "0  B". Sizes of 1 GiB and more
                    // stay in GB, so 3 GiB gives "3 GB".
                    Size = (file.Length / sizeFactor).ToString() + (sizeFactor < 1024L ? "  B" : sizeFactor < 1024L * 1024L ? " KB" : sizeFactor < 1024L * 1024L * 1024L ? " MB" : " GB");
                }
            }

            #region Properties
            public string Name { get; set; }
            public string Date { get; set; }
            public string Size { get; set; }
            public string Path { get; set; }
            #endregion
        }
        #endregion

    }
}
