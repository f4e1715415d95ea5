/*
 * Hooks the main window's message loop to relay HBCI and EBICS status messages to native code and
 * to process VoP data sent via WM_COPYDATA. Init must run once with the window before any message
 * is seen. WndProc then handles the known messages, forwards the status ones through
 * CDatabaseNative, and raises MessageReceived for each handled message so view models can react.
 * COPYDATA payloads are parsed in vop_processing_2, which stores responses in the shared
 * collection, may open a feedback dialog, and returns 0, 1 or 2 as the message result.
 */
using System;
using System.Linq;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows;
using DatabaseNative;
using Caliburn.Micro;
using System.IO;
using ProfiCash.Services;
using ProfiCash.Interfaces.Services;

using ProfiCash.Interfaces;
using ProfiCash.Interfaces.HelpViewerCommunication;
using ProfiCash.Interfaces.ViewModels;
using System.ServiceModel;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels.Base;
using Microsoft.Win32;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public static class WindowMessageHandler
    {
        /// <summary>
        /// Set from lParam when HBCI_STARTED arrives.
        /// </summary>
        private static IntPtr NativeWindowHBCI = IntPtr.Zero;

        /// <summary>
        /// Result returned for WM_HBCI_VOP_RESP_CHECK; reset to 0 at the start of every COPYDATA
        /// parse.
        /// </summary>
        private static int vop_rec = 0;

        private static bool initialized = false;

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Shared response store; it is given to Init and fetched from IoC on the first parse if
        /// still null.
        /// </summary>
        private static IVopRespCollection vopRespCollection;

        /// <summary>
        /// Raised with a null sender for every message WndProc leaves marked as handled.
        /// </summary>
        public static event EventHandler<WindowMessage> MessageReceived;

        public static IntPtr HwndHandle { get; private set; }

        /// <summary>
        /// Can be called only once; a second call throws. The window must already have a handle,
        /// since the hook is attached to its HwndSource.
        /// </summary>
        public static void Init(Window window, IVopRespCollection vopRespCollection)
        {
            if (!initialized)
            {
                HwndHandle = new WindowInteropHelper(window).Handle;
                HwndSource src = HwndSource.FromHwnd(HwndHandle);
                src.AddHook(WndProc);
                initialized = true;
                WindowMessageHandler.vopRespCollection = vopRespCollection;
            }
            else
            {
                throw new InvalidOperationException("WindowMessageHandler has already been initialized!");
            }
        }

        public static IntPtr WndProc(
                                     IntPtr hwnd,
                                     Int32 msg,
                                     IntPtr wParam,
                                     IntPtr lParam,
                                     ref Boolean handled)
        {
            IntPtr bRC = IntPtr.Zero;
            // Messages not listed keep the incoming handled flag and return IntPtr.Zero.
            WM qMsg = (WM)msg;
            switch (qMsg)
            {
                // These three are swallowed here and reach listeners only through MessageReceived.
                case WM.WPCUPD:
                    handled = true;
                    break;
                case WM.WPCUPD_CHECK:
                    handled = true;
                    break;
                case WM.SETTEXT:
                    handled = true;
                    break;
                case WM.COPYDATA:
                    {
                        // Übergabe vop-info
                        int _vop_ret = vop_processing_2(msg, wParam, lParam);
                        bRC = new IntPtr(_vop_ret);
                        handled = true;
                        break;
                    }
                case WM.WM_HBCI_VOP_RESP_CHECK:
                    {
                        // Rueckmeldung vom Nutzer wird übergeben
                        int rec_vop_result = (int)wParam;
                        bRC = new IntPtr(WindowMessageHandler.vop_rec);
                        handled = true;
                        break;
                    }
                case WM.HBCI_STOPPED:
                case WM.HBCI_DONE:
                case WM.HBCI_STARTED:
                case WM.W171_NO_CANCEL:
                case WM.EBICS_STARTED:
                case WM.EBICS_STOPPED:
                case WM.EBICS_DONE:

                    {
                        if (qMsg == WM.HBCI_STARTED)
                        {
                            WindowMessageHandler.NativeWindowHBCI = lParam;
                        }

                        // Send to native code
                        CDatabaseNative cdatabasenative = new CDatabaseNative();
                        cdatabasenative.api_msg_fkt(hwnd.ToInt32(), msg, (int)wParam, (int)lParam);

                        handled = true;
                        break;
                    }
            }

            if (handled)
            {
                // Zum Behandeln der Message im VM (Ansonsten wird diese nirgends weiterverarbeitet)
                MessageReceived?.Invoke(null, new WindowMessage()
                {
                    Message = qMsg,
                    LParam = lParam,
                    WParam = wParam
                });
            }

            return bRC;
        }

        /// <summary>
        /// Sends a fixed message code with a zero handle and zero parameters straight to the native
        /// side, without going through a window.
        /// </summary>
        public static void HbciStop()
        {
            CDatabaseNative cdatabasenative = new CDatabaseNative();
            cdatabasenative.api_msg_fkt(0, 1160, 0, 0);
        }

        /// <summary>
        /// Parses a WM_COPYDATA payload. Only data tagged 1156 that carries a non-empty ANSI string
        /// is read. The string is split on ';' and its second field selects the case: SEND records
        /// a plain OK response, SHOW opens the feedback dialog for a stored response, and anything
        /// else records a full response. Too few fields or a non-numeric field yields 0.
        /// </summary>
        private static int vop_processing_2(int msg, IntPtr wparm, IntPtr lparm)
        {
            WindowMessageHandler.vop_rec = 0;

            // lParam must point to the COPYDATACONSTRUCT passed with the message.
            COPYDATACONSTRUCT n = (COPYDATACONSTRUCT)Marshal.PtrToStructure(lparm, typeof(COPYDATACONSTRUCT));
            int m_iapiid = (int)((IntPtr)n.dwData);
            if (m_iapiid == 1156)
            {
                string s = Marshal.PtrToStringAnsi(n.lpData);
                if (!String.IsNullOrEmpty(s))
                {

                    if (vopRespCollection == null)
                    {
                        vopRespCollection = IoC.Get<IVopRespCollection>();
                    }

                    // l. Param.: 0..1 StartVOP;1-JobNr, 2-file(optout_id,vopoutout)
                    String[] ant = s.Split(';');
                    // Fields 0 and 1 are needed by every case below.
                    if (ant.Length < 2)
                    {
                        return 0;
                    }

                    string jobId = ant[0];
                    string bt_type = ant[1];
                    int jobNumber;


                    // VOP OK
                    if ("SEND".Equals(bt_type))
                    {
                        int sendArt;
                        // E.g. "12;SEND;a;b;c;3" has six fields and adds a response with JobNr 12,
                        // Art 3 and VopId "OK"; the reply is 0 either way.
                        if (ant.Length < 6
                            || !Int32.TryParse(jobId, out jobNumber)
                            || !Int32.TryParse(ant[5], out sendArt))
                        {
                            return 0;
                        }
                        vopRespCollection.Add(new VopHbciResp
                        {
                            JobNr = jobNumber,
                            VopId = "OK",
                            Art = sendArt
                        });
                        return 0;
                    }

                    if ("SHOW".Equals(bt_type))
                    {
                        int vopoutoutVerfahren;
                        // Field 2 names the response to show, field 6 the amount and field 9 the
                        // procedure. A dialog result of 1 replies 2, and any other result,
                        // including 0 when no stored response matches, replies 1.
                        if (ant.Length < 10 || !Int32.TryParse(ant[9], out vopoutoutVerfahren))
                        {
                            return 0;
                        }
                        string vopoutoutId = ant[2];
                        int showResult = WindowMessageHandler.showOptOut(vopoutoutId, vopoutoutVerfahren, ant[ 6 ]);
                        if (showResult != 1)
                        {
                            // Manueller Freigabendialog
                            return 1;
                        }
                        // VOP Upload
                        return 2;
                    }

                    // The general case needs at least ten fields; field 10 is an optional wait
                    // flag and field 11 an optional amount.
                    if (ant.Length < 10)
                    {
                        return 0;
                    }
                    int waitForDialog = 0;
                    // send diag, id, jobid
                    if (ant.Length > 10)
                    {
                        if (!Int32.TryParse(ant[10], out waitForDialog))
                        {
                            return 0;
                        }
                    }
                    int optout;
                    int gvKennung;
                    int VopSignMode;
                    int Verfahren;
                    // Fields 0, 3, 5, 8 and 9 must be integers, while fields 1, 2, 4, 6 and 7 are
                    // taken as text.
                    if (!Int32.TryParse(jobId, out jobNumber)
                        || !Int32.TryParse(ant[3], out optout)
                        || !Int32.TryParse(ant[5], out gvKennung)
                        || !Int32.TryParse(ant[8], out VopSignMode)
                        || !Int32.TryParse(ant[9], out Verfahren))
                    {
                        return 0;
                    }
                    string ext = ant[1];
                    string jobNr = ant[2];
                    string iban = ant[4];
                    string vopId = ant[6];
                    string kennung = ant[7];
                    string settingsDir = IoC.Get<IConfigurationService>().GetValue<string>("daten", "INI");
                    // Field 1 is a file name relative to the configured data folder; a name that
                    // resolves outside it, such as one starting with ..\, ends the parse with 0
                    // before anything is stored.
                    if (!IsInsideFolder(settingsDir, ext))
                    {
                        return 0;
                    }
                    string file = Path.Combine(settingsDir, ext);
                    // Amount zur VoP-Zahlungspruefung
                    string vopAmount = "0";
                    if (ant.Length > 11)
                    {
                        // Betrag vorhanden
                        vopAmount = ant[11];
                    }

                    // Flags equal to 1 become true; any other number, including 2, gives false.
                    VopHbciResp _vopHbciResp = new VopHbciResp
                    {
                        JobNr = jobNumber,
                        FileId = ext,
                        FileExt = jobNr,
                        FilePath = file,
                        IsOptOut = optout == 1,
                        Iban = iban,
                        Art = gvKennung,
                        Kennung = kennung,
                        VopId = vopId,
                        IsVopSignMode = VopSignMode == 1,
                        Verfahren = Verfahren,
                        waitForDialog = waitForDialog == 1,
                        SRZAmount = vopAmount
                    };

                    // The response is stored before any dialog opens, so showOptOut can later find
                    // it by VopId.
                    vopRespCollection.Add(_vopHbciResp);

                    // With the wait flag set, the dialog result decides the reply: 1 gives 2,
                    // anything else gives 1.
                    if (waitForDialog == 1)
                    {
                        int _resultWwaitDialog = WindowMessageHandler.showWaitDialog(_vopHbciResp);
                        if (_resultWwaitDialog != 1 )
                        {
                            return 1;
                        }
                        return 2;
                    }

                    // Without a wait dialog, opt-out with procedure 1 and no sign mode replies 2;
                    // every other combination replies 0.
                    if (optout == 1 && Verfahren == 1 && VopSignMode != 1)
                    {
                            // Nur für SRZ und push-Transaktionssignierung
                            // - wir verseuchen optout dafür, weil wir schon alles an die Bank geschickt haben

                            return 2;
                    }
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Tells whether fileName resolves inside baseDir, comparing without regard to case. The
        /// separator appended to root keeps C:\data2 from matching C:\data. E.g. base C:\data with
        /// a.txt gives C:\data\a.txt and true, while ..\a.txt gives C:\a.txt and false. An empty
        /// base means the current folder, and any path error yields false.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string fileName)
        {
            try
            {
                string root = Path.GetFullPath(String.IsNullOrEmpty(baseDir) ? "." : baseDir)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(Path.Combine(root, fileName));
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the dialog's Result. If the dialog cannot be created, an error is shown and 0 is
        /// returned, which the caller maps to manual release.
        /// </summary>
        static int showWaitDialog(VopHbciResp vopResp)
        {
            int result = 0;
            try
            {
                // The dialog view model comes from IoC and is filled from the response before
                // ShowDialog; its Result is read after ShowDialog returns.
                var dlg = IoC.Get<IVoPFeedbackDialogViewModel>();
                dlg.InitFromModel(vopResp);

                var mainWindowVM = IoC.Get<IMainWindowViewModel>();
                mainWindowVM.ShowDialog("Empfängerüberprüfung", dlg);
                result = dlg.Result;
            }
            catch (DlgCreateException)
            {
                IoC.Get<IMainWindowViewModel>()
                     .ShowMessageBoxError("Die Daten zur Empfängerüberprüfung können aufgrund eines Fehlers nicht angezeigt werden.\n\nDer Dialog wird abgebrochen.");
                result = 0;
            }

            return result;

        }

        static int showOptOut( string vopoutoutId,int vopoutoutVerfahren, string srzAmount)
        {
            int result = 0;
            try
            {
                // The first stored response whose VopId equals the given id is used; no match
                // returns 0 without a dialog.
                VopHbciResp _resp = WindowMessageHandler.vopRespCollection.GetList().Where(x => vopoutoutId.Equals(x.VopId)).FirstOrDefault();
                if (_resp == null)
                {
                    return 0;
                }
                // The procedure and amount from the SHOW message overwrite the stored values
                // before the dialog reads them.
                _resp.Verfahren = vopoutoutVerfahren;
                _resp.SRZAmount = srzAmount;
              
                var dlg = IoC.Get<IVoPFeedbackDialogViewModel>();
                dlg.InitFromModel(_resp);

                var mainWindowVM = IoC.Get<IMainWindowViewModel>();
                mainWindowVM.ShowDialog("Empfängerüberprüfung", dlg);
                result = dlg.Result;
            }
            catch (DlgCreateException)
            {
                IoC.Get<IMainWindowViewModel>()
                     .ShowMessageBoxError("Die Daten zur Empfängerüberprüfung können aufgrund eines Fehlers nicht angezeigt werden.\n\nDer Dialog wird abgebrochen.");
                result = 0;
            }

            return result;

        }
    }
}
