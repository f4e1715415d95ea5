/*
 * Shows, as a resizable dialog, the customers that have mass-order accounts for debit or credit,
 * and returns the accounts of the customers the user picks. LoadData fetches the accounts on a
 * background task and builds one customer item per account. The grid columns are set up here. OK
 * maps each selected item back to its account through the customer alias. A change listener
 * registered in the constructor reloads the list and is removed in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.PaymentOrder
{
  [IoCRegistration(typeof(IMassOrderCustomerSelectionViewModel), IoCInstantiationType.NewInstance)]
  public class MassOrderCustomerSelectionViewModel :
    BaseEditorViewModel<ICustomerItemViewModel, ICustomer>,
    IMassOrderCustomerSelectionViewModel
  {
    /// <summary>
    /// Holds the accounts from the latest load; ExecuteOkCommand searches it to turn selected grid
    /// items back into accounts.
    /// </summary>
    private List<IMassOrderCustomerAccount> massOrderCustomerAccounts = new List<IMassOrderCustomerAccount>();
    private IMassOrderService                massOrderService;
    private Interfaces.Services.ICustomerService customerService;

    /// <summary>
    /// Read only when LoadData runs, so it must be set before loading to pick debit or credit
    /// accounts.
    /// </summary>
    public bool       IsForDebit         { get; set; }
    public IList<IMassOrderCustomerAccount> SelectedCustomerList { get; private set; } = new List<IMassOrderCustomerAccount>();

    public MassOrderCustomerSelectionViewModel(IMassOrderService massOrderService, Interfaces.Services.ICustomerService customerService) :
      base(Captions.Mocl_DialogCaption)
    {
      this.massOrderService = massOrderService;
      this.customerService = customerService;
      
      // Paired with the removal in OnClosed; without that removal the service would keep calling
      // this instance after the dialog closes.
      this.customerService.AddNotifyListener(this.GridDataChanged, string.Empty);
      
      this.CanResize = true;
      this.Height    = 650;
      this.Width     = 900;
    }
    
    private async void GridDataChanged(object sender, ChangeArgs e)
    {
      // Only notifications whose property name is listed in S_NOTIFY_ALL trigger a reload; any
      // load in progress is aborted first so two loads don't overlap.
      if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
      {
        await this.AbortLoading();
        await this.LoadData();
      }
    }

    public override async Task LoadData()
    {
      await ILoadDataHelper.LoadData(this, async tks =>
      {
        List<ICustomerItemViewModel> models = new List<ICustomerItemViewModel>();
        await Task.Run(() =>
        {
          this.massOrderCustomerAccounts = this.massOrderService.GetMassOrderCustomerAccounts(this.IsForDebit, tks.Token)
											   .ToList();

          this.massOrderCustomerAccounts.ForEach(x =>
          {
            // Checked once per account, so a cancelled load stops partway through and the grid
            // keeps its old items.
            tks.Token.ThrowIfCancellationRequested();
            var model = IoC.Get<ICustomerItemViewModel>();
            model.InitFromModel(x.Customer);
            model.Parent = this;

            models.Add(model);
          });
        }, tks.Token);
        // Wrapping the replacement in BeginEdit/EndEdit lets the grid take all items as one
        // update; without a grid service the items are replaced directly.
        var gridCtrlService = this.ServiceContainer.GetService<IGridControlService>();
        gridCtrlService?.BeginEdit();
        this.ItemViewModels.ReplaceRange(models);
        gridCtrlService?.EndEdit();


        // Selects the first item, or null when the service returned no accounts.
        this.SelectedItemViewModel = this.ItemViewModels.FirstOrDefault();

        // Clears picks from an earlier OK, because ExecuteOkCommand appends to this list rather
        // than replacing it.
        this.SelectedCustomerList?.Clear();
      });
    }

    protected override void InitializeColumns()
    {
      this.Columns.Clear();
      var columns   = new[] { "Alias", "Name", "Zusatz", "Anschrift", "GroupNrAndName" };
      var firstProp = columns.First();

      // Only the first column, Alias, sorts ascending. All five get 50 star units, so each takes a
      // fifth of the grid width but never less than 50.
      columns.ForEach(x =>
      {
        this.Columns.Add(new ColumnInfo()
        {
          FieldName                      = x,
          Header                         = this.translationService.GetCaption("Mocl", x),
          SortIndex                      = x == firstProp ? 0 : -1,
          SortOrder                      = x == firstProp ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
          ReadOnly                       = true,
          EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Default,
          HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
          Width                          = new GridColumnWidth(50, GridColumnUnitType.Star),
          MinWidth                       = 50
        });
      });
    }

    protected override bool CanExecuteOkCommand()
    {
      return this.SelectedItemViewModels.Count > 0;
    }

    protected override void ExecuteOkCommand()
    {
      foreach (var model in this.SelectedItemViewModels)
      {
        // Takes the first account whose customer alias matches. First throws
        // InvalidOperationException if none matches.
        this.SelectedCustomerList.Add(this.massOrderCustomerAccounts.First(x => x.Customer.Alias == model.Alias));
      }

      this.Close();
    }

    protected override void ExecuteCancelCommand()
    {
      this.Close();
    }

    public override void New()
    {
    }

    public override void DeleteModel(ICustomer model)
    {
    }

    public override void OnClosed()
    {
      customerService.RemoveNotifyListener(this.GridDataChanged, string.Empty);
    }
  }
}
