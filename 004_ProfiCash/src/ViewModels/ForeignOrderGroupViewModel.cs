/*
 * Shows foreign order groups in a read-only grid and opens new or existing groups for editing.
 * LoadData creates a native dialog and DbContext on a worker thread the first time it runs. It
 * then reads all groups through IForeignOrderGroupService, wraps each in an item view model, and
 * records the highest Nr, which New uses to number the next group. Change notifications from the
 * service restart the load. OnClosed removes that listener and destroys the native dialog window.
 * Edit, row double-click and New raise events that tell the view which detail panel to show.
 */
using DatabaseNative;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Services;
using ProfiCash.Services.Database;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// New and DeleteModel use the DbContext that LoadData creates.
    /// </summary>
    [IoCRegistration(typeof(IForeignOrderGroupViewModel))]
    public class ForeignOrderGroupViewModel : BaseEditorViewModel<IForeignOrderGroupItemViewModel, IForeignOrderGroup>, IForeignOrderGroupViewModel
    {
        /// <summary>
        /// Highest Nr found by the last load. It is reset to 0 at the start of each load, so with
        /// no groups the first new group gets Nr 1.
        /// </summary>
        private int maxNr;
        private readonly IForeignOrderGroupService foreignOrderGroupService;

        /// <summary>
        /// Zur Darstellung der New-Ansicht 
        /// </summary>
        public event EventHandler OnNewItemVisible;

        /// <summary>
        /// Zur Darstellung der Edit-Ansicht 
        /// </summary>
        public event EventHandler OnEditItemVisible;

        /// <summary>
        /// Subscribes to the service's change notifications, and starts with the detail panel
        /// hidden.
        /// </summary>
        public ForeignOrderGroupViewModel(IForeignOrderGroupService foreignOrderGroupService) : base(Captions.RibbonButton_AzvOrderGroupsCaption)
        {
            this.foreignOrderGroupService = foreignOrderGroupService;

            this.foreignOrderGroupService.AddNotifyListener(this.GridDataChanged);

            this.IsDetailVisible = false;
        }

        /// <summary>
        /// Reacts only to property names listed in GlobalConstants.S_NOTIFY_ALL. A running load is
        /// aborted and awaited before the new load starts, so two loads do not fill the list
        /// together.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if(GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await this.AbortLoading();
                await this.LoadData();
            }
        }

        /// <summary>
        /// Runs through ILoadDataHelper, whose token source lets AbortLoading cancel both the
        /// worker task and the service query.
        /// </summary>
        public async override Task LoadData()
        {
            this.maxNr = 0;

            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var models = new List<IForeignOrderGroupItemViewModel>();

                await Task.Run(() =>
                {
                    // The native dialog and DbContext are created only once. Later loads, New,
                    // DeleteModel and OnClosed reuse them.
                    if (this.DbContext == null)
                    {
                        IntPtr window = IntPtr.Zero;
                        CDatabaseNative databaseNative = new CDatabaseNative();
                        databaseNative.dlg_create(ref window, 166);
                        this.DbContext = new DbContext(databaseNative, 85000, window);
                    }

                    // The token is passed on so that an abort can stop the query itself.
                    var groups = this.foreignOrderGroupService.GetAll(this.DbContext, tks.Token);
                    groups.ForEach(x =>
                    {
                        var itemViewModel = IoC.Get<IForeignOrderGroupItemViewModel>();
                        itemViewModel.InitFromModel(x);
                        itemViewModel.Parent = this;
                        models.Add(itemViewModel);

                        // For example, groups numbered 2, 5 and 3 leave maxNr at 5.
                        if (x.Nr > this.maxNr)
                            this.maxNr = x.Nr;
                    });
                }, tks.Token);

                // Hier werden die gefundenen Elemente eingetragen, aber nur, wenn der Thread nicht abgebrochen wurde.
                this.ItemViewModels.Clear();
                this.ItemViewModels.AddRange(models);

                // Selects the first row, or null when no groups were found.
                this.SelectedItemViewModel = this.ItemViewModels.FirstOrDefault();
            });
        }

        /// <summary>
        /// Rebuilds all six columns from scratch on every call. Each name is used both as the grid
        /// field name and as the caption key under "Agrp", with underscores removed from the
        /// caption.
        /// </summary>
        protected override void InitializeColumns()
        {
            this.Columns.Clear();

            var translationService = IoC.Get<ITranslationService>();

            var columns = new string[] { "Nr", "Name", "Zweck1", "Zweck2", "Betrag", "Art" };
            // Only this first column, Nr, gets sort index 0 in ascending order; the others stay
            // unsorted.
            var firstProperty = columns.First();
            columns.ForEach(x =>
            {
                this.Columns.Add(new ColumnInfo()
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Agrp", x).Replace("_", ""),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,

                    EditSettingsHorizontalAlignment = new Func<string, EditSettingsHorizontalAlignment>((columnName) => 
                    {
                        switch (columnName)
                        {
                            // Only the amount column Betrag is right-aligned with a numeric
                            // AmountMask. All other columns are left-aligned without a mask.
                            case "Betrag":
                                return EditSettingsHorizontalAlignment.Right;
                            default:
                                return EditSettingsHorizontalAlignment.Left;
                        }
                    }).Invoke(x),

                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    MaskType = new Func<string, MaskType>((columnName) =>
                    {
                        switch (columnName)
                        {
                            case "Betrag":
                                return MaskType.Numeric;
                            default:
                                return MaskType.None;
                        }
                    }).Invoke(x),

                    Mask = new Func<string, string>((columnName) =>
                    {
                        switch (columnName)
                        {
                            case "Betrag":
                                return FormatStrings.AmountMask;
                            default:
                                return null;
                        }
                    }).Invoke(x),
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(50, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = 50
                });
            });
        }

        /// <summary>
        /// Raises the edit event after the base class has prepared the edit.
        /// </summary>
        protected override void Edit()
        {
            base.Edit();

            // Darstellung der Edit-Ansicht
            OnEditItemVisible?.Invoke(null, null);
        }

        /// <summary>
        /// Shows the edit panel only if base.OnRowDoubleClick left the detail view visible.
        /// </summary>
        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();

            // Der DataGrid wird doppeltangeclickt
            if (IsDetailVisible == true)
            {
                // DockPanel zeigt User-Control an
                OnEditItemVisible?.Invoke(null, null);
            }
        }

        #region [ IDialogExtensionViewModel ]

        /// <summary>
        /// Creates a group with fixed default values for Art, Gebzul, Turnus and Betrag. It numbers
        /// the group one above the highest loaded Nr, sets Beginn and Ende to today, and opens it
        /// in the detail panel.
        /// </summary>
        public override void New()
        {
            var model = this.foreignOrderGroupService.Create(this.DbContext);
            model.Art = "00";
            model.Gebzul = "00";
            model.Turnus = "e  (e";
            model.Betrag = 0M;

            var itemViewModel = IoC.Get<IForeignOrderGroupItemViewModel>();
            itemViewModel.InitFromModel(model);
            itemViewModel.Parent = this;

            // The selection is cleared, so the grid shows no row as being edited while the new
            // group is open.
            this.SelectedItemViewModel = null;
      
            // After a load that found Nr 2, 5 and 3, the new group gets Nr 6.
            itemViewModel.Nr = maxNr + 1;
            itemViewModel.Beginn = DateTime.Today;
            itemViewModel.Ende = DateTime.Today;

            this.ItemViewModelToEdit = itemViewModel;

            this.IsDetailVisible = true;

            // Darstellung der New-Ansicht
            OnNewItemVisible?.Invoke(null, null);
        }

        public override void DeleteModel(IForeignOrderGroup model)
        {
            this.foreignOrderGroupService.Delete(this.DbContext, model);
        }

        /// <summary>
        /// The null check skips destroying the window when no load ever created the DbContext.
        /// </summary>
        public override void OnClosed()
        {
            this.foreignOrderGroupService.RemoveNotifyListener(this.GridDataChanged);
            this.DbContext?.dbNat.dlg_destroy(this.DbContext.window);
        }

        #endregion

        /// <summary>
        /// Prints the grid as a single link wrapped in the group print template with its document
        /// title.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            this.ServiceContainer.GetService<IGridControlService>().PrintGrid(link =>
            {
                var links = new List<TemplatedLink>();

                links.Add(link);

                return AddPrintTemplate(Captions.Agrp_Print_Document_Title, links);
            }, false);
        }
    }
}
