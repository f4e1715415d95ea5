/*
 * Base for master-detail editors that show a list of item view models in a grid and an editable
 * detail area. Derived classes supply the columns, loading, creation and model deletion. The
 * selection drives the commands: Edit needs exactly one selected row, Delete at least one. Opening
 * the detail area means setting IsDetailVisible, and item view models close it again. Commands and
 * collections are created lazily on first access and then reused.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Mvvm.Native;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using Orientation = System.Windows.Controls.Orientation;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Base
{
    public abstract partial class BaseEditorViewModel<T, TModel> : DockingViewModel<TModel>, IBaseEditorViewModel<T, TModel>, IMasterDetailViewModel, ILoadDataViewModel
        where T : IBaseItemViewModel<TModel>
        where TModel : IModel
    {
        /// <summary>
        /// Stays at -1 until the constructor has run; while it is negative, IsDetailVisible
        /// reports null.
        /// </summary>
        private int initializationCounter = -1;

        #region Fields
        private double actualDetailHeight;
        private ObservableCollection<IColumnInfo> columns;
        private ICommand deleteCommand;
        private double detailAreaTop;
        private bool showLoadingPanel;
        private ICommand editCommand;
        private bool isDetailVisible;
        private bool isRestrictedInEditMode;
        private ObservableRangeCollection<T> itemViewModels;
        private T itemViewModelToEdit;
        private ICommand newCommand;
        private ICommand rowClickCommand;
        private ICommand rowDoubleClickCommand;
        private T selectedItemViewModel;
        private ObservableRangeCollection<T> selectedItemViewModels;
        protected ITranslationService translationService;

        #endregion
        #region Contructors

        public BaseEditorViewModel(string displayName) : base(Guid.Empty, displayName, Dock.Client, Orientation.Horizontal)
        {
            // Fetched before InitializeColumns so that derived column setup can translate
            // captions; InitializeColumns is abstract and runs before any derived constructor
            // body.
            translationService = IoC.Get<ITranslationService>();
            InitializeColumns();
            // Raises the counter from -1 to 0, so from here on IsDetailVisible returns a value
            // instead of null.
            initializationCounter++;

            // PrintOnlySelectedRows is derived from the selection count, so every change to the
            // selection raises its notification.
            SelectedItemViewModels.CollectionChanged += (sender, args) =>
            {
                RaisePropertyChanged(() => PrintOnlySelectedRows);
            };
        }

        #endregion

        #region Properties

        public T ItemViewModelToEdit
        {
            get => itemViewModelToEdit;
            set
            {
                itemViewModelToEdit = value;
                RaisePropertyChanged(() => ItemViewModelToEdit);
            }
        }

        public ICommand RowDoubleClickCommand => rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(OnRowDoubleClick));

        public ICommand RowClickCommand => rowClickCommand ?? (rowClickCommand = new DelegateCommand(OnRowClick));

        public double ActualDetailHeight
        {
            get { return actualDetailHeight; }
            set
            {
                actualDetailHeight = value;
                // The detail area is moved up by its own height, for example a height of 120 gives
                // DetailAreaTop -120.
                DetailAreaTop = -value;
                RaisePropertyChanged((() => ActualDetailHeight));
            }
        }

        public double DetailAreaTop
        {
            get { return detailAreaTop; }
            set
            {
                detailAreaTop = value;
                RaisePropertyChanged(() => DetailAreaTop);
            }
        }

        public bool ShowLoadingPanel
        {
            get { return showLoadingPanel; }
            set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        public ObservableRangeCollection<T> SelectedItemViewModels => selectedItemViewModels ?? (selectedItemViewModels = new ObservableRangeCollection<T>());

        /// <summary>
        /// True only when more than one row is selected; one selected row still prints all rows.
        /// </summary>
        public bool PrintOnlySelectedRows => SelectedItemViewModels.Count > 1;
        public IDbContext DbContext { get; set; }
        public ObservableCollection<IColumnInfo> Columns => columns?? (columns = new ObservableCollection<IColumnInfo>());

        public ObservableRangeCollection<T> ItemViewModels => itemViewModels?? (itemViewModels = new ObservableRangeCollection<T>());

        public T SelectedItemViewModel
        {
            get => selectedItemViewModel;
            set
            {
                selectedItemViewModel = value;
                RaisePropertyChanged(() => SelectedItemViewModel);
                // The SelectedItemViewModelChanged event is raised after the property
                // notification, with the new value.
                OnSelectedItemViewModelChanged(value);
            }
        }

        /// <summary>
        /// The setter casts value to bool, so assigning null throws.
        /// </summary>
        public bool? IsDetailVisible
        {
            get => initializationCounter < 0 ? null : isDetailVisible;
            set
            {
                isDetailVisible = (bool) value;
                RaisePropertyChanged(() => IsDetailVisible);
            }
        }

        public bool IsRestrictedInEditMode
        {
            get { return isRestrictedInEditMode; }
            set
            {
                isRestrictedInEditMode = value;
                RaisePropertyChanged(() => IsRestrictedInEditMode);
            }
        }

        /// <summary>
        /// The commands are created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand EditCommand => editCommand ?? (editCommand = new DelegateCommand(Edit, CanEdit));

        public ICommand NewCommand => newCommand ?? (newCommand = new DelegateCommand(New, CanNew));

        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new DelegateCommand(Delete, CanDelete));

        #endregion

        #region IMasterViewModel Members

        #region Events

        public event EventHandler<T> SelectedItemViewModelChanged;

        #region Event Handler

        private void ItemViewModelToEdit_HasChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #endregion

        #region Methods

        public abstract Task LoadData();

        protected abstract void InitializeColumns();

        public virtual async Task AbortLoading()
        {
            // Cancelling is done by ILoadDataHelper for this view model.
            await ILoadDataHelper.AbortLoading(this);
        }

        #region Private Methods
        #endregion

        #region Protected Methods

        protected virtual bool CanDelete()
        {
            // Deleting is possible as soon as at least one row is selected.
            return SelectedItemViewModels.Any();
        }

        protected virtual bool CanNew()
        {
            return true;
        }

        protected virtual bool CanEdit()
        {
            // Editing needs exactly one selected row.
            return SelectedItemViewModels.Count == 1;
        }

        protected virtual void Edit()
        {
            IsDetailVisible = true;
        }

        /// <summary>
        /// A double click on a row opens the detail area for it when the selection can be edited.
        /// </summary>
        protected virtual void OnRowDoubleClick()
        {
            if (CanEdit())
            {
                IsDetailVisible = true;
            }
        }

        /// <summary>
        /// A single click only selects the row; editors may do more.
        /// </summary>
        protected virtual void OnRowClick()
        {
        }

        public abstract void New();

        public virtual void Delete()
        {
            IMainWindowViewModel viewModel = IoC.Get<IMainWindowViewModel>();
            // r stays null when no main window view model is registered, so nothing is deleted.
            var r = viewModel?.ShowDeleteMessage(SelectedItemViewModels.Count);
            if (r == System.Windows.MessageBoxResult.Yes && SelectedItemViewModels.Count > 0)
            {
                // ToArray copies the selection first, so removing rows during the loop does not
                // change the sequence being walked.
                SelectedItemViewModels.ToArray().ForEach(bom);
                // After deleting, the first remaining row is selected, or the default value when
                // the list is empty.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            }

        }

        #endregion

        #region Private Methods

        #endregion

        #region Protected Methods

        public abstract void DeleteModel(TModel model);

        /// <summary>
        /// Removes one row from the list and deletes its model.
        /// </summary>
        private void bom(T itemViewModel)
        {
            ItemViewModels.Remove(itemViewModel);
            // The row is removed from the list first, and then the derived class deletes its
            // model.
            DeleteModel(itemViewModel.DataStore.Model);
        }

        #endregion
        #region Private Methods
        #endregion

        #region Protected Methods
        protected virtual void OnSelectedItemViewModelChanged(T viewModel)
        {
            SelectedItemViewModelChanged?.Invoke(this, viewModel);
        }

        #endregion

        #endregion

        #endregion

    }
}
