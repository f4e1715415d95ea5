/*
 * A backend-driven navigation view that opens backend dialog 137 and answers the dialog's custom
 * callbacks. Depending on the command, the callback opens the TAN procedure dialog or the account
 * update dialogs, or defers a forced PIN change. For "KontrollListe" it builds a control-list
 * document and shows it in a PDF print preview tab. Every command replies "0:", and select_new_kto
 * appends the account dialog's result.
 */
using System;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common.Attributes;
using Caliburn.Micro;
using ProfiCash.Interfaces.ViewModels;
using System.Windows;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.HbciAdmin;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(INavViewModel), IoCInstantiationType.Transient)]
    public class NavViewModel : BackendViewModel, INavViewModel
    {

        private bool isHbci = false;

        public StringMember Unknown1 { get; } = new StringMember
        {
            Id = 0,
        };

        public NavViewModel()
            : base(string.Empty)
        {
        }


        public override void InitFromModel(string t = "")
        {
            // Only the exact, case-sensitive text "hbci" sets isHbci. The flag later suppresses
            // the forced PIN change.
            isHbci = @"hbci".Equals(t);
            base.InitFromModel();
            RegisterCustomCallback(CustomCallback);
            // The text t is passed on to backend dialog 137, and the callback is registered before
            // that call.
            CallBackend(137, (db, win) => { }, t);
        }

        private string CustomCallback(string command, string parameter)
        {
            switch (command)
            {
                // A failure to create the TAN dialog is swallowed and still reported as handled
                // with 0:.
                case "open_dlg_188":
                    try
                    {
                        TanVerfahrenViewModel.TanVerfahrenDialog(parameter);
                        return "0:";
                    }
                    catch (ProfiCash.ViewModels.Base.DlgCreateException)
                    {
                        return "0:";
                    }
                case "open_dlg_158":
                    UpdKontenViewModel.UpdKontenDialog(parameter);
                    return "0:";
                case "select_new_kto":
                    // The reply is 0: followed by whatever UpdKontenDialog2 returns.
                    string outP = UpdKontenViewModel.UpdKontenDialog2(parameter);
                    return "0:" + outP;
                case "ZwangsPinAenderung":
                    // The PIN change runs later through InvokeDelayed, and only when this view was
                    // not opened with "hbci".
                    InvokeDelayed(() =>
                    {
                        if (!isHbci)
                        {
                            PinVerwaltenViewModel.ZwangsPinAendernDialog(parameter);
                        }
                    });
                    return "0:";
                case "KontrollListe": 
                    // The parameter must hold at least five colon-separated fields, and the fourth
                    // must parse as an int; otherwise Split or int.Parse throws inside the
                    // dispatcher call. For example, "A:1:9:2:123" gives von "1", bis "9", art 2
                    // and kontoNr "123".
                    Application.Current.Dispatcher.Invoke(async () =>
                    {
                        var parameters = parameter.Split(':');
                        var ausgang = parameters[0];
                        var von = parameters[1];
                        var bis = parameters[2];
                        var art = int.Parse(parameters[3]);
                        var kontoNr = parameters[4];

                        IDocument document = RequestToPayFileHelper.createListe(art, von, bis, kontoNr, 1);

                        var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                        Action<IPdfPrintPreviewViewModel> viewModelAction = (vm) =>
                        {
                            vm.DisplayName = "Kontroll-Liste Zahlungsanforderung";
                        };
                        // The preview tab is added only if a matching one does not already exist,
                        // and the document is loaded into whichever preview is selected.
                        await mainWindowViewModel.SelectAndAddViewModelIfNotExists(viewModelAction, (vm, exists) =>
                        {
                            vm.LoadData(document);
                        }, Guid.NewGuid().ToString());

                    });
                    // The break leads to the final return, so this command also replies 0:.
                    break;
                default:
                    return "0:";
            }

            return "0:";
        }
    }
}
