/*
 * Loads the applicant's accounts into a grid, tracks which accounts, start date, interval and
 * balance option the user picks, and passes them to the native database layer to create a list.
 * LoadData queries the service on a worker task through ILoadDataHelper, then replaces AccountList
 * and selects its first row, which enables ListCommand. A notify listener registered in the
 * constructor reloads the data whenever the service reports a matching change, and OnClosed
 * removes it again. Each grid row is a nested Account wrapper that looks up its type text and bank
 * name on first read and caches them.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Evaluations;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels.Evaluations
{
    [IoCRegistration(typeof(IAccountPreviewViewModel))]
    public class AccountPreviewViewModel : DockingViewModel, IAccountPreviewViewModel, ILoadDataViewModel
    {
        public ObservableRangeCollection<Account> AccountList { get { return accountList; } }
        /// <summary>
        /// Codes in the same order as the Intervall captions, so SelectedIntervall indexes both: 0
        /// gives "T", 1 "W", 2 "M", 3 "J"; an index outside 0..3 throws IndexOutOfRangeException in
        /// List.
        /// </summary>
        private string[] intervallTypes = new string[] { "T", "W", "M", "J" };

        public ObservableCollection<Account> SelectedAccounts
        {
            get
            {
                // The getter never returns null: a missing collection is created and kept on first
                // read.
                return selectedAccounts ?? (selectedAccounts = new ObservableCollection<Account>());
            }
        }

        public AccountPreviewViewModel(IApplicantAccountService applicantAccountService) :
            base(
                Guid.NewGuid(),
                Captions.RibbonButton_ShowAccountPreviewCaption,
                DevExpress.Xpf.LayoutControl.Dock.Left,
                Orientation.Vertical)
        {            
            this.applicantAccountService = applicantAccountService;
            // The service holds this callback until RemoveNotifyListener in OnClosed, so the two
            // calls must stay paired or a closed view keeps reloading.
            this.applicantAccountService.AddNotifyListener(GridDataChanged);
            DateCurrent = DateTime.Today;
            DateFrom = DateTime.Today;
            SelectedSaldoOption = SaldoType.WithoutSaldo;
            selectedAccounts = new ObservableCollection<Account>();
        }            

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Only property names listed in S_NOTIFY_ALL trigger a reload, and any load still
            // running is aborted before the new one starts so two loads do not fill AccountList at
            // once.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName)) 
            {
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {         
            applicantAccountService.RemoveNotifyListener(GridDataChanged);
            base.OnClosed();
        }

        #region Properties
        private ObservableRangeCollection<Account> accountList = new ObservableRangeCollection<Account>();
        private ObservableCollection<Account> selectedAccounts;
        private IApplicantAccountService applicantAccountService;              
        private Account selectedAccount;
        private bool canListCommand = false;

        public Account SelectedAccount
        {
            get { return selectedAccount; }
            set
            {
                Set(ref selectedAccount, value, nameof(SelectedAccount));
                // canListCommand follows the single SelectedAccount and is what ListCommand's
                // CanExecute reads; List itself works on SelectedAccounts.
                if(selectedAccount == null)
                {
                    canListCommand= false;
                } else
                {
                    canListCommand = true;
                }                
            }
        }
        #endregion

        #region Commands


        /// <summary>
        /// A new command is built on every get, but its predicate reads the field each time, so it
        /// always reflects the current selection.
        /// </summary>
        public ICommand ListCommand { get { return new ProfiCash.Common.DelegateCommand(List, () => canListCommand); } }

        private void List()
        {
            string accountString = "";
            string strIntervall;
            string strDatefrom;
            string strDateto;
            DateTime datetmp;
            string output;
            int saldoType;
            CDatabaseNative db;
            int listType;

            // One line per selected account: BLZ, account number, alias and IBAN separated by tabs
            // and ended by a newline; with no accounts selected the string stays empty.
            foreach (Account a in SelectedAccounts)
            {
                string Sonder = a.ApplicantAccount.Alias;
                string blz = a.ApplicantAccount.BLZ.ToString();
                string accnr = a.ApplicantAccount.KtoNr.ToString();
                string iban = a.ApplicantAccount.IBAN;

                accountString += blz + "\t" + accnr + "\t"+ Sonder + "\t"+iban +"\n";
            }

            strIntervall = intervallTypes[SelectedIntervall];
            strDatefrom = DateFrom.ToString("yyyyMMdd");


            // The end date is the start plus 15 units of the chosen interval, with weeks counted
            // as 105 days (15 × 7); the default branch matches "T".
            switch (strIntervall) 
            {
                case "T":
                    datetmp = DateFrom.AddDays(15);
                    break;
                case "W":
                    datetmp = DateFrom.AddDays(105);
                    break;
                case "M":
                    datetmp = DateFrom.AddMonths(15);
                    break;
                case "J":
                    datetmp = DateFrom.AddYears(15);
                    break;
                default:
                    datetmp = DateFrom.AddDays(15);
                    break;
            }

            strDateto = datetmp.ToString("yyyyMMdd");

            // Fields are joined by semicolons with the account block last, e.g. interval index 1
            // and one account give "<from>;<to>;W;<blz>\t<kto>\t<alias>\t<iban>\n;" with both
            // dates in yyyyMMdd form.
            output = strDatefrom + ";" + strDateto + ";" + strIntervall + ";" + accountString + ";";
            // The native call takes the SaldoType as its underlying integer value.
            saldoType = (int)SelectedSaldoOption;



            db = new CDatabaseNative();

            listType = 1097;

            // The string is turned into a C string with AsCString before it crosses into native
            // code; the list type 1097 is passed through unchanged.
            db.create_liste(output.AsCString(), saldoType, listType, null);
        }
        #endregion

        public bool ShowLoadingPanel
        {
            get { return showLoadingPanel; }
            set { Set(ref showLoadingPanel, value, nameof(ShowLoadingPanel)); }
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        public async Task LoadData()
        {
            // The account query and wrapping run inside Task.Run with the helper's token, and
            // cancellation is checked after each account.
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var models = new List<Account>();
                await Task.Run(() =>
                {
                    var accounts = applicantAccountService.GetAll4AccountList(tks.Token);

                    foreach (var account in accounts)
                    {
                        models.Add(new Account(account));
                        tks.Token.ThrowIfCancellationRequested();
                    }
                }, tks.Token);

                // AccountList is only cleared after the task finished without cancellation; a
                // cancelled load throws out of the await above, so the previous rows stay in
                // place.
                AccountList.Clear();
                AccountList.AddRange(models);

                // Resets sorting to ascending, then selects the first row; an empty list yields
                // null, which disables ListCommand through the SelectedAccount setter.
                SortOrder = ColumnSortOrder.Ascending;
                SelectedAccount = AccountList.FirstOrDefault();
            });
        }
       
        private bool showLoadingPanel;

        private ColumnSortOrder sortOrder;
        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set { Set(ref sortOrder, value, nameof(SortOrder)); }
        }

        public class Account : ProfiCash.ViewModels.Base.PropertyChangedBase
        {
            /// <summary>
            /// These static services and the native instance are created once, when the Account
            /// type is first initialised, and every row shares them.
            /// </summary>
            private static IBankService bankService = IoC.Get<IBankService>();
            private static ITextService textService = IoC.Get<ITextService>();
            private static CDatabaseNative dbNat = new CDatabaseNative();
            

            public Account(IApplicantAccount applicantAccount)
            {
                this.applicantAccount = applicantAccount;
            }
            private IApplicantAccount applicantAccount;
            private string bankname;
            private string accounttype;
            

            public IApplicantAccount ApplicantAccount
            {
                get { return applicantAccount; }
                set { Set(ref applicantAccount, value, nameof(ApplicantAccount)); }
            }
            public string AccountType
            {
                get
                {
                    // The text is fetched on first read and cached; if the service returns null
                    // the lookup runs again on the next read.
                    if (accounttype == null)
                    {
                        string kontoart = applicantAccount.KtoArt;
                        accounttype = textService.GetTextFromKontoArt(kontoart);
                    }
                    return accounttype;
                }
            }


            public string Bankname
            {
                get
                {
                    if (bankname == null)
                    {
                        // A positive BLZ is resolved through the bank service; otherwise the
                        // native lookup is given the SWIFT code, BLZ and account number.
                        if (applicantAccount.BLZ > 0) 
                        {
                            bankname = bankService.GetBankName(applicantAccount.BLZ);
                        }
                        else
                        {                                                        
                            // Two 64-byte buffers that get_bankname_bic writes into; Bankname is
                            // then taken from the ort buffer via AsString.
                            byte[] name = new byte[64];
                            byte[] ort = new byte[64];

                            dbNat.get_bankname_bic(applicantAccount.Swift.AsCString(), applicantAccount.BLZ, applicantAccount.KtoNr.ToString().AsCString(), ort, name);

                            bankname = ort.AsString();

                        }
                    }
                    return bankname;                    
                }
            }
          
        }
                
        /// <summary>
        /// Set to today in the constructor; unlike DateFrom it raises no change notification.
        /// </summary>
        public System.DateTime DateCurrent { get; set; }        
        private System.DateTime dateFrom;        
        public System.DateTime DateFrom
        {
            get { return dateFrom; }
            set { Set(ref dateFrom, value, nameof(DateFrom));}
        }
        /// <summary>
        /// Captions in the same order as intervallTypes, so the selected index maps straight to a
        /// code; a new list is built on each read.
        /// </summary>
        public List<string> Intervall { get { return new List<string> {"15 Tage", "15 Wochen", "15 Monate", "15 Jahre" }; } }
        private int selectedIntervall;
        public int SelectedIntervall
        {
            get { return selectedIntervall; }
            set { Set(ref selectedIntervall, value, nameof(SelectedIntervall)); }
        }

        private SaldoType selectedSaldoOption;
        public SaldoType SelectedSaldoOption
        {
            get { return selectedSaldoOption; }
            set { Set(ref selectedSaldoOption, value, nameof(SelectedSaldoOption));}
        }
                
        /// <summary>
        /// The grid service supplies the print link, which is wrapped in a one-item list and handed
        /// to AddPrintTemplate together with the document title.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            ServiceContainer.GetService<IGridControlService>().PrintGrid(link =>
            {
                var templates = new List<TemplatedLink>();
                templates.Add(link);
                return AddPrintTemplate(Captions.AccountPreview_Print_Document_Title, templates);
            });
        }
    }
}
