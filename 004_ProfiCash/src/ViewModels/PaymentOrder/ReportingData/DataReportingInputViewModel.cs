using System;
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.PaymentOrder.ReportingData
{
    /// <summary>
    /// Backend dialog 319, the overview of the reporting data (Meldedaten) of one order. The
    /// backend opens the forms Z4, Z8 and Z10 (dialogs 323, 321, 322) from it through the custom
    /// callback.
    /// </summary>
    [IoCRegistration(typeof(IDataReportingInputViewModel), IoCInstantiationType.PerRequest)]
    public class DataReportingInputViewModel : BackendViewModel, IDataReportingInputViewModel
    {
        private const int DLG = 319;

        public CaptionMember DLG_319_PUSHBUTTON_OK { get; } = new CaptionMember { Id = 1, Default = Captions.OK };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };

        public DataReportingInputViewModel() : base(Captions.DataReporting_UebersichtMeldedaten)
        {
        }

        /// <summary>
        /// The reporting data of a pending payment order (no history number, IZV).
        /// </summary>
        public static void ShowDataReporting(IPaymentOrder paymentOrder, IApplicantAccount applicantAccount, bool isDebit)
        {
            ShowDataReporting(paymentOrder.LfdNr, 0, 0, applicantAccount, isDebit);
        }

        /// <summary>
        /// The reporting data of an executed domestic order (IZV).
        /// </summary>
        public static void ShowDataReporting(IHistory historicalOrder, IApplicantAccount applicantAccount, bool isDebit)
        {
            ShowDataReporting(historicalOrder.LfdNrIZV, historicalOrder.LfdNr, 0, applicantAccount, isDebit);
        }

        /// <summary>
        /// The reporting data of an executed foreign order (AZV).
        /// </summary>
        public static void ShowDataReporting(IForeignHistory historicalOrder, IApplicantAccount applicantAccount, bool isDebit)
        {
            ShowDataReporting(historicalOrder.HisAuflfd, historicalOrder.HisLfd, 1, applicantAccount, isDebit);
        }

        /// <summary>
        /// The dialog gets the key of the reporting records (order number, history number, IZV 0 or
        /// AZV 1), the applicant account alias and the direction, tab-separated after the dialog
        /// number. A dialog the backend refuses is not shown.
        /// </summary>
        private static void ShowDataReporting(long lfdNrAuf, long lfdNrHis, int izv0Azv1, IApplicantAccount applicantAccount, bool isDebit)
        {
            try
            {
                var viewModel = IoC.Get<IDataReportingInputViewModel>();
                viewModel.InitFromModel(string.Join(BackendHelper.INIT_PARAMS_DELIM, DLG, lfdNrAuf, lfdNrHis, izv0Azv1, applicantAccount?.Alias, isDebit ? 1 : 0));
                IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.DataReporting_UebersichtMeldedaten, viewModel);
            }
            catch (DlgCreateException)
            {
            }
        }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            if (CallBackend(DLG, (db, win) => { }, t) != 1)
                throw new DlgCreateException(0);
            RegisterCustomCallback(CustomCallback);
        }

        /// <summary>
        /// The backend asks for the input forms; each is shown modally with the callback data.
        /// Every request is answered with "0:".
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            IBackendViewModel form = null;
            string title = null;
            switch (s)
            {
                case "open_dlg_321":
                    form = IoC.Get<IDataReportingInputZ8ViewModel>();
                    title = Captions.DataReporting_Z8_Title;
                    break;
                case "open_dlg_322":
                    form = IoC.Get<IDataReportingInputZ10ViewModel>();
                    title = Captions.DataReporting_Z10_Title;
                    break;
                case "open_dlg_323":
                    form = IoC.Get<IDataReportingInputZ4ViewModel>();
                    title = Captions.DataReporting_Z4_Title;
                    break;
            }

            if (form != null)
            {
                form.InitFromModel(data);
                IoC.Get<IMainWindowViewModel>().ShowDialog(title, form);
            }

            return "0:";
        }

        protected override void ExecuteOkCommand()
        {
            if (PressBackendButton(DLG_319_PUSHBUTTON_OK.Id) > 0)
                Close();
        }

        protected override void ExecuteCancelCommand()
        {
            if (PressBackendButton(DLG_CANCEL.Id) > 0)
                Close();
        }

        private int PressBackendButton(int buttonId)
        {
            var rc = 0;
            CallBackend(DLG, (db, win) => rc = db.dlg_button(win, buttonId));
            return rc;
        }
    }
}
