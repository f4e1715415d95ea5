/*
 * Lists every category in an editor grid, in one of two modes chosen by InitFromModel: mass-change
 * mode when given "0", category mode otherwise. Call InitFromModel before LoadData, because
 * LoadData copies the mass-change flag into each item and only records original category values in
 * that mode. Grid columns come from reflection over ICategory's public properties, except
 * Children. A service notify listener reloads the grid whenever the notified property name is in
 * S_NOTIFY_ALL, and OnClosed removes that listener. New, DeleteModel, RefreshAndSetSelectedItem
 * and printing all work on the same ItemViewModels and selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels;
using System.Windows;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ICategoryEditorViewModel), IoCInstantiationType.InstancePerResolve)]
    public class CategoryEditorViewModel : BaseEditorViewModel<ICategoryItemViewModel, ICategory>, ICategoryEditorViewModel
    {
        /// <summary>
        /// New raises this after opening the detail area, passing null for both the sender and the
        /// arguments.
        /// </summary>
        public event EventHandler OnDetailVisible;
        /// <summary>
        /// Both flags are false until InitFromModel sets exactly one of them to true.
        /// </summary>
        private bool isMassChangeMode = false;
        private bool isCategoryMode = false;

        public CategoryEditorViewModel(ICategoryService categoryService)
            : base(Captions.RibbonButton_EditCategoryCaption)
        {
            this.categoryService = categoryService;
            // The empty-string argument must match the RemoveNotifyListener call in OnClosed for
            // the listener to be removed.
            this.categoryService.AddNotifyListener(GridDataChanged, "");
        }

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // AbortLoading is awaited first, so the new load only starts after the abort call
                // has completed.
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {
            categoryService.RemoveNotifyListener(GridDataChanged, "");
            base.OnClosed();
        }

        /// <summary>
        /// The setters assign directly and raise no change notification.
        /// </summary>
        public bool IsMassChangeMode
        {
            get => isMassChangeMode;
            set => isMassChangeMode = value;
        }
        public bool IsCategoryMode
        {
            get => isCategoryMode;
            set => isCategoryMode = value;
        }

        public void InitFromModel(string t = "")
        {
            // Only the exact string "0" selects mass-change mode and sets the title; any other
            // value, including the default empty string, selects category mode and leaves
            // DisplayName unchanged.
            if (t == "0")
            {
                isMassChangeMode = true;
                isCategoryMode = false;
                DisplayName = Captions.Mass_Change_Category_TITLE;
            }
            else
            {
                isMassChangeMode = false;
                isCategoryMode = true;
            }
        }

        private readonly ICategoryService categoryService;

        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var models = new List<ICategoryItemViewModel>();
                await Task.Run(() =>
                {
                    var temp = categoryService.GetAll(tks.Token);
                    temp.ForEach(x =>
                    {
                        // The token is checked for every category, so a cancellation stops the
                        // loop part-way with an OperationCanceledException.
                        tks.Token.ThrowIfCancellationRequested();

                        var model = IoC.Get<ICategoryItemViewModel>();
                        // The mode is set before InitFromModel, so the item already carries it
                        // while it is being initialised from the category.
                        model.IsMassChangeMode = isMassChangeMode;
                        model.InitFromModel(x);
                        model.Parent = this;
                        if (isMassChangeMode)
                        {
                            // The originals are copied after InitFromModel, so they hold the
                            // values as loaded from the category.
                            model.OriginalUKategorie = model.UKategorie;
                            model.OriginalKategorie = model.Kategorie;
                        }
                        models.Add(model);
                    });
                }, tks.Token);

                var gridControlService = ServiceContainer.GetService<IGridControlService>();
                // If no grid service is registered, the null-conditional calls are skipped and the
                // replacement runs without BeginEdit/EndEdit.
                gridControlService?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                gridControlService?.EndEdit();
                // This selects the first item, or null when the list is empty.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();

            var exclude = new[] { nameof(ICategory.Children) };
            // Every public instance property except Children becomes a column; the first one in
            // this array gets sort index 0 ascending, and all others are left unsorted.
            var revNames = typeof(ICategory).GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(x => x.Name).Where(x => !exclude.Contains(x)).ToArray();
            var firstProperty = revNames.First();
            revNames.ForEach(x =>
            {
                Columns.Add(new ColumnInfo
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Kat", x).Replace("_", ""),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new(50, GridColumnUnitType.Star),
                    MinWidth = 50
                });
            });
        }

        public override void New()
        {
            var model = categoryService.Create();
            var vm = IoC.Get<ICategoryItemViewModel>();

            // The new category inherits the selected row's Kategorie, or null when nothing is
            // selected, and the selection is then cleared so the edit target is only the new item.
            model.Kategorie = SelectedItemViewModel?.Kategorie;
            vm.InitFromModel(model);
            vm.Parent = this;

            SelectedItemViewModel = null;
            ItemViewModelToEdit = vm;
            ItemViewModelToEdit.DataStore.SetDeactivate(true);

            IsDetailVisible = true;

            OnDetailVisible?.Invoke(null, null);
        }

        public override void DeleteModel(ICategory model)
        {
            string modKat = model.Kategorie;
            string oldUKat = model.UKategorie;

            // With an empty UKategorie, the whole group is deleted: for Kategorie "Food" with
            // sub-categories "A", "B" and "", Delete is called three times on the same model with
            // UKategorie "A", "B" and "", and the original value is restored afterwards.
            if (string.IsNullOrEmpty(oldUKat))
            {
                // delete all with same title if unter kat is empty
                var items = categoryService.GetAll().Where(x => x.Kategorie.Equals(modKat));
                foreach (var item in items)
                {
                    model.UKategorie = item.UKategorie;
                    categoryService.Delete(model);
                }
                model.UKategorie = oldUKat;
            }
            else
            {
                categoryService.Delete(model);
            }
        }

        /// <summary>
        /// After the reload, every item whose Kategorie and UKategorie both match becomes the
        /// selection and the edit target, so with duplicates the last match wins; if nothing
        /// matches, the first item chosen by LoadData stays selected.
        /// </summary>
        public async void RefreshAndSetSelectedItem(ICategoryItemViewModel model)
        {
            await LoadData();
            // The loop runs over a copy of the items.
            var temp = ItemViewModels.ToArray();
            temp.ForEach(itemViewModel =>
            {
                if (itemViewModel.Kategorie.Equals(model.Kategorie) &&
                    itemViewModel.UKategorie.Equals(model.UKategorie))
                {
                    SelectedItemViewModel = itemViewModel;
                    ItemViewModelToEdit = itemViewModel;
                }
            });
        }

        protected override void OnRowDoubleClick()
        {
            // Double-clicks are forwarded to the base behaviour only in mass-change mode and are
            // ignored in category mode.
            if (IsMassChangeMode)
            {
                base.OnRowDoubleClick();
            }
        }

        protected override void ExecutePrintCommand()
        {
            var gridControlService = ServiceContainer.GetService<IGridControlService>();
            // The grid's link is wrapped in a one-item list, and the print template with the
            // category document title is returned as the link to print.
            gridControlService.PrintGrid(link => 
            {
                var links = new List<TemplatedLink>
                {
                    link
                };

                var printTemplateLink = AddPrintTemplate(Captions.Kat_Print_Document_Title, links);
                return printTemplateLink;
            }, false);
        }
    }
}
