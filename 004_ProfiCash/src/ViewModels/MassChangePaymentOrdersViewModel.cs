using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Dialog changing several payment orders at once (MassChangePaymentOrdersView). The main
    /// window opens it with InitFromModel(string.Empty) after the backend's pc12_check_upd_mwst
    /// allowed it; InitFromModel of the base prepares the backend connection.
    /// The upper part selects the orders (account, bank code, order group, due date, end date,
    /// one-time / repeating / last-time orders, turnus); "get data" lists the orders that match.
    /// The lower part names the change: the amount by a percentage and/or an addition, the
    /// purpose lines 1 to 4 (old text replaced by new text) and a new order group. OK writes the
    /// change into every listed order.
    /// </summary>
    [IoCRegistration(typeof(IMassChangePaymentOrdersViewModel), IoCInstantiationType.PerRequest)]
    public class MassChangePaymentOrdersViewModel : BackendViewModel, IMassChangePaymentOrdersViewModel
    {
        private readonly IPaymentOrderService paymentOrderService;
        private readonly IApplicantAccountService applicantAccountService;
        private readonly IOrderGroupService orderGroupService;
        private ICommand getDataCommand;

        public MassChangePaymentOrdersViewModel(IPaymentOrderService paymentOrderService, IApplicantAccountService applicantAccountService, IOrderGroupService orderGroupService)
            : base(Captions.MassChangePaymentOrders_TITLE)
        {
            this.paymentOrderService = paymentOrderService;
            this.applicantAccountService = applicantAccountService;
            this.orderGroupService = orderGroupService;
        }

        #region Selection

        /// <summary>The applicant accounts, "all" first.</summary>
        public List<string> Accounts { get; } = new List<string>();

        public string SelectedAccount { get; set; }

        /// <summary>Bank code of the applicant account; empty selects every bank.</summary>
        public string Bank { get; set; }

        /// <summary>The order groups, null ("all" for the selection, "unchanged" for the new group) first.</summary>
        public List<IOrderGroup> OrderGroups { get; } = new List<IOrderGroup>();

        public IOrderGroup SelectedOrderGroup { get; set; }

        /// <summary>Orders due up to this date.</summary>
        public DateTime? DueDate { get; set; }

        /// <summary>Repeating orders that end up to this date.</summary>
        public DateTime? EndDate { get; set; }

        public bool OneTime { get; set; } = true;

        public bool Repeat { get; set; } = true;

        public bool LastTime { get; set; } = true;

        /// <summary>The turnus keys of the stored orders, "all" first.</summary>
        public List<string> TurnusList { get; } = new List<string>();

        public string SelectedTurnus { get; set; }

        #endregion

        #region Change

        public decimal? ChangePercentage { get; set; }

        public decimal? Addition { get; set; }

        public bool Substitute { get; set; }

        public string OldZweck1 { get; set; }
        public string OldZweck2 { get; set; }
        public string OldZweck3 { get; set; }
        public string OldZweck4 { get; set; }

        public string NewZweck1 { get; set; }
        public string NewZweck2 { get; set; }
        public string NewZweck3 { get; set; }
        public string NewZweck4 { get; set; }

        public IOrderGroup NewOrderGroup { get; set; }

        #endregion

        /// <summary>The orders "get data" selected; OK changes these.</summary>
        public ObservableCollection<IPaymentOrder> Orders { get; } = new ObservableCollection<IPaymentOrder>();

        public ICommand GetDataCommand => getDataCommand ?? (getDataCommand = new DelegateCommand(GetData));

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel(t);

            Accounts.Add(Captions.MassChangePaymentOrders_ALL);
            Accounts.AddRange(applicantAccountService.GetAllAlias());
            SelectedAccount = Accounts[0];

            OrderGroups.Add(null);
            OrderGroups.AddRange(orderGroupService.GetAll());

            TurnusList.Add(Captions.MassChangePaymentOrders_ALL);
            TurnusList.AddRange(paymentOrderService.GetAll().Select(o => o.Turnus).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x));
            SelectedTurnus = TurnusList[0];
        }

        /// <summary>
        /// Lists the stored orders that match every part of the selection.
        /// </summary>
        public void GetData()
        {
            Orders.Clear();
            foreach (var order in paymentOrderService.GetAll().Where(IsSelected))
            {
                Orders.Add(order);
            }
        }

        private bool IsSelected(IPaymentOrder order)
        {
            if (SelectedAccount != Captions.MassChangePaymentOrders_ALL && order.AAlias != SelectedAccount)
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(Bank) && order.ABLZ.ToString() != Bank.Trim())
            {
                return false;
            }
            if (SelectedOrderGroup != null && order.Gruppe != SelectedOrderGroup.Nr)
            {
                return false;
            }
            if (DueDate.HasValue && order.faellig.Date > DueDate.Value.Date)
            {
                return false;
            }
            if (EndDate.HasValue && (order.Ende == default(DateTime) || order.Ende.Date > EndDate.Value.Date))
            {
                return false;
            }
            if (SelectedTurnus != Captions.MassChangePaymentOrders_ALL && order.Turnus != SelectedTurnus)
            {
                return false;
            }

            // A turnus starting with "e" runs once; a repeating order runs for the last time when
            // its due date has reached its end date.
            bool oneTime = order.Turnus?.StartsWith("e") ?? false;
            bool lastTime = !oneTime && order.Ende != default(DateTime) && order.faellig.Date >= order.Ende.Date;
            return oneTime ? OneTime : lastTime ? LastTime : Repeat;
        }

        /// <summary>
        /// Writes the named change into the order; the caller stores it.
        /// </summary>
        public void Change(IPaymentOrder order)
        {
            if (ChangePercentage.HasValue)
            {
                order.Betrag = Math.Round(order.Betrag * (100m + ChangePercentage.Value) / 100m, 2, MidpointRounding.AwayFromZero);
            }
            if (Addition.HasValue)
            {
                order.Betrag += Addition.Value;
            }
            if (Substitute)
            {
                order.Zweck1 = Replace(order.Zweck1, OldZweck1, NewZweck1);
                order.Zweck2 = Replace(order.Zweck2, OldZweck2, NewZweck2);
                order.Zweck3 = Replace(order.Zweck3, OldZweck3, NewZweck3);
                order.Zweck4 = Replace(order.Zweck4, OldZweck4, NewZweck4);
            }
            if (NewOrderGroup != null)
            {
                order.Gruppe = NewOrderGroup.Nr;
            }
        }

        private static string Replace(string line, string oldText, string newText)
        {
            if (string.IsNullOrEmpty(oldText) || line == null)
            {
                return line;
            }
            return line.Replace(oldText, newText ?? string.Empty);
        }

        protected override bool CanExecuteOkCommand()
        {
            return Orders.Any();
        }

        protected override void ExecuteOkCommand()
        {
            foreach (var order in Orders)
            {
                Change(order);
                paymentOrderService.Update(order);
            }
            Close();
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }
    }
}
