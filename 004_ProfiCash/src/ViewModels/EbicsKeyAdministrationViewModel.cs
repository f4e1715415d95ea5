/*
 * Connects a native dialog, addressed by DIALOG_ID, to bindable members and commands for managing
 * EBICS keys and the safety medium. InitFromModel registers a string callback, opens the dialog
 * through CallBackend, and then wires change handlers and commands. From then on, user actions are
 * forwarded to the native side as db.dlg_button or db.dlg_char calls, carrying the numeric Id of
 * the member involved. The callback answers one request itself, which Base64-encodes a certificate
 * held in unmanaged memory. It passes every other request to
 * DataTransferViewModel.OpenNavAndDatatransfer.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// The Id values given to the members below are the same numbers the handlers pass to
    /// dlg_button. For example, ChangeSafetyMediaPath sends 14, which is the Id of
    /// DLG_127_PUSHBUTTON_SK_PFAD.
    /// </summary>
    [IoCRegistration(typeof(IEbicsKeyAdministrationViewModel))]
    public class EbicsKeyAdministrationViewModel : BackendViewModel, IEbicsKeyAdministrationViewModel
    {
        private const int DIALOG_ID = 127;
        #region [ EventCallBacks ]
        /// <summary>
        /// Mirrors an unmanaged block laid out as a 4-byte length followed by an inline 2048-byte
        /// buffer, 2052 bytes in all. PtrToStructure copies the whole buffer into data, but only
        /// the first len bytes are encoded.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ByteArray
        {
            /// <summary>
            /// Number of valid bytes in data. It must lie between 0 and 2048, or
            /// Convert.ToBase64String throws ArgumentOutOfRangeException.
            /// </summary>
            public int len;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] data;
        }

        #endregion
        /// <summary>
        /// All commands stay null until InitFromModel assigns them.
        /// </summary>
        public ICommand ChangeSafetyMediaPathCommand { get; private set; }
        public ICommand InitEbicsCommand { get; private set; }
        public ICommand ChangeKeyCommand { get; private set; }
        public ICommand ChangePasswordCommand { get; private set; }
        public ICommand LockEbicsAccessCommand { get; private set; }
        public ICommand CreateNewSafetyMediumCommand { get; private set; }
        public ICommand ImportExistingSafetyMediumCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }


        #region [ Controller ]
        /// <summary>
        /// Id 1 is the number Save sends to dlg_button.
        /// </summary>
        public CaptionMember DLG_127_PUSHBUTTON_SPEI { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };
        #endregion
        #region [ ListControls ]
        public CaptionMember BpdListCaption { get; } = new CaptionMember { Id = 3, Default = Captions.EbicsKeyManagement_BpdList_Caption };
        /// <summary>
        /// Selecting an item sends this Id 4 to the backend through BpdList_PropertyChanged.
        /// </summary>
        public EditSListMember BpdList { get; } = new EditSListMember { Id = 4 };
        #endregion
        #region [ Textboxes ]
        public CaptionMember ExternalNameTextCaption { get; } = new CaptionMember { Id = 5, Default = Captions.EbicsKeyManagement_ExternalNameText_Caption };
        public StringMember ExternalNameText { get; } = new StringMember { Id = 6 };
        public StringMember MethodText { get; } = new StringMember { Id = 7 };
        public CaptionMember PasswordSafetyMediumCaption { get; } = new CaptionMember { Id = 8, Default = Captions.EbicsKeyManagement_PasswordSafetyMedium_Caption };
        /// <summary>
        /// Every change of Value is pushed to the backend with dlg_char using this Id 9.
        /// </summary>
        public StringMember PasswordSafetyMedium { get; } = new StringMember { Id = 9 };
        public CaptionMember SafetyMediumTypeTextCaption { get; } = new CaptionMember { Id = 10, Default = Captions.EbicsKeyManagement_SafetyMediumTypeText_Caption };
        public StringMember SafetyMediumTypeText { get; } = new StringMember { Id = 11 };
        public CaptionMember SafetyMediaPathCaption { get; } = new CaptionMember { Id = 12, Default = Captions.EbicsKeyManagement_SafetyMediaPath_Caption };
        public StringMember SafetyMediaPath { get; } = new StringMember { Id = 13 };
        #endregion
        #region [ Buttons ]
        public CaptionMember DLG_127_PUSHBUTTON_INTERNET { get; } = new CaptionMember { Id = 15, Default = Captions.EbicsKeyManagement_InternetOptionsButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_SK_PFAD { get; } = new CaptionMember { Id = 14, Default = Captions.EbicsKeyManagement_SafetyMediaPathButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_INI_A004 { get; } = new CaptionMember { Id = 17, Default = Captions.EbicsKeyManagement_InitEbicsButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_HCS { get; } = new CaptionMember { Id = 18, Default = Captions.EbicsKeyManagement_ChangeKeyButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_PWA { get; } = new CaptionMember { Id = 19, Default = Captions.EbicsKeyManagement_ChangePasswordButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_SPERR { get; } = new CaptionMember { Id = 20, Default = Captions.EbicsKeyManagement_LockEbicsAccessButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_SK_NEU { get; } = new CaptionMember { Id = 21, Default = Captions.EbicsKeyManagement_CreateNewSafetyMediumButton_Caption };
        public CaptionMember DLG_127_PUSHBUTTON_MEDIUM_IMPORT { get; } = new CaptionMember { Id = 22, Default = Captions.EbicsKeyManagement_ImportExistingSafetyMediumButton_Caption };

        #endregion
        #region [ RadioButtons ]
        public CaptionMember DLG_127_TEXT_108 { get; } = new CaptionMember { Id = 24, Default = Captions.EbicsKeyManagement_CardReaderType_Caption };
        /// <summary>
        /// Both radio buttons send their own Id, 25 or 26, to dlg_button when they become checked.
        /// </summary>
        public CheckbuttonMember DLG_127_RADIOBUTTON_PCSC { get; } = new CheckbuttonMember { Id = 25, Default = Captions.EbicsKeyManagement_CardReader_PCSC_Caption };
        public CheckbuttonMember DLG_127_RADIOBUTTON_CTAPI { get; } = new CheckbuttonMember { Id = 26, Default = Captions.EbicsKeyManagement_CardReader_CTAPI_Caption };
        public CaptionMember DLG_127_TEXT_43 { get; } = new CaptionMember { Id = 27, Default = Captions.EbicsKeyManagement_ActiveCardReader_Caption };
        /// <summary>
        /// A new selection here sends Id 28 through DLG_127_LISTBUTTON_READER_PropertyChanged.
        /// </summary>
        public SListMember DLG_127_LISTBUTTON_READER { get; } = new SListMember { Id = 28 };
        #endregion

        public EbicsKeyAdministrationViewModel() : base(Captions.RibbonButton_EbicsKeyManagement) { }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel(t);
            // The callback is registered before the next line opens the dialog.
            RegisterCustomCallback(CustomCallback);
            // The action is empty, so only DIALOG_ID and t are handed to CallBackend.
            CallBackend(DIALOG_ID, (db, win) => { }, t);
            // Handlers are subscribed only after the initial backend call, so they react to later
            // changes only.
            BpdList.PropertyChanged += BpdList_PropertyChanged;
            DLG_127_LISTBUTTON_READER.PropertyChanged += DLG_127_LISTBUTTON_READER_PropertyChanged;
            DLG_127_RADIOBUTTON_PCSC.PropertyChanged += CardTypeChanged;
            DLG_127_RADIOBUTTON_CTAPI.PropertyChanged += CardTypeChanged;
            PasswordSafetyMedium.PropertyChanged += PasswordSafetyMedium_PropertyChanged;
            ChangeSafetyMediaPathCommand = new DelegateCommand(ChangeSafetyMediaPath);
            InitEbicsCommand = new DelegateCommand(InitEbics);
            ChangeKeyCommand = new DelegateCommand(ChangeKey);
            ChangePasswordCommand = new DelegateCommand(ChangePassword);
            LockEbicsAccessCommand = new DelegateCommand(LockEbicsAccess);
            CreateNewSafetyMediumCommand = new DelegateCommand(CreateNewSafetyMedium);
            ImportExistingSafetyMediumCommand = new DelegateCommand(ImportExistingSafetyMedium);
            SaveCommand = new DelegateCommand(Save);
        }

        /// <summary>
        /// Answers string requests from the backend. A request whose s starts with the certificate
        /// prefix expects t to hold an unmanaged address as decimal text. The reply is "0:"
        /// followed by the Base64 text of the certificate, or a bare "0" when t is missing or not a
        /// number.
        /// </summary>
        private string CustomCallback(string s, string t)
        {

            if (!String.IsNullOrEmpty(s))
            {
                if (s.StartsWith("CertficateBase64Encode"))
                {
                    long z = 0;
                    // An empty or non-numeric t returns "0" without reading any memory.
                    if (!String.IsNullOrEmpty(t) && long.TryParse(t, out z))
                    {
                        // Copies the full 2052-byte structure from the given address into managed
                        // memory.
                        ByteArray certificate = Marshal.PtrToStructure<ByteArray>(new IntPtr(z));
                        string encoded = certificateBase64Encode(certificate.data, certificate.len);
                        return "0:" + encoded;
                    }
                    else
                    {
                        return "0";
                    }
                }
            }
            // Every other request, including a null or empty s, is delegated.
            return DataTransferViewModel.OpenNavAndDatatransfer(this, s, t);
        }

        private void BpdList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property notifications from the list are ignored, so only a new selection
            // reaches the backend.
            if (e.PropertyName == nameof(EditSListMember.SelectedItem))
            {
                CallBackend(DIALOG_ID, (db, win) =>
                {
                    db.dlg_button(win, 4);
                }, "");
            }
        }

        private void ChangeSafetyMediaPath()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 14);
            }, "");
        }

        private void InitEbics()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 17);
            }, "");
        }

        private void ChangeKey()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 18);
            }, "");
        }

        /// <summary>
        /// Sends Id 19 to the backend. When the method text starts with "(EBICS 3", the user must
        /// first confirm with OK.
        /// </summary>
        private void ChangePassword()
        {
            bool run = true;
            // With no method text, run stays true and the password change goes straight to the
            // backend.
            if (MethodText != null && MethodText.Value != null)
            {
                if (MethodText.Value.StartsWith("(EBICS 3"))
                {
                    run = false;
                    // OKCancel with Cancel as the default button. Any result other than OK leaves
                    // run false, and nothing is sent.
                    if (MessageBoxResult.OK == IoC.Get<IMainWindowViewModel>().ShowMessageBox("Wichtiger Hinweis:\n\nWenn Sie das Passwort ändern, dann kann die Sicherheitsdatei nicht mehr mit älteren Versionen von Profi cash verwendet werden!\n\nWollen Sie das Passwort jetzt ändern?", "Profi cash", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel))
                    {
                        run = true;
                    }
                }
            }
            if (run == true)
            {
                CallBackend(DIALOG_ID, (db, win) =>
                {
                    db.dlg_button(win, 19);
                }, "");
            }
        }

        private void LockEbicsAccess()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 20);
            }, "");
        }

        private void CreateNewSafetyMedium()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 21);
            }, "");
        }

        private void ImportExistingSafetyMedium()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 22);
            }, "");
        }

        private void Save()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 1);
            }, "");
        }

        /// <summary>
        /// Shared by both radio buttons. Only a button that becomes checked sends its Id, so the
        /// button being unchecked at the same moment sends nothing. For example, checking CTAPI
        /// sends 26.
        /// </summary>
        private void CardTypeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CheckbuttonMember.Checked))
            {
                // The cast holds because this handler is subscribed only to the two
                // CheckbuttonMember radio buttons.
                CheckbuttonMember control = (CheckbuttonMember)sender;
                if (control.Checked)
                {
                    CallBackend(DIALOG_ID, (db, win) =>
                    {
                        db.dlg_button(win, control.Id);
                    }, "");
                }
            }
        }

        private void DLG_127_LISTBUTTON_READER_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SListMember.SelectedItem))
            {
                CallBackend(DIALOG_ID, (db, win) =>
                {
                    db.dlg_button(win, 28);
                }, "");
            }
        }

        /// <summary>
        /// Uses dlg_char rather than dlg_button and fires on every change of Value, not only on
        /// confirmation.
        /// </summary>
        private void PasswordSafetyMedium_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StringMember model = (StringMember)sender;
            if (e.PropertyName == nameof(StringMember.Value))
            {
                CallBackend(DIALOG_ID, (db, win) =>
                {
                    db.dlg_char(win, 9);
                }, "");
            }
        }

        /// <summary>
        /// Encodes bytes 0 to length-1 of the buffer. InsertLineBreaks splits the text into lines
        /// of 76 characters separated by CRLF. For example, length 3 gives 4 characters, and length
        /// 0 gives an empty string.
        /// </summary>
        private string certificateBase64Encode(byte[] cerfificate, int length)
        {
            var result = System.Convert.ToBase64String(cerfificate, 0, length, Base64FormattingOptions.InsertLineBreaks);
            return result;

        }
    }
}
