/*
 * Opens backend dialog 247 with the given data only to read its list box. It copies those entries
 * into the Dlg211 view model's DLG_247_LBOX_WIP, then presses button 2 and closes. Dlg211 calls it
 * from its open_dlg_247 callback, and Dlg211's fillDictionary turns the copied list into code
 * dictionaries.
 */
using System.Linq;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.InternationalPaymentOrder.Dialoge
{
    public class Dlg247_AZV_WeisungsschluesselListViewModel : BackendViewModel
    {
        public CaptionMember DLG_247_PUSHBUTTON_WIP_END { get; } = new CaptionMember { Id = 1, Default = "" };
        /// <summary>
        /// Id 3 binds the list box whose entries are copied out.
        /// </summary>
        public SListMember DLG_247_LBOX_WIP { get; } = new SListMember { Id = 3 };

        private const int DIALOG_NUMBER = 247;

        public Dlg247_AZV_WeisungsschluesselListViewModel() : base("DLG247")
        {
        }

        public override void InitFromModel(string data = "")
        {
            base.InitFromModel("");
            CreateDialog(data);
        }

        private void CreateDialog(string data)
        {
            CallBackend(DIALOG_NUMBER, delegate (CDatabaseNative db, nint win)
            {
                // nothing to do
            }, data);
        }

        public void CancelDialog()
        {
            PressBackendButton(2);
        }

        private void SaveDialog()
        {
            PressBackendButton(1);
        }

        private void UebertrageDatenAusBackend(Dlg211_AZV_WeisungsschluesselViewModel dlg211ViewModel)
        {
            // ToList builds a new list, so later changes to this member do not reach Dlg211.
            // Assigning through the property raises Dlg211's change notification.
            dlg211ViewModel.DLG_247_LBOX_WIP = DLG_247_LBOX_WIP.AsEnumerable.ToList();
        }

        public static void DatenUebertragen(Dlg211_AZV_WeisungsschluesselViewModel dlg211ViewModel, string data)
        {
            var dlg247ViewModel = new Dlg247_AZV_WeisungsschluesselListViewModel();
            dlg247ViewModel.InitFromModel(data);
            dlg247ViewModel.UebertrageDatenAusBackend(dlg211ViewModel);
            // Button 2 follows the read, as on Dlg211's own read path, because nothing is written
            // into this dialog.
            dlg247ViewModel.CancelDialog();
            dlg247ViewModel.Close();
        }

        private void UebertrageDatenZumBackend(Dlg211_AZV_WeisungsschluesselViewModel dlg211ViewModel, string data) { }

        private void PressBackendButton(int buttonId)
        {
            CallBackend(DIALOG_NUMBER, delegate (CDatabaseNative db, nint win)
            {
                db.dlg_button(win, buttonId);
            });
        }
    }
}
