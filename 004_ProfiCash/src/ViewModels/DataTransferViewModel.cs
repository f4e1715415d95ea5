/*
 * A modal view that shows the progress of a data transfer driven by backend dialog 171. The
 * backend reports progress through window messages. WindowMessageHandler passes them in, where
 * WM_SETTEXT text goes into one of four message slots, and any of the HBCI/EBICS done or stopped
 * messages closes the view. A custom callback lets the backend ask for the window handle or
 * request that another transfer view be opened. That request is stored and replayed only after the
 * current transfer has ended. The static helpers open the navigation dialog, the transfer view or
 * dialog 128 according to a callback keyword. DlgCreateException is swallowed there.
 */
using System;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common.Attributes;
using Caliburn.Micro;
using ProfiCash.Interfaces.ViewModels;
using System.Windows;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Helpers;
using System.Runtime.InteropServices;
using System.Windows.Media;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Common.Resources;
using INavigationService = ProfiCash.Interfaces.Services.Base.INavigationService;


namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IDataTransferViewModel), IoCInstantiationType.Transient)]
    public class DataTransferViewModel : BackendViewModel, IDataTransferViewModel
    {
        /// <summary>
        /// startHBCInachEBICS together with p1 and p2 holds a deferred open request from the
        /// callback. It is replayed through OpenNavAndDatatransfer when the transfer ends.
        /// </summary>
        private bool startHBCInachEBICS = false;
        private string p1;
        private string p2;
        /// <summary>
        /// While this flag is false, ConfirmClose refuses to close and sends a cancel to the
        /// backend instead.
        /// </summary>
        private bool dataTransferDoneOrStopped;

        #region Button IDs

        /// <summary>
        /// Id 2 is the same button id that ExecuteCancelCommand sends with dlg_button.
        /// </summary>
        public CaptionMember CancelButton { get; } = new CaptionMember
        {
            Id = 2,
            Default = ProfiCash.Common.Resources.Captions.DLG_CANCEL
        };


        public StringMember Unknown1 { get; } = new StringMember
        {
            Id = 0,
        };

        public StringMember Unknown2 { get; } = new StringMember
        {
            Id = 5,
        };

        #endregion

        public DataTransferViewModel() : base(Captions.DataTransferCaption)
        {
            // The autologin flag decides two things: whether end-of-transfer handling is queued on
            // the dispatcher, and whether OpenDatatransfer shows a dialog or navigates.
            IsAutologin = Application.Current.Properties.Contains("AUTOLOGIN_ENABLED");
        }

        /// <summary>
        /// The parameter t is passed on to backend dialog 171. base.InitFromModel is called without
        /// it.
        /// </summary>
        public override void InitFromModel(string t = "")
        {

            base.InitFromModel();

            IsModalLike = true;
            // StartTransfer is marshalled to the UI thread, where it resets the done flag and
            // subscribes to window messages.
            Execute.OnUIThread(() =>
            {

                StartTransfer();
            });
            RegisterCustomCallback(CustomCallback);
            // Failure to create backend dialog 171 is swallowed; the view model stays open but may be closed.
            try
            {
                CallBackend(171, (db, win) => { }, t);
            }
            catch (ProfiCash.ViewModels.Base.DlgCreateException)
            {
                dataTransferDoneOrStopped = true;
            }
        }
        public static void Init_Nav(string parameter = "")
        {
            var NavViewModel = IoC.Get<INavViewModel>();
            NavViewModel.InitFromModel(parameter);

        }
        /// <summary>
        /// Replies use the form code:payload, where 0: means handled and 2: means the command is
        /// not known.
        /// </summary>
        private string CustomCallback(string command, string parameter)
        {
            switch (command)
            {
                // The open request is not carried out here. It is stored and runs after the
                // current transfer sends its done or stopped message.
                case OPENDATATRANSFER:
                    startHBCInachEBICS = true;
                    p1 = command;
                    p2 = parameter;
                    return "0:";

                case "get_window_handle":
                    // The reply is 0: followed by the handle of the window that
                    // WindowMessageHandler listens on.
                    var handle = WindowMessageHandler.HwndHandle;
                    return "0:" + handle.ToString();
                default:
                    return "2:";
            }
        }

        #region Windows messages

        private string messagesSlot1;
        public string MessagesSlot1
        {
            get { return messagesSlot1; }
            set
            {
                messagesSlot1 = value;
                RaisePropertyChanged(() => MessagesSlot1);
            }
        }

        private string messagesSlot2;
        public string MessagesSlot2
        {
            get { return messagesSlot2; }
            set
            {
                messagesSlot2 = value;
                RaisePropertyChanged(() => MessagesSlot2);
            }
        }

        private string messagesSlot3;
        public string MessagesSlot3
        {
            get { return messagesSlot3; }
            set
            {
                messagesSlot3 = value;
                RaisePropertyChanged(() => MessagesSlot3);
            }
        }

        private string messagesSlot4;
        public string MessagesSlot4
        {
            get { return messagesSlot4; }
            set
            {
                messagesSlot4 = value;
                RaisePropertyChanged(() => MessagesSlot4);
            }
        }

        private Color backGroundColor;
        public Color BackGroundColor
        {
            get { return backGroundColor; }
            set
            {
                backGroundColor = value;
                RaisePropertyChanged(() => BackGroundColor);
            }
        }

        private bool isAutologin;
        public bool IsAutologin
        {
            get { return isAutologin; }
            set
            {
                isAutologin = value;
                RaisePropertyChanged(() => IsAutologin);
            }
        }

        #endregion

        protected override void ExecuteCancelCommand()
        {
            CallBackend(171, (db, win) =>
            {
                db.dlg_button(win, 2);
            });
        }

        #region Constants

        public const string OPENNAV = "open_nav";
        public const string OPENDATATRANSFER = "open_datatransfer_viewmodel";
        public const string OPENDIALOG_2U = "open_dlg_128";

        #endregion

        public void StartTransfer()
        {
            dataTransferDoneOrStopped = false;
            WindowMessageHandler.MessageReceived += WindowMessageHandler_MessageReceived;
        }

        private void WindowMessageHandler_MessageReceived(object sender, WindowMessage e)
        {
            switch (e.Message)
            {
                case WM.SETTEXT:
                    // LParam is read as a null-terminated UTF-16 string. An empty or null text is
                    // ignored.
                    string message = Marshal.PtrToStringUni(e.LParam);
                    if (string.IsNullOrEmpty(message))
                    {
                        return;
                    }

                    // WParam selects the slot. Slots 1 and 2 are overwritten. Slot 3 builds a log,
                    // so the texts "a" and then "b" give "a", newline, "b", newline. Slot 4
                    // appends with no separator. Any other WParam value is ignored.
                    switch ((int)e.WParam)
                    {
                        case 1:
                            MessagesSlot1 = message;
                            break;
                        case 2:
                            MessagesSlot2 = message;
                            break;
                        case 3:
                            MessagesSlot3 = MessagesSlot3 + message + Environment.NewLine;
                            break;
                        case 4:
                            MessagesSlot4 += message;
                            break;
                    }
                    break;

                // All four end messages share the same handling.
                case WM.HBCI_STOPPED:
                case WM.HBCI_DONE:
                case WM.EBICS_STOPPED:
                case WM.EBICS_DONE:                    
                    Action restOfHandling = new Action(() =>
                    {
                        // Alpha 0 makes the background fully transparent.
                        BackGroundColor = Color.FromArgb(0, 0, 0, 0);
                        dataTransferDoneOrStopped = true;
                        Close();
                        // The flag is cleared before the replay, so the stored request runs only
                        // once.
                        if (startHBCInachEBICS)
                        {
                            startHBCInachEBICS = false;
                            OpenNavAndDatatransfer(this, p1, p2);
                        }
                    });
                    // With autologin, the handling is queued on the dispatcher and runs after this
                    // handler returns. Otherwise it runs inline.
                    if (IsAutologin)
                    {
                        App.Current.Dispatcher.BeginInvoke(restOfHandling);
                    }
                    else
                    {
                        restOfHandling();
                    }
                    break;
                case WM.COPYDATA:
                    break;
            }
        }



        /// <summary>
        /// Unsubscribing stops a closed instance from handling further window messages.
        /// </summary>
        public override void OnClosed()
        {
            WindowMessageHandler.MessageReceived -= WindowMessageHandler_MessageReceived;
            base.OnClosed();
        }

        /// <summary>
        /// Before the transfer has ended, a close attempt sends the cancel to the backend and
        /// returns false. The later done or stopped message then closes the view.
        /// </summary>
        public override bool ConfirmClose()
        {
            if(dataTransferDoneOrStopped)
            {
                return true;
            }
            if (CanExecuteCancelCommand())
            {
                ExecuteCancelCommand();
                return false;
            }

            return false;
        }



        /// <summary>
        /// A DlgCreateException from the navigation dialog is swallowed, so the caller sees no
        /// error.
        /// </summary>
        public static void OpenNav(string parameter = "")
        {
            try
            {
                Init_Nav(parameter);
            }
            catch (ProfiCash.ViewModels.Base.DlgCreateException)
            {
            }

        }
        /// <summary>
        /// The open runs later through InvokeDelayed, not within this call. With autologin the view
        /// is shown as a dialog; otherwise the navigation service navigates to it.
        /// </summary>
        public static void OpenDatatransfer(BackendViewModel backendViewModel, string dataPointer)
        {
            backendViewModel.InvokeDelayed(() =>
            {
                try
                {
                    var navigationService = IoC.Get<INavigationService>();
                    if (Application.Current.Properties.Contains("AUTOLOGIN_ENABLED"))
                    {
                        var viewModel = IoC.Get<IDataTransferViewModel>();
                        viewModel.InitFromModel(dataPointer);
                        navigationService.ShowDialog(viewModel.DisplayName, viewModel);
                    }
                    else
                    {
                        navigationService.NavigateTo<IDataTransferViewModel>(vm => { vm.InitFromModel(dataPointer); });
                    }

                }
                catch (ProfiCash.ViewModels.Base.DlgCreateException)
                {
                }
            });
        }


        /// <summary>
        /// The dialog 128 view model is disposed as soon as ShowDialog returns.
        /// </summary>
        public static void OpenDialog_2U(string dataPointer)
        {
            var viewModel = IoC.Get<IAsk128DialogViewModel>();
            viewModel.InitFromModel(dataPointer);

            INavigationService navigationService = IoC.Get<INavigationService>();

            navigationService.ShowDialog(ProfiCash.Common.Resources.Captions.A128_Title_2U, viewModel);

            viewModel.Dispose();
        }

        /// <summary>
        /// An unknown keyword does nothing. The reply is 0: in every case.
        /// </summary>
        public static string OpenNavAndDatatransfer(BackendViewModel backendViewModel, string callbackKeyword, string dataPointer)
        {
            if (callbackKeyword == OPENNAV)
            {
                OpenNav(dataPointer);
            }
            else
            if (callbackKeyword == OPENDATATRANSFER)
            {
                OpenDatatransfer(backendViewModel, dataPointer);
            }
            else if (callbackKeyword == OPENDIALOG_2U)
            {
                OpenDialog_2U(dataPointer);
            }

            return "0:";
        }

    }
}
