/*
 * Lets a style switch a behavior on or off through an attached bool property. Setting
 * IsEnabledForStyle to true on an element adds a new TBehavior to the element's behavior
 * collection, and setting it to false removes that instance again. All the work happens in the
 * change callback. TBehavior must have a parameterless constructor so the callback can create it.
 */
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace ProfiCash.Behaviors
{
    public class AttachableForStyleBehavior<TComponent, TBehavior> : Behavior<TComponent>
                                                                    where TComponent : DependencyObject
                                                                    where TBehavior : AttachableForStyleBehavior<TComponent, TBehavior>, new()
    {
        /// <summary>
        /// Registered as attached with a default of false, so a style setter can apply it, and the
        /// callback runs only when the value actually flips.
        /// </summary>
        public static DependencyProperty IsEnabledForStyleProperty =
            DependencyProperty.RegisterAttached("IsEnabledForStyle", typeof(bool), typeof(AttachableForStyleBehavior<TComponent, TBehavior>),
                new FrameworkPropertyMetadata(false, OnIsEnabledForStyleChanged));

        public bool IsEnabledForStyle
        {
            get => (bool)GetValue(IsEnabledForStyleProperty);
            set => SetValue(IsEnabledForStyleProperty, value);
        }

        static void OnIsEnabledForStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not UIElements are ignored, and their behaviors are left as they
            // are.
            if (d is UIElement element)
            {
                var behaviors = Interaction.GetBehaviors(element);

                // Если другое поведение с таким же типом то сохраняем в переменной.
                var currentBehavior = behaviors.FirstOrDefault(b => b.GetType() == typeof(TBehavior)) as TBehavior;

                // Удаляем поведение.
                if (!(bool)e.NewValue && currentBehavior != null)
                {
                    behaviors.Remove(currentBehavior);
                }
                // Создаем новое поведение.
                else if ((bool)e.NewValue && currentBehavior == null)
                {
                    // Runs only when no behavior of exactly type TBehavior is present, so the
                    // element never holds two instances. Subclasses are not matched, because the
                    // types are compared for equality.
                    behaviors.Add(new TBehavior());
                }
            }
        }
    }
}
