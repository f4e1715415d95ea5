/*
 * Lets the user choose which already-created request-to-pay orders go into job creation.
 * InitFromModel builds the grid columns, loads each order whose AAlias is in the given list, and
 * computes totals. The assign, do-not-assign and double-click commands then rewrite a row's
 * AssignedAlias, either back to the order's AAlias or to an asterisk marker, and each command ends
 * by calling updateInformation. That marker is the only state separating excluded rows from
 * included ones. DoCreate copies the unmarked orders into SelectedOrders and closes, while cancel
 * closes with SelectedOrders null.
 */
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
  [IoCRegistration(typeof (IJobCreationRequestToPayDispatcherViewModel), IoCInstantiationType.PerInstance)]
  public class JobCreationRequestToPayDispatcherViewModel : DockingViewModel, IJobCreationRequestToPayDispatcherViewModel
  {
    private bool isButtonAssignVisible;
    private bool isButtonNotAssignVisible;
    private bool canCreateJobs = true;
    /// <summary>
    /// Running totals that updateInformation rebuilds from zero on every call.
    /// </summary>
    private int count = 0;
    private decimal amounts = 0;
    private int zahlAnfCount = 0;
    private string zahlAnfAmouts;
    private OrderAuswahl orderAuswahl;
    private ICommand assignCommand;
    private ICommand doNotAssignCommand;
    private ICommand createCommand;
    private ICommand rowDoubleClickCommand;
    private ICommand rowClickCommand;
    private List<IRequestToPay> selectedOrders;
    private IRequestToPayService requestToPayService;
    /// <summary>
    /// Marker written into AssignedAlias to exclude a row; the comparisons below use the same
    /// literal, so the two must stay identical.
    /// </summary>
    private const string MARKASNOTASSIGNED = "****************";

    public JobCreationRequestToPayDispatcherViewModel(IRequestToPayService requestToPayService)
      : base("JobCreationRequestToPayDispatcherViewModel")
    {
      this.requestToPayService = requestToPayService;
    }

    public bool IsButtonAssignVisible
    {
      get => this.isButtonAssignVisible;
      set => this.Set(ref this.isButtonAssignVisible, value);
    }

    public bool IsButtonNotAssignVisible
    {
      get => this.isButtonNotAssignVisible;
      set => this.Set(ref this.isButtonNotAssignVisible, value);
    }

    public bool CanCreateJobs
    {
      get => this.canCreateJobs;
      set => this.Set(ref this.canCreateJobs, value);
    }

    public int ZahlAnfCount
    {
      get => this.zahlAnfCount;
      set => this.Set(ref this.zahlAnfCount, value);
    }

    public string ZahlAnfAmouts
    {
      get => this.zahlAnfAmouts;
      set => this.Set(ref this.zahlAnfAmouts, value);
    }

    public OrderAuswahl OrderAuswahl => this.orderAuswahl ?? (this.orderAuswahl = new OrderAuswahl());

    /// <summary>
    /// Each command is created on first access and then reused, so bindings keep the same instance.
    /// </summary>
    public ICommand AssignCommand => this.assignCommand ?? (this.assignCommand = new DelegateCommand(() => this.DoAssign(), (() => true)));

    public ICommand DoNotAssignCommand => this.doNotAssignCommand ?? (this.doNotAssignCommand = new DelegateCommand(() => this.DoNotAssign()));

    public ICommand CreateCommand => this.createCommand ?? (this.createCommand = new DelegateCommand(() => this.DoCreate()));

    public ICommand RowDoubleClickCommand => this.rowDoubleClickCommand ?? (this.rowDoubleClickCommand = new DelegateCommand<RowDoubleClickEventArgs>(new System.Action<RowDoubleClickEventArgs>(this.RowDoubleClick)));

    public ICommand RowClickCommand => this.rowClickCommand ?? (this.rowClickCommand = new DelegateCommand(() => this.RowClick()));

    /// <summary>
    /// Read after the view closes: null after cancel, otherwise the orders DoCreate chose. Setting
    /// it raises no change notification.
    /// </summary>
    public List<IRequestToPay> SelectedOrders
    {
      get => this.selectedOrders;
      set => this.selectedOrders = value;
    }

    /// <summary>
    /// Order matters: rows must be loaded before updateInformation counts them. A second call
    /// appends the columns and rows again.
    /// </summary>
    public void InitFromModel(List<string> aliasList)
    {
      this.columnsOrders();
      this.vorhandeneAuftraage(aliasList);
      this.IsButtonAssignVisible = false;
      this.IsButtonNotAssignVisible = true;
      this.updateInformation();
    }

    private void columnsOrders()
    {
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "AssignedAlias",
        Header = "Auftraggeber"
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.Zahldat",
        Header = "fällig",
        Mask = FormatStrings.DateMask,
        MaskType = DevExpress.Xpf.Editors.MaskType.DateTime
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.ZAlias",
        Header = "Zahler"
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.ZBLZ",
        Header = "BLZ"
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.Zweck1",
        Header = "Verwendungszweck"
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.Betrag",
        Header = "Betrag",
        Mask = FormatStrings.AmountMask,
        MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
        EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.WKZ",
        Header = "Währung"
      });
      this.OrderAuswahl.Columns.Add(new ColumnInfo()
      {
        MinWidth = 120.0,
        FieldName = "Order.Zahlart",
        Header = "Zahlungsart"
      });
    }

    private void vorhandeneAuftraage(List<string> aliasList)
    {
      // A created order is kept only if its AAlias equals an entry of aliasList (case-sensitive
      // string.Equals). Kept rows start assigned to their own AAlias, so all of them count as
      // included at first.
      using (IEnumerator<IRequestToPay> enumerator = this.requestToPayService.GetAllCreatedOrders().GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          IRequestToPay rtpOrder = enumerator.Current;
          if (aliasList.Where<string>(x => x.Equals(rtpOrder.AAlias)).FirstOrDefault<string>() != null)
          {
            OrderAuswahlOrder orderAuswahlOrder = new OrderAuswahlOrder();
            orderAuswahlOrder.Order = rtpOrder;
            orderAuswahlOrder.AssignedAlias = rtpOrder.AAlias;
            this.OrderAuswahl.Values.Add(orderAuswahlOrder);
          }
        }
      }
    }

    private void updateInformation()
    {
      this.count = 0;
      this.amounts = 0M;
      // Counts and sums each row whose AssignedAlias is not the marker, so AssignedAlias must be
      // non-null here. Example: rows of 10.50, 20.00 and 5.00 with the last one marked give count
      // 2 and amounts 30.50.
      foreach (OrderAuswahlOrder orderAuswahlOrder in (ObservableCollection<OrderAuswahlOrder>) this.OrderAuswahl.Values)
      {
        if (!orderAuswahlOrder.AssignedAlias.Equals("****************"))
        {
          ++this.count;
          this.amounts += orderAuswahlOrder.Order.Betrag;
        }
      }
      this.ZahlAnfCount = this.count;
      // Formats with two decimals using the current culture's separator.
      this.ZahlAnfAmouts = this.amounts.ToString("F2");
      // The assign button shows only while at least one row is marked, since otherwise there is
      // nothing to restore. Jobs can be created only while one or more rows remain included.
      this.IsButtonAssignVisible = this.count < this.OrderAuswahl.Values.Count;
      this.CanCreateJobs = this.count > 0;
    }

    protected override void ExecuteCancelCommand()
    {
      // Null, unlike the list DoCreate sets, tells cancelling apart from creating.
      this.SelectedOrders = null;
      this.Close();
    }

    private void DoCreate()
    {
      this.SelectedOrders = new List<IRequestToPay>();
      // Keeps grid order and takes only unmarked rows.
      this.SelectedOrders = this.OrderAuswahl.Values.Where<OrderAuswahlOrder>(x => !x.AssignedAlias.Equals("****************")).Select<OrderAuswahlOrder, IRequestToPay>(x => x.Order).ToList<IRequestToPay>();
      this.Close();
    }

    private void DoAssign()
    {
      // Restores the original alias on every multi-selected row, then refreshes the totals.
      foreach (OrderAuswahlOrder selectedValue in this.OrderAuswahl.SelectedValues)
        this.markOrder(selectedValue.Order.LfdNr, 1);
      this.updateInformation();
    }

    private void DoNotAssign()
    {
      // Marks every multi-selected row as excluded.
      foreach (OrderAuswahlOrder selectedValue in this.OrderAuswahl.SelectedValues)
        this.markOrder(selectedValue.Order.LfdNr, 0);
      this.updateInformation();
    }

    private void RowDoubleClick(RowDoubleClickEventArgs e)
    {
      // The event arguments go unused; the row comes from SelectedValue, which must be non-null.
      this.markOrder(this.OrderAuswahl.SelectedValue.Order.LfdNr, 2);
      this.updateInformation();
    }

    /// <summary>
    /// type 0 excludes, 1 restores the order's AAlias, 2 toggles between the two; any other value
    /// leaves the row unchanged.
    /// </summary>
    private void markOrder(long nr, int type)
    {
      // nr must belong to a loaded row; if several rows share it, only the first is changed.
      OrderAuswahlOrder orderAuswahlOrder = this.OrderAuswahl.Values.Where<OrderAuswahlOrder>(x => x.Order.LfdNr == nr).FirstOrDefault<OrderAuswahlOrder>();
      switch (type)
      {
        case 0:
          orderAuswahlOrder.AssignedAlias = "****************";
          break;
        case 1:
          orderAuswahlOrder.AssignedAlias = orderAuswahlOrder.Order.AAlias;
          break;
        case 2:
          // Example: a row showing its AAlias becomes the marker, and a second double-click
          // restores the AAlias.
          orderAuswahlOrder.AssignedAlias = orderAuswahlOrder.AssignedAlias.Equals("****************") ? orderAuswahlOrder.Order.AAlias : "****************";
          break;
      }
    }

    private void RowClick()
    {
    }
  }
}
