// Stand-in for Interaction and BehaviorCollection of Microsoft.Xaml.Behaviors.Wpf (package not
// served): the attached Interaction.Behaviors collection through which a view hooks the
// program's Behavior<T> classes to its elements (<b:Interaction.Behaviors> in XAML).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The element's behaviors; the collection is made and hooked to the element on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }

            return behaviors;
        }
    }

    /// <summary>
    /// Attaches each behavior added to the element the collection belongs to, and detaches each
    /// one removed.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly List<Behavior> attached = new List<Behavior>();
        private DependencyObject associatedObject;

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        internal void Attach(DependencyObject dependencyObject)
        {
            associatedObject = dependencyObject;
            foreach (Behavior behavior in this)
            {
                behavior.Attach(associatedObject);
                attached.Add(behavior);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (associatedObject == null)
            {
                return;
            }

            // A reset (Clear) names no old items, so all behaviors still attached count as removed.
            var removed = e.Action == NotifyCollectionChangedAction.Reset ? new List<Behavior>(attached) : new List<Behavior>();
            if (e.OldItems != null)
            {
                foreach (Behavior behavior in e.OldItems)
                {
                    removed.Add(behavior);
                }
            }

            foreach (Behavior behavior in removed)
            {
                behavior.Detach();
                attached.Remove(behavior);
            }

            if (e.NewItems != null)
            {
                foreach (Behavior behavior in e.NewItems)
                {
                    behavior.Attach(associatedObject);
                    attached.Add(behavior);
                }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }
    }
}
