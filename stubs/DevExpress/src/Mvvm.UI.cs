// Stand-in for DevExpress MVVM's WPF side (DevExpress.Mvvm.UI, DevExpress.Mvvm.UI.Interactivity,
// DevExpress.Mvvm.UI.Native), written from the project's callers. WPF does not run here: behaviors
// attach to the element they are added to, services register with the view model in the element's
// DataContext, and dialogs show nothing (a file dialog answers that no file was chosen).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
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

    /// <summary>The behaviors of one object: adding one attaches it, removing one detaches it.</summary>
    public sealed class BehaviorCollection : Collection<Behavior>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }

        protected override void SetItem(int index, Behavior item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            item.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Detach();
            }
            base.ClearItems();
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
            if (command != null && command.CanExecute(CommandParameter))
            {
                command.Execute(CommandParameter);
            }
        }
    }

    /// <summary>A file dialog; nothing is shown here, so it answers that no file was chosen.</summary>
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
            return false;
        }
    }

    public class SaveFileDialogService : FileDialogServiceBase, ISaveFileDialogService
    {
        public string DefaultExt { get; set; }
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
