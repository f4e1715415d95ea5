// Stand-in for DevExpress MVVM's WPF side (DevExpress.Mvvm.UI, DevExpress.Mvvm.UI.Interactivity,
// DevExpress.Mvvm.UI.Native), written from the project's callers. WPF does not run here: behaviors
// attach to the element they are added to, services register with the view model in the element's
// DataContext; the file dialogs show WPF's own open and save dialogs, the folder dialog the .NET
// Framework's folder dialog, and they answer the chosen file or folder.
// The current window service closes, hides, shows and activates the window of its element; the
// wizard service creates wizard pages by the name of their view and shows them with the steps
// (back, next, finish, cancel) that the page allows.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI.Interactivity
{
    /// <summary>Base of the behaviors: knows the object it is attached to.</summary>
    public abstract class Behavior : Freezable
    {
        private readonly Type associatedType;

        protected Behavior(Type type)
        {
            associatedType = type;
        }

        protected DependencyObject AssociatedObjectCore { get; private set; }

        public void Attach(DependencyObject obj)
        {
            if (obj == AssociatedObjectCore)
            {
                return;
            }
            if (obj != null && !associatedType.IsInstanceOfType(obj))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + obj.GetType().Name + ".");
            }
            AssociatedObjectCore = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObjectCore == null)
            {
                return;
            }
            OnDetaching();
            AssociatedObjectCore = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        protected T AssociatedObject => (T)AssociatedObjectCore;
    }

    /// <summary>
    /// The behaviors of one object: adding one attaches it, removing one detaches it. It is a
    /// FreezableCollection, so bindings on the behaviors see the object's DataContext and names.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject owner;
        private readonly List<Behavior> attached = new List<Behavior>();

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (owner == null)
            {
                return;
            }
            // A reset (Clear) names no old items, so all behaviors still attached count as removed.
            var removed = e.Action == NotifyCollectionChangedAction.Reset ? new List<Behavior>(attached)
                : e.OldItems == null ? new List<Behavior>() : e.OldItems.Cast<Behavior>().ToList();
            foreach (var item in removed)
            {
                item.Detach();
                attached.Remove(item);
            }
            if (e.NewItems != null)
            {
                foreach (Behavior item in e.NewItems)
                {
                    item.Attach(owner);
                    attached.Add(item);
                }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(null);
        }
    }

    /// <summary>Raises ValueChanged whenever the given dependency property of PropertySource changes.</summary>
    public class PropertyChangedNotifier : IDisposable
    {
        private readonly DependencyPropertyDescriptor descriptor;

        public PropertyChangedNotifier(DependencyObject propertySource, DependencyProperty property)
        {
            PropertySource = propertySource;
            descriptor = DependencyPropertyDescriptor.FromProperty(property, propertySource.GetType());
            descriptor.AddValueChanged(propertySource, OnValueChanged);
        }

        public event EventHandler ValueChanged;

        public DependencyObject PropertySource { get; }

        public void Dispose()
        {
            descriptor.RemoveValueChanged(PropertySource, OnValueChanged);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// Behaviors a style gives the elements it styles: the template's content is an ItemsControl
        /// of behaviors, made anew for each element and attached to it.
        /// </summary>
        public static readonly DependencyProperty BehaviorsTemplateProperty =
            DependencyProperty.RegisterAttached("BehaviorsTemplate", typeof(DataTemplate), typeof(Interaction), new PropertyMetadata(null, OnBehaviorsTemplateChanged));

        public static DataTemplate GetBehaviorsTemplate(DependencyObject d)
        {
            return (DataTemplate)d.GetValue(BehaviorsTemplateProperty);
        }

        public static void SetBehaviorsTemplate(DependencyObject d, DataTemplate value)
        {
            d.SetValue(BehaviorsTemplateProperty, value);
        }

        private static void OnBehaviorsTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((e.NewValue as DataTemplate)?.LoadContent() is ItemsControl content)
            {
                var behaviors = content.Items.OfType<Behavior>().ToList();
                content.Items.Clear();
                behaviors.ForEach(GetBehaviors(d).Add);
            }
        }

        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(d);
                d.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    /// <summary>
    /// Base of the services declared on a view: while attached, the service is registered (under
    /// its Name, if it has one) with the view model in the element's DataContext.
    /// </summary>
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        private ServiceContainer registeredWith;

        public string Name { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            Register(null);
            base.OnDetaching();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Register(e.NewValue);
        }

        private void Register(object dataContext)
        {
            registeredWith?.UnregisterService(this);
            registeredWith = (dataContext as ISupportServices)?.ServiceContainer as ServiceContainer;
            registeredWith?.RegisterService(Name, this);
        }
    }

    /// <summary>Runs Command when the named event of the associated object fires.</summary>
    public class EventToCommand : Behavior<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(EventToCommand), new PropertyMetadata(null));

        private EventInfo subscribedEvent;
        private Delegate handler;

        public string EventName { get; set; }

        /// <summary>When set, the command gets the event's arguments instead of CommandParameter.</summary>
        public bool PassEventArgsToCommand { get; set; }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            subscribedEvent = EventName == null ? null : AssociatedObject.GetType().GetEvent(EventName);
            if (subscribedEvent != null)
            {
                var invoke = subscribedEvent.EventHandlerType.GetMethod("Invoke");
                var parameters = invoke.GetParameters();
                var sender = System.Linq.Expressions.Expression.Parameter(parameters[0].ParameterType, "sender");
                var args = System.Linq.Expressions.Expression.Parameter(parameters[1].ParameterType, "e");
                var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(this),
                    typeof(EventToCommand).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic),
                    System.Linq.Expressions.Expression.Convert(sender, typeof(object)), System.Linq.Expressions.Expression.Convert(args, typeof(object)));
                handler = System.Linq.Expressions.Expression.Lambda(subscribedEvent.EventHandlerType, call, sender, args).Compile();
                subscribedEvent.AddEventHandler(AssociatedObject, handler);
            }
        }

        protected override void OnDetaching()
        {
            if (subscribedEvent != null)
            {
                subscribedEvent.RemoveEventHandler(AssociatedObject, handler);
                subscribedEvent = null;
                handler = null;
            }
            base.OnDetaching();
        }

        protected virtual void OnEvent(object sender, object eventArgs)
        {
            var command = Command;
            var parameter = PassEventArgsToCommand ? eventArgs : CommandParameter;
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }

    /// <summary>A file dialog: shows WPF's own dialog and, on OK, sets File to the chosen file.</summary>
    public abstract class FileDialogServiceBase : ServiceBase
    {
        public string Title { get; set; }

        public string Filter { get; set; }

        public string DefaultFileName { get; set; }

        public string InitialDirectory { get; set; }

        public bool RestoreDirectory { get; set; }

        public bool RestorePreviouslySelectedDirectory { get; set; }

        public IFileInfo File { get; protected set; }

        public bool ShowDialog(Action<CancelEventArgs> fileOK, IFileInfo file)
        {
            File = null;
            var dialog = CreateDialog();
            dialog.Title = Title;
            dialog.Filter = Filter;
            dialog.FileName = file?.Name ?? DefaultFileName;
            dialog.InitialDirectory = file?.DirectoryName ?? InitialDirectory;
            dialog.RestoreDirectory = RestoreDirectory;
            if (fileOK != null)
            {
                dialog.FileOk += (s, e) => fileOK(e);
            }
            if (dialog.ShowDialog(AssociatedObject == null ? null : Window.GetWindow(AssociatedObject)) != true)
            {
                return false;
            }
            File = new ChosenFile(dialog.FileName);
            return true;
        }

        protected abstract Microsoft.Win32.FileDialog CreateDialog();

        private sealed class ChosenFile : IFileInfo
        {
            public ChosenFile(string path)
            {
                Name = System.IO.Path.GetFileName(path);
                DirectoryName = System.IO.Path.GetDirectoryName(path);
            }

            public string Name { get; }

            public string DirectoryName { get; }
        }
    }

    public class SaveFileDialogService : FileDialogServiceBase, ISaveFileDialogService
    {
        public string DefaultExt { get; set; }

        protected override Microsoft.Win32.FileDialog CreateDialog()
        {
            return new Microsoft.Win32.SaveFileDialog { DefaultExt = DefaultExt };
        }
    }

    public class OpenFileDialogService : FileDialogServiceBase, IOpenFileDialogService
    {
        protected override Microsoft.Win32.FileDialog CreateDialog()
        {
            return new Microsoft.Win32.OpenFileDialog();
        }
    }

    /// <summary>A folder dialog: shows the .NET Framework's folder dialog and, on OK, sets ResultPath.</summary>
    public class FolderBrowserDialogService : ServiceBase, IFolderBrowserDialogService
    {
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(FolderBrowserDialogService), new PropertyMetadata(string.Empty));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public string StartPath { get; set; }

        public string ResultPath { get; private set; }

        public bool ShowDialog()
        {
            ResultPath = null;
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = Description, SelectedPath = StartPath ?? string.Empty })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                ResultPath = dialog.SelectedPath;
                return true;
            }
        }
    }

    /// <summary>The window that shows the element the service is declared on: Close closes it.</summary>
    public class CurrentWindowService : ServiceBase, ICurrentWindowService
    {
        private Window ActualWindow => AssociatedObject as Window ?? (AssociatedObject == null ? null : Window.GetWindow(AssociatedObject));

        public void Activate()
        {
            ActualWindow?.Activate();
        }

        public void Close()
        {
            ActualWindow?.Close();
        }

        public void Hide()
        {
            ActualWindow?.Hide();
        }

        public void Show()
        {
            ActualWindow?.Show();
        }
    }

    /// <summary>
    /// Shows the pages of a wizard by the name of their view: Navigate creates the view named
    /// documentType (a type of the parent view model's assembly), takes the view model it was given
    /// or the one the view made for itself (DataContext), hands it the parameter and this service,
    /// so that the page can navigate on, and puts the page into the element the service is declared
    /// on where that is a ContentControl, above the wizard's steps Back, Next, Finish and Cancel.
    /// A step shows as the page's Show flag (ShowBack, ShowNext, ...) says. Next runs the page's
    /// OnGoForward (the page navigates on itself) where its CanGoForward allows it, Finish its
    /// OnFinish where CanFinish allows it, Cancel its OnCancel where CanCancel allows it; the pages
    /// answer there what their Allow flags would say (several keep AllowNext false and answer
    /// CanGoForward). Back shows the page before again (made anew, with its parameter) where the
    /// page's AllowBack allows it. A finish or cancel that the page does not cancel ends the wizard:
    /// shown by the dialog service, the dialog ends with its default (finish) or cancel button,
    /// whose place the steps take; elsewhere the window closes. The pages ask their own service
    /// container for a message box service; the steps' element offers one.
    /// </summary>
    public class WizardService : ServiceBase, IWizardService
    {
        private readonly List<object[]> pages = new List<object[]>();
        private DockPanel frame;
        private ContentControl pageHost;
        private Action<bool> end;
        private DelegateCommand back;
        private DelegateCommand next;
        private DelegateCommand finish;
        private DelegateCommand cancel;

        public void Navigate(string documentType, object viewModel, object parameter, object parentViewModel)
        {
            Show(documentType, viewModel, parameter, parentViewModel);
            pages.Add(new[] { documentType, viewModel, parameter, parentViewModel });
        }

        private void Show(string documentType, object viewModel, object parameter, object parentViewModel)
        {
            var viewType = FindViewType(documentType, parentViewModel);
            if (viewType == null)
            {
                throw new InvalidOperationException("There is no view named " + documentType + ".");
            }
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            if (viewModel == null)
            {
                viewModel = view.DataContext;
            }
            else
            {
                view.DataContext = viewModel;
            }
            if (viewModel is ISupportParameter page)
            {
                page.Parameter = parameter;
            }
            ((viewModel as ISupportServices)?.ServiceContainer as ServiceContainer)?.RegisterService(Name, this);
            if (AssociatedObject is ContentControl host)
            {
                if (frame == null)
                {
                    ShowSteps(host);
                }
                if (frame.DataContext is INotifyPropertyChanged oldPage)
                {
                    oldPage.PropertyChanged -= OnPagePropertyChanged;
                }
                frame.DataContext = viewModel;
                if (viewModel is INotifyPropertyChanged newPage)
                {
                    newPage.PropertyChanged += OnPagePropertyChanged;
                }
                pageHost.Content = view;
                OnPagePropertyChanged(null, null);
            }
        }

        /// <summary>Puts the page's place and the steps below it into the host; in a dialog service's
        /// window the steps end the dialog.</summary>
        private void ShowSteps(ContentControl host)
        {
            back = new DelegateCommand(GoBack, () => pages.Count > 1 && Flag("AllowBack"));
            next = new DelegateCommand(() => ((ISupportWizardNextCommand)frame.DataContext).OnGoForward(new CancelEventArgs()),
                () => (frame.DataContext as ISupportWizardNextCommand)?.CanGoForward == true);
            finish = new DelegateCommand(() => End(e => ((ISupportWizardFinishCommand)frame.DataContext).OnFinish(e), true),
                () => (frame.DataContext as ISupportWizardFinishCommand)?.CanFinish == true);
            cancel = new DelegateCommand(() => End(e => (frame.DataContext as ISupportWizardCancelCommand)?.OnCancel(e), false),
                () => (frame.DataContext as ISupportWizardCancelCommand)?.CanCancel != false);
            var steps = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            steps.Children.Add(Step("Back", back, "ShowBack"));
            steps.Children.Add(Step("Next", next, "ShowNext"));
            steps.Children.Add(Step("Finish", finish, "ShowFinish"));
            steps.Children.Add(Step("Cancel", cancel, "ShowCancel"));
            frame = new DockPanel();
            DockPanel.SetDock(steps, System.Windows.Controls.Dock.Bottom);
            frame.Children.Add(steps);
            pageHost = new ContentControl { Focusable = false };
            frame.Children.Add(pageHost);
            Interaction.GetBehaviors(frame).Add(new DevExpress.Xpf.Core.DXMessageBoxService());
            host.Content = frame;
            var window = Window.GetWindow(host);
            end = DevExpress.Xpf.Core.DialogService.JoinWizard(window) ?? (finished => window?.Close());
        }

        private static Button Step(string caption, DelegateCommand command, string showFlag)
        {
            var button = new Button { Content = caption, Command = command, Margin = new Thickness(2) };
            button.SetBinding(UIElement.VisibilityProperty, new Binding(showFlag) { Converter = new BooleanToVisibilityConverter(), FallbackValue = Visibility.Visible });
            return button;
        }

        /// <summary>The page's flag of that name; a page without it allows.</summary>
        private bool Flag(string name)
        {
            var current = frame.DataContext;
            return !(current?.GetType().GetProperty(name)?.GetValue(current) is bool flag) || flag;
        }

        private void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            back.RaiseCanExecuteChanged();
            next.RaiseCanExecuteChanged();
            finish.RaiseCanExecuteChanged();
            cancel.RaiseCanExecuteChanged();
        }

        private void GoBack()
        {
            pages.RemoveAt(pages.Count - 1);
            var before = pages[pages.Count - 1];
            Show((string)before[0], before[1], before[2], before[3]);
        }

        /// <summary>Asks the page (finish or cancel); unless it cancels, the wizard ends.</summary>
        private void End(Action<CancelEventArgs> ask, bool finished)
        {
            var e = new CancelEventArgs();
            ask(e);
            if (!e.Cancel)
            {
                end(finished);
            }
        }

        private static Type FindViewType(string name, object parentViewModel)
        {
            // A generated (POCO) view model lives in a dynamic assembly: its views are beside its base class.
            var type = parentViewModel?.GetType();
            while (type != null && type.Assembly.IsDynamic)
            {
                type = type.BaseType;
            }
            var assembly = type?.Assembly ?? Assembly.GetEntryAssembly();
            return assembly?.GetTypes().FirstOrDefault(t => t.Name == name && typeof(FrameworkElement).IsAssignableFrom(t) && !t.IsAbstract);
        }
    }

    /// <summary>
    /// {dxmvvm:ViewModelSource Type}: makes the (POCO) view model of the given type, which may have
    /// a protected constructor.
    /// </summary>
    public class ViewModelSourceExtension : MarkupExtension
    {
        public ViewModelSourceExtension()
        {
        }

        public ViewModelSourceExtension(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Type == null ? null : DevExpress.Mvvm.POCO.ViewModelSource.Create(Type);
        }
    }
}

namespace DevExpress.Mvvm.UI.Native
{
    public static class AssignableServiceHelper2<TOwner, TService>
        where TOwner : FrameworkElement
        where TService : DevExpress.Mvvm.UI.Interactivity.Behavior
    {
        /// <summary>Attaches the service to the owner, runs the action with it and detaches it again.</summary>
        public static void DoServiceAction(DependencyObject owner, TService service, Action<TService> action)
        {
            if (owner != null)
            {
                Interaction.GetBehaviors(owner).Add(service);
            }
            try
            {
                action(service);
            }
            finally
            {
                if (owner != null)
                {
                    Interaction.GetBehaviors(owner).Remove(service);
                }
            }
        }
    }
}
