/*
 * Drives a read-only grid editor for bank records. It builds four columns, loads banks from the
 * bank service on a background task into item view models, and opens a detail editor for new or
 * double-clicked items. Loading runs again whenever the bank service or the global change registry
 * reports a bank change, after the running load is aborted. A native dialog context is created on
 * the first load and then shared by the create and delete calls, and closing the editor removes
 * both listeners and destroys that dialog.
 */
namespace ProfiCash.ViewModels
{
  using Caliburn.Micro;
  using Common;
  using Common.Attributes;
  using Common.Enums;
  using DatabaseNative;
  using DevExpress.Data;
  using DevExpress.Mvvm.Native;
  using DevExpress.Xpf.Editors.Settings;
  using DevExpress.Xpf.Grid;
  using DevExpress.Xpf.Printing;
  using Helpers;
  using Interfaces.Behaviors;
  using Interfaces.Common;
  using Interfaces.Models;
  using Interfaces.ViewModels;
  using Interfaces.ViewModels.Base;
  using Services.Database;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows;
  using Base;
  using Resources = ProfiCash.Common.Resources;

  [IoCRegistration(typeof(IBankEditorViewModel), IoCInstantiationType.MultiInstance)]
  public class BankEditorViewModel : BaseEditorViewModel<IBankItemViewModel, IBank>, IBankEditorViewModel
  {
    private Interfaces.Services.IBankService bankService;

    public BankEditorViewModel(Interfaces.Services.IBankService bankService) : base(Resources.Captions.RibbonButton_EditBanksCaption)
    {
      this.bankService = bankService;

      // Two listeners are added here, one on the service and one on the global registry under the
      // "IBank" hint; OnClosed removes exactly these two, so the pairs must stay in step.
      bankService.AddNotifyListener(this.GridDataChanged);

      IGlobalChangeNotifyRegistry globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
      globalChangeNotifyRegistry.AddListener(this.GridDataChanged, "IBank");
    }

    public event EventHandler OnNewItemVisible;

    public event EventHandler OnEditItemVisible;

    /// <summary>
    /// This is async void because it serves as an event handler. It reloads when the hint is
    /// "IBank" or the property name is in the notify-all set, and it aborts the current load before
    /// starting the new one.
    /// </summary>
    private async void GridDataChanged(object sender, ChangeArgs e)
    {
      if (e.Hint == "IBank" || GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
      {
        await AbortLoading();
        await LoadData();
      }
    }

    public override async Task LoadData()
    {
      // The helper receives LoadBanksAsync as the loading delegate, and that delegate gets a
      // CancellationTokenSource for the load.
      await ILoadDataHelper.LoadData(this, this.LoadBanksAsync);
    }

    protected override void InitializeColumns()
        {
            Columns.Clear();
            // BLZ is bound to the SBLZ field. Only the first entry gets sort index 0 with
            // ascending order, so the grid opens sorted by that column. Headers are read from the
            // "Bnk" caption group with underscores removed.
            var list = new[] { "BLZ", "Name", "Ort", "BIC" };
            var firstProperty = list.First();
            list.ForEach(x =>
            {
                Columns.Add(new ColumnInfo
                {
                    FieldName = x == "BLZ" ? "SBLZ" : x,
                    Header = translationService.GetCaption("Bnk", x).Replace("_", ""),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50, GridColumnUnitType.Star),
                    MinWidth = 50
                });
            });
        }

        protected override void Edit()
        {
            base.Edit();
            OnEditItemVisible?.Invoke(null, null);
        }

        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();

            // OnEditItemVisible is raised only when the base handling has left the detail panel
            // explicitly visible.
            if (IsDetailVisible.HasValue)
            {
                if (IsDetailVisible.Value && OnEditItemVisible != null)
                {
                    OnEditItemVisible(null, null);
                }
            }
        }

        public override void New()
    {
      var model = this.bankService.Create(this.DbContext);
      var itemViewModel = IoC.Get<IBankItemViewModel>();
      itemViewModel.IsNew = true;
      itemViewModel.InitFromModel(model);
      itemViewModel.Parent = this;

      // The selection is cleared before the new item becomes the item being edited and the detail
      // panel is shown.
      this.SelectedItemViewModel = null;
      this.ItemViewModelToEdit = itemViewModel;
      this.ItemViewModelToEdit.IsNew = true;
      this.IsDetailVisible = true;

      if (this.OnNewItemVisible != null)
      {
        this.OnNewItemVisible(null, null);
      }
    }

        public override void DeleteModel(IBank model)
        {
            this.bankService.Delete(this.DbContext, model);
        }

    public override void OnClosed()
    {
      this.bankService.RemoveNotifyListener(this.GridDataChanged);

      IGlobalChangeNotifyRegistry globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
      globalChangeNotifyRegistry.RemoveListener(this.GridDataChanged, "IBank");

      // The native dialog is destroyed only if a DbContext was created, which happens on the first
      // load.
      this.DbContext?.dbNat.dlg_destroy(this.DbContext.window);
    }

    protected override void ExecutePrintCommand()
    {
      var gridControlService = ServiceContainer.GetService<IGridControlService>();
      // The grid service hands over its print link, which is wrapped in a one-item list and given
      // the bank print title.
      gridControlService.PrintGrid(link =>
      {
        var linksList = new List<TemplatedLink>();
        linksList.Add(link);
        return AddPrintTemplate(Resources.Captions.Bnk_Print_Document_Title, linksList);
      });
    }

    #region Privates

    private async Task LoadBanksAsync(CancellationTokenSource tks)
    {
      var models = new List<IBankItemViewModel>();
      // Database reads and view model creation run on a pool thread, and the grid collection is
      // replaced only after the await.
      await Task.Run(() =>
      {
        // The native dialog and its DbContext are created once, on the first load, and are reused
        // by later loads.
        if (DbContext == null)
        {
          IntPtr x = IntPtr.Zero;
          var dln = new CDatabaseNative();
          dln.dlg_create(ref x, 113);
          DbContext = new DbContext(dln, 15000, x);
        }

        IEnumerable<IBank> m = this.bankService.GetAll(DbContext, tks.Token);
        m.ForEach(x =>
        {
          // The token is checked for each record. On cancellation the exception ends Task.Run, the
          // await rethrows it, and the grid keeps its old contents.
          tks.Token.ThrowIfCancellationRequested();
          var viewModel = IoC.Get<IBankItemViewModel>();
          viewModel.InitFromModel(x);
          viewModel.Parent = this;
          models.Add(viewModel);
        });
      }, tks.Token);

      var gridControlService = ServiceContainer.GetService<IGridControlService>();
      // When a grid control service is present, BeginEdit and EndEdit bracket the range
      // replacement; without one, the range is replaced directly.
      gridControlService?.BeginEdit();
      ItemViewModels.ReplaceRange(models);
      gridControlService?.EndEdit();
      // This selects the first bank, or null when no banks were loaded.
      SelectedItemViewModel = ItemViewModels.FirstOrDefault();
    }

    #endregion
    }
}
