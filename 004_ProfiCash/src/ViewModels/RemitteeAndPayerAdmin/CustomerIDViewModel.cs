/*
 * Wraps native backend dialog 144, which edits the customer ID assignment, as a Caliburn view
 * model. ShowCustomerIDDialog builds the instance, passes the caller's data string to
 * InitFromModel and shows it modally; if DlgCreateException is raised, nothing is shown and no
 * error reaches the caller. Each button action sends its control Id to the backend through
 * dlg_button, and the reply decides whether the view closes.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System.Windows.Input;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin;
using INavigationService = ProfiCash.Interfaces.Services.Base.INavigationService;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Das Klasse ist das ViewModel für die Bearbeitung der Kundennummervergabe
    /// (Bachend-Dialog 144).
    /// </summary>
    [IoCRegistration(typeof(ICustomerIDViewModel), IoCInstantiationType.Instance)]
    public class CustomerIDViewModel : BackendViewModel, ICustomerIDViewModel
    {
        #region private attributes
        /// <summary>
        /// Dialog number passed to every CallBackend call.
        /// </summary>
        const int DLG = 144;

        private ICommand nameToAliasCommand;
        #endregion

        public ICommand NameToAliasCommand
        {
            get {
                // Created on first access and cached; it can always execute.
                return nameToAliasCommand ?? (nameToAliasCommand = new DelegateCommand(() =>
                {
                    DoNameToAlias();
                }, () =>
                {
                    return true;
                }));
            }
        }

        /// <summary>
        /// Öffnet den Dialog "Kundenanin Buchführung oder Stammdaten" per Ansteuerung über den Caliburn-Navigationsdienst.
        /// </summary>
        public static void ShowCustomerIDDialog(string data)
        {
            try
            {
                string header = Captions.CustID_Title;
                CustomerIDViewModel dlg = new CustomerIDViewModel(header);
                dlg.InitFromModel(data);

                INavigationService navigationService = IoC.Get<INavigationService>();
                navigationService.ShowDialog(header, dlg);
            }
            catch (DlgCreateException)
            { // Hier tun wir mal nichts
            }
        }

        #region attributes

        public StringMember DLG_144_TEXT_ALT_ID { get; } = new StringMember { Id = 3 };
        public StringMember DLG_144_EDIT_ALT_ID { get; } = new StringMember { Id = 4 };
        public StringMember DLG_144_TEXT_NEU_ID { get; } = new StringMember { Id = 5 };
        public StringMember DLG_144_EDIT_NEU_ID { get; } = new StringMember { Id = 6 };
        public StringMember DLG_144_TEXT_MELD { get; } = new StringMember { Id = 8 };
        public CaptionMember DLG_144_PUSHBUTTON_NAME2ALIAS { get; } = new CaptionMember { Id = 7, Default = Captions.CustID_Name2ID };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember { Id = 2, Default = Captions.Quit };
        public CaptionMember DLG_OK { get; } = new CaptionMember { Id = 1, Default = Captions.OK };
        
        #endregion

        public CustomerIDViewModel(string displayName) : base(displayName)
        {
            
        }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            // The label texts are set before the backend call that receives the start string t.
            DLG_144_TEXT_ALT_ID.Value = Captions.CustID_alt;
            DLG_144_TEXT_NEU_ID.Value = Captions.CustID_neu;
            CallBackend(DLG, (db, win) => { }, t);
        }

        private void DoNameToAlias()
        {
            int rc = 0;

            CallBackend(DLG, (db, win) =>
            {
                // 7 is the Id of DLG_144_PUSHBUTTON_NAME2ALIAS.
                rc = db.dlg_button(win, 7);
            });

            // Only reply 2 closes the view; any other code keeps it open.
            if (rc == 2)
            {
                this.Close();
            }
        }

        protected override void ExecuteOkCommand()
        {
            int ret = 0;
            CallBackend(DLG, (db, win) => { ret = db.dlg_button(win, 1); });
            // Button 1 is DLG_OK; the view closes only on reply 2.
            if (ret == 2)
            {
                this.Close();
            }
        }

        protected override void ExecuteCancelCommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                // Any nonzero reply to the cancel button closes the view, and the close happens
                // inside the backend call.
                if (db.dlg_button(win, 2) != 0)
                {
                    this.Close();
                }
            });
        }
    }
}
