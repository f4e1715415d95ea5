/*
 * Abstract base for one item on a workspace dashboard. It holds the item's name and display name,
 * its dock position and orientation, a caption template selector, a glyph, command and tooltip for
 * each of two caption buttons, and a loading-panel flag. Each setter stores its value and then
 * raises a change notification for that property, so bound views pick it up. Subclasses supply the
 * asynchronous LoadData and AbortLoading work and may override the empty OnClosed hook.
 */
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using ViewModelBase = ProfiCash.ViewModels.Base.ViewModelBase;

namespace ProfiCash.ViewModels.Dashboard
{
    /// <summary>
    /// Viewmodel abstract for an item on a workspace dashboard.
    /// </summary>
    public abstract class DashboardItemViewModel : ViewModelBase, IDashboardItemViewModel
    {
        #region Fields

        /// <summary>
        /// Backing fields for the bindable properties below. Each one is written only through its
        /// property, so every change is followed by a notification.
        /// </summary>
        private string name;
        private string displayName;

        private Orientation orientation;
        private Dock position;

        private DataTemplateSelector captionTemplateSelector;

        private string captionButtonAGlyph;
        private string captionButtonBGlyph;

        private ICommand captionButtonACommand;
        private ICommand captionButtonBCommand;

        private string captionButtonATooltip;
        private string captionButtonBTooltip;

        private bool showLoadingPanel;
        /// <summary>
        /// Stays null until ServiceContainer is first read.
        /// </summary>
        private IServiceContainer serviceContainer;

        #endregion

        #region Properties        

        /// <summary>
        /// A display name used for the item on the GUI.
        /// </summary>
        public string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                this.RaisePropertyChanged(() => DisplayName);
            }
        }

        /// <summary>
        /// A descriptive name for the item.
        /// </summary>
        public string Name
        {
            get => name;
            // The setter is protected, so outside code can read Name but only the constructor and
            // subclasses can change it.
            protected set
            {
                name = value;
                this.RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Position of the item in the workspace dashboard.
        /// </summary>
        public Dock Position
        {
            get => position;
            set
            {
                // The notification is raised on every assignment, even when the new value equals
                // the old one, because there is no equality check before it.
                position = value;
                this.RaisePropertyChanged(() => Position);
            }
        }

        /// <summary>
        /// Orientation of the item in the workspace dashboard.
        /// </summary>
        public Orientation Orientation
        {
            get => orientation;
            set
            {
                orientation = value;
                this.RaisePropertyChanged(() => Orientation);
            }
        }

        /// <summary>
        /// Template selector for the caption of the view.
        /// </summary>
        public DataTemplateSelector CaptionTemplateSelector
        {
            // The selector is null unless a subclass or the owner assigns one.
            get => captionTemplateSelector;
            set 
            { 
                captionTemplateSelector = value;
                this.RaisePropertyChanged(() => CaptionTemplateSelector);
            }
        }

        /// <summary>
        /// The A and B caption button members come in matching sets of glyph, command and tooltip.
        /// Each set is independent, and any part can be left null.
        /// </summary>
        public string CaptionButtonAGlyph
        {
            get => captionButtonAGlyph;
            set
            { 
                captionButtonAGlyph = value;
                this.RaisePropertyChanged(() => CaptionButtonAGlyph);
            }
        }

        public string CaptionButtonBGlyph
        {
            get => captionButtonBGlyph;
            set
            { 
                captionButtonBGlyph = value;
                this.RaisePropertyChanged(() => CaptionButtonBGlyph);
            }
        }

        /// <summary>
        /// Assigning a new command replaces the old one and notifies the binding. Nothing here
        /// checks whether the command can execute.
        /// </summary>
        public ICommand CaptionButtonACommand
        {
            get => captionButtonACommand;
            set
            { 
                captionButtonACommand = value;
                this.RaisePropertyChanged(() => CaptionButtonACommand);
            }
        }

        public ICommand CaptionButtonBCommand
        {
            get => captionButtonBCommand;
            set
            { 
                captionButtonBCommand = value;
                this.RaisePropertyChanged(() => CaptionButtonBCommand);
            }
        }

        public string CaptionButtonATooltip
        {
            get => captionButtonATooltip;
            set
            { 
                captionButtonATooltip = value;
                this.RaisePropertyChanged(() => CaptionButtonATooltip);
            }
        }

        public string CaptionButtonBTooltip
        {
            get => captionButtonBTooltip;
            set
            { 
                captionButtonBTooltip = value;
                this.RaisePropertyChanged(() => CaptionButtonBTooltip);
            }
        }

        /// <summary>
        /// This flag only stores the value and notifies. Setting it around LoadData is left to the
        /// code that drives the load.
        /// </summary>
        public bool ShowLoadingPanel
        {
            get => showLoadingPanel;
            set
            { 
                showLoadingPanel = value;
                this.RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        /// <summary>
        /// The container is created on the first read and passed this instance as its owner. Later
        /// reads return that same container.
        /// </summary>
        public IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        #endregion

        #region Constructor

        /// <summary>
        /// The values go through the property setters, so notifications are already raised during
        /// construction. With no arguments beyond the name, the item docks left with horizontal
        /// orientation.
        /// </summary>
        public DashboardItemViewModel(string name, Dock position = Dock.Left, Orientation orientation = Orientation.Horizontal)
        {
            Name = name;
            Position = position;
            Orientation = orientation;
        }
        #endregion

        #region Methods

        /// <summary>
        /// This is where subclasses fetch the item's data. The returned Task lets callers await it.
        /// </summary>
        public abstract Task LoadData();

        /// <summary>
        /// Subclasses stop a LoadData call that is still in progress here.
        /// </summary>
        public abstract Task AbortLoading();

        /// <summary>
        /// The base implementation does nothing, so overriding it is optional.
        /// </summary>
        public virtual void OnClosed()
        {
        }

        #endregion
    }
}
