/*
 * Base view model for views that can appear docked, as a dialog window or in the backstage menu.
 * It holds layout state (position, orientation, size limits, auto-size), selection and enabled
 * flags, and lazily created context menu items and ribbon categories. It also provides cached OK,
 * Cancel and Print commands whose behaviour comes from virtual hooks. Close chooses its path from
 * ViewMode: docked and backstage views go through ConfirmClose and abort any loading first, while
 * dialog windows close through the window service taken from ServiceContainer. The non-generic
 * subclass binds the model type to Model and supplies default docking arguments.
 */
#region Imports

using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Models;
using DevExpress.Mvvm;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using DelegateCommand = ProfiCash.Common.DelegateCommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion // Imports

namespace ProfiCash.ViewModels.Base
{
    public abstract class DockingViewModel<T> : ViewModelItemBase<T>, IDockingViewModel<T> where T : IModel
    {
        #region Fields

        /// <summary>
        /// Created on first read by ContextSensitiveCategories, so consumers never see null.
        /// </summary>
        private ObservableCollection<IRibbonPageCategoryViewModel> contextSensitiveCategories;

        /// <summary>
        /// Created on first read by ContextMenuViewModels; an empty collection is returned when no
        /// items were added.
        /// </summary>
        private ObservableCollection<IContextMenuBaseViewModel> contextMenuViewModels;
        private string displayName;
        private string uniqueName;
        private Guid id;
        private bool isEnabled;
        private bool isSelected;
        private bool isPersistable;

        private IServiceContainer serviceContainer;
        protected ICommand okCommand;
        protected ICommand cancelCommand;
        protected ICommand printCommand;
        /// <summary>
        /// NaN means no explicit size. AutoSize reports WidthAndHeight only while both width and
        /// height stay NaN.
        /// </summary>
        protected double width = double.NaN;
        protected double height = double.NaN;

        /// <summary>
        /// PositiveInfinity means no upper limit, matching the WPF default for MaxWidth and
        /// MaxHeight.
        /// </summary>
        protected double maxwidth = double.PositiveInfinity;
        protected double maxheight = double.PositiveInfinity;
        protected bool canResize;

        private string currentStatus = string.Empty;
        /// <summary>
        /// Every view starts docked; Close, Hide, Show and Activate branch on this value.
        /// </summary>
        protected ViewMode viewMode = ViewMode.Docked;

        private static readonly Logger LogBuchLogger = Logger.Get("Logbuch.DockingViewModel");

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// IsEnabled starts true and IsModalLike false. UniqueName and IsPersistable keep their
        /// defaults, null and false.
        /// </summary>
        public DockingViewModel(Guid id, string displayName, Dock position,Orientation orientation)
        {
            DisplayName = displayName;
            Position = position;
            Orientation = orientation;
            Id = id;
            IsEnabled = true;
            IsModalLike = false;
        }

        #endregion // Constructors

        #region Events

        public event EventHandler SelectedChanged;
        public event EventHandler Closed;

        #endregion // Events

        #region Properties

        public ObservableCollection<IContextMenuBaseViewModel> ContextMenuViewModels
        {
            get { return contextMenuViewModels ?? (contextMenuViewModels = new ObservableCollection<IContextMenuBaseViewModel>()); }
        }

        public Dock Position { get; set; }

        public Orientation Orientation { get; set; }

        public bool IsModalLike { get; set; }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Favorite menu item views and applicant account main views ignore every write
                // here, so their IsSelected stays false and SelectedChanged is never raised for
                // them.
                if (this is IFavoriteMenuItemsViewModel || this is IApplicantAccountMainViewModel)
                    return;

                // No equality check: setting true twice logs "geöffnet" twice and raises
                // PropertyChanged and SelectedChanged each time.
                isSelected = value;
                RaisePropertyChanged(() => IsSelected);

                // The log entry is written only when the view becomes selected, but
                // SelectedChanged below fires on deselection as well.
                if (isSelected)
                {
                    LogbuchHelper.WriteMessage("View " + DisplayName + " geöffnet");
                }

                OnSelectedChanged();
            }
        }

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                RaisePropertyChanged(() => DisplayName);
            }
        }

        public string UniqueName
        {
            get { return uniqueName; }
            set
            {
                uniqueName = value;
                RaisePropertyChanged(() => UniqueName);
            }
        }

        public bool IsPersistable
        {
            get { return isPersistable; }
            set
            {
                isPersistable = value;
                RaisePropertyChanged(() => IsPersistable);
            }
        }

        public Guid Id
        {
            get { return id; }
            private set
            {
                id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        public double Width
        {
            get { return width; }
            set
            {
                // NaN never equals NaN, so assigning NaN while the width is already NaN still
                // passes this check and raises both notifications.
                if (width != value)
                {
                    width = value;
                    RaisePropertyChanged(() => Width);
                    // AutoSize is derived from Width and Height, so bindings must be told it may
                    // have changed too.
                    RaisePropertyChanged(() => AutoSize);
                }
            }
        }

        public double Height
        {
            get { return height; }
            set
            {
                // Same NaN behaviour as Width: NaN to NaN still counts as a change.
                if (height != value)
                {
                    height = value;
                    RaisePropertyChanged(() => Height);
                    RaisePropertyChanged(() => AutoSize);
                }
            }
        }

        public double MaxWidth
        {
            get { return maxwidth; }
            set
            {
                if (maxwidth != value)
                {
                    maxwidth = value;
                    RaisePropertyChanged(() => MaxWidth);
                }
            }
        }

        public double MaxHeight
        {
            get { return maxheight; }
            set
            {
                if (maxheight != value)
                {
                    maxheight = value;
                    RaisePropertyChanged(() => MaxHeight);
                }
            }
        }

        public bool CanResize
        {
            get { return canResize; }
            set
            {
                if (canResize != value)
                {
                    canResize = value;
                    RaisePropertyChanged(() => CanResize);
                }
            }
        }

        public SizeToContent AutoSize
        {
            get
            {
                // Either dimension set turns auto-sizing off. For example, Width 300 with Height
                // NaN gives Manual; both NaN gives WidthAndHeight.
                if (!Double.IsNaN(Height) || !Double.IsNaN(Width))
                    return SizeToContent.Manual;

                return SizeToContent.WidthAndHeight;
            }
        }
 
        public string CurrentStatus
        {
            get { return currentStatus; }
            set
            {
                Set(ref currentStatus, value);
            }
        }

        public virtual ViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                if (viewMode != value)
                {
                    viewMode = value;
                    RaisePropertyChanged(() => ViewMode);
                }
            }
        }

        public ObservableCollection<IRibbonPageCategoryViewModel> ContextSensitiveCategories
        {
            get { return contextSensitiveCategories ?? (contextSensitiveCategories = new ObservableCollection<IRibbonPageCategoryViewModel>()); }
        }

        #endregion // Properties


        #region Public Methods

        /// <summary>
        /// Empty hook; the base class does nothing with the new content.
        /// </summary>
        public virtual void UpdateContent(IDockingViewModel newContent)
        {
        }

        /// <summary>
        /// InitializeDataStore runs only after the base has processed the model.
        /// </summary>
        public override void InitFromModel(T model)
        {
            base.InitFromModel(model);
            InitializeDataStore();
        }

        /// <summary>
        /// Empty hook for subclasses that fill ContextMenuViewModels.
        /// </summary>
        public virtual void InitializeContextMenu()
        {
        }

        public void OnSelectedChanged()
        {
            SelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. RemoveViewModel or
        /// CloseBackstageMenu may run after Close has already returned to the caller.
        /// </summary>
        public virtual async void Close()
        {
            // ViewMode values other than the three handled below fall through the switch and do
            // nothing.
            switch (ViewMode)
            {
                case ViewMode.Docked:
                    {
                        // Docked and Backstage ask ConfirmClose first; the Dialog case closes
                        // the window without asking.
                        if (ConfirmClose())
                        {
                            // Awaited, so the view is removed only after its loading has been
                            // aborted.
                            if (this is ILoadDataViewModel loadData)
                            {
                                await loadData.AbortLoading();
                            }

                            // If no main window view model is resolved, the null-conditional call
                            // skips removal and the view stays open.
                            IoC.Get<IMainWindowViewModel>(null)?.RemoveViewModel(this);
                        }
                            break;
                    }
                // When CurrentWindowService yields null, the close is silently skipped.
                case ViewMode.Dialog:
                        CurrentWindowService?.Close();
                        break;
                case ViewMode.Backstage:
                    {
                        if (ConfirmClose())
                        {
                            if (this is ILoadDataViewModel loadData2)
                            {
                                await loadData2.AbortLoading();
                            }

                            // Both the main window and its BackstageMenuService may be null;
                            // either one skips closing the backstage menu.
                            IoC.Get<IMainWindowViewModel>(null)?.BackstageMenuService?.CloseBackstageMenu();
                        }
                            break;
                    }
            }
        }

        /// <summary>
        /// Hide, Show and Activate act only on dialog windows; in docked or backstage mode they do
        /// nothing.
        /// </summary>
        public void Hide()
        {
            if (ViewMode == ViewMode.Dialog)
            {
                CurrentWindowService?.Hide();
            }
        }

        public void Show()
        {
            if (ViewMode == ViewMode.Dialog)
            {
                CurrentWindowService?.Show();
            }
        }

        public void Activate()
        {
            if (ViewMode == ViewMode.Dialog)
            {
                CurrentWindowService?.Activate();
            }
        }

        /// <summary>
        /// Close does not call this method. It raises Closed with fresh EventArgs and then writes
        /// the "geschlossen" log entry.
        /// </summary>
        public virtual void OnClosed()
        {
            Closed?.Invoke(this, new EventArgs());

            LogbuchHelper.WriteMessage("View " + DisplayName + " geschlossen");
        }

        /// <summary>
        /// The default allows every close; overrides can return false to keep a docked or backstage
        /// view open. Dialogs skip this check.
        /// </summary>
        public virtual bool ConfirmClose()
        {
            return true;
        }

        #endregion // Public Methods


        #region Commands

        /// <summary>
        /// Created on first access with this view model as owner, then reused.
        /// </summary>
        public IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        /// <summary>
        /// Looked up again on every access, so it reflects whatever window service is registered at
        /// that moment.
        /// </summary>
        protected ICurrentWindowService CurrentWindowService => ServiceContainer.GetService<ICurrentWindowService>();

        /// <summary>
        /// Created on first access and cached. Execute and CanExecute call the virtual hooks below,
        /// so overrides take effect. A subclass may preassign the protected field instead.
        /// </summary>
        public ICommand OkCommand => okCommand ?? (okCommand = new DelegateCommand(ExecuteOkCommand, CanExecuteOkCommand));

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(ExecuteCancelCommand, CanExecuteCancelCommand));

        public ICommand PrintCommand => printCommand ?? (printCommand = new DelegateCommand(ExecutePrintCommand, CanExecutePrintCommand));

        protected virtual void ExecuteOkCommand()
        {
        }

        /// <summary>
        /// The defaults of this and the other CanExecute hooks keep each command always enabled.
        /// </summary>
        protected virtual bool CanExecuteOkCommand()
        {
            return true;
        }

        protected virtual void ExecuteCancelCommand()
        {
        }

        protected virtual bool CanExecuteCancelCommand()
        {
            return true;
        }

        protected virtual void ExecutePrintCommand()
        {
        }

        protected virtual bool CanExecutePrintCommand()
        {
            return true;
        }

        #endregion // Commands

        /// <summary>
        /// Wraps the given links in one CompositeLink with page header and footer templates loaded
        /// from resources, fills in header and footer data, and applies saved page settings before
        /// returning it.
        /// </summary>
        protected virtual TemplatedLink AddPrintTemplate(string documentTitle, List<TemplatedLink> templatedLinks)
        {
            var link = new CompositeLink(templatedLinks)
            {
                PageHeaderTemplate = ResourceHelper.GetResource<DataTemplate>("PageHeaderTemplate"),
                PageFooterTemplate = ResourceHelper.GetResource<DataTemplate>("PageFooterTemplate")
            };

            // Expects a current user and a company for the user's FrmNr; if either is null, the
            // member accesses below throw.
            var user = IoC.Get<IUserService>().GetCurrentUser();

            var company = IoC.Get<ICompanyService>().GetByPK(user.FrmNr);

            link.PageHeaderData = new PageHeaderData(BankHelper.BankLogoFilename, documentTitle, "ProfiCashLogo");
            // The "g" format prints the current time as short date plus short time in the current
            // culture, next to the application title and version, company name and the user's
            // UserValue.
            link.PageFooterData = new PageFooterData(string.Format("{0:g}", DateTime.Now), VersionHelper.ApplicationTitleAndVersion, company.Name, user.UserValue);

            link.DocumentName = documentTitle;

            // Runs last so saved page settings are applied to the fully configured link.
            link.ApplySavedPageSettings();

            return link;
        }
    }

    /// <summary>
    /// Non-generic variant bound to the Model type.
    /// </summary>
    public class DockingViewModel : DockingViewModel<Model>
    {
        #region Constructors
        /// <summary>
        /// Defaults dock the view in the client area with horizontal orientation.
        /// </summary>
        public DockingViewModel(Guid id, string displayName, Dock position = Dock.Client, Orientation orientation = Orientation.Horizontal) : base(id, displayName, position, orientation)
        {
        }
        /// <summary>
        /// Each call gets a new Guid, so two views built with the same name still have distinct
        /// Ids.
        /// </summary>
        public DockingViewModel(string displayName) : this(Guid.NewGuid(), displayName, Dock.Client, Orientation.Horizontal)
        {
        }

        #endregion // Constructors
    }
}
