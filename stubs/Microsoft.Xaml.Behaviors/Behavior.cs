// Stand-in for Behavior and Behavior<T> of Microsoft.Xaml.Behaviors.Wpf (package not served).
// Written from the program's behaviors in 004 (ClearSystemMessageBehavior, DropBehavior,
// MaxLenToWidthBehavior, WebBrowserBehavior and the others): AssociatedObject, OnAttached and
// OnDetaching, plus Attach and Detach, through which Interaction's collection hooks a behavior to
// its element. A behavior is a Freezable so that bindings on its properties see the element's
// DataContext.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : Freezable
    {
        private readonly Type associatedType;
        private DependencyObject associatedObject;

        internal Behavior(Type associatedType)
        {
            this.associatedType = associatedType;
        }

        protected DependencyObject AssociatedObject
        {
            get { return associatedObject; }
        }

        /// <summary>Hooks the behavior to an element of the type it is made for.</summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }

            if (associatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another element.");
            }

            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            }

            associatedObject = dependencyObject;
            if (dependencyObject != null)
            {
                OnAttached();
            }
        }

        /// <summary>Unhooks the behavior from its element.</summary>
        public void Detach()
        {
            if (associatedObject != null)
            {
                OnDetaching();
            }

            associatedObject = null;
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
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}
