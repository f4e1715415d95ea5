using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using ProfiCash.Interfaces.DragAndDrop;

namespace ProfiCash.Behaviors
{
    /// <summary>
    /// Starts a drag of the row (or ribbon item) under the mouse whose data context (or that of an
    /// element around it) is IDragableItem, when Dragable allows it. The data carries this
    /// behavior, Dragable and the row in the formats DropBehavior reads. No drag adorner is shown.
    /// </summary>
    public class DragBehavior : Behavior<FrameworkElement>, IDragBehavior
    {
        public static readonly DependencyProperty DragableProperty =
            DependencyProperty.Register("Dragable", typeof(IDragable), typeof(DragBehavior));

        private Point startPoint;
        private IDragableItem item;

        public IDragable Dragable
        {
            get { return (IDragable)GetValue(DragableProperty); }
            set { SetValue(DragableProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseLeftButtonDown += OnMouseDown;
            AssociatedObject.PreviewMouseMove += OnMouseMove;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= OnMouseDown;
            AssociatedObject.PreviewMouseMove -= OnMouseMove;
            base.OnDetaching();
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(null);
            // The pressed element, or the nearest element above it inside this one, that carries a
            // drag item (a ribbon button's caption carries only its text).
            item = null;
            for (var node = e.OriginalSource as DependencyObject; node != null && node != AssociatedObject && item == null;
                node = node is Visual ? VisualTreeHelper.GetParent(node) : LogicalTreeHelper.GetParent(node))
            {
                item = (node as FrameworkElement)?.DataContext as IDragableItem ?? (node as FrameworkContentElement)?.DataContext as IDragableItem;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (item == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            var distance = startPoint - e.GetPosition(null);
            if (Math.Abs(distance.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(distance.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            var dragged = item;
            item = null;
            if (Dragable == null || !Dragable.CanDrag((AssociatedObject as ItemsControl)?.ItemsSource, dragged))
            {
                return;
            }

            var data = new DataObject();
            data.SetData(typeof(IDragBehavior), this);
            data.SetData(typeof(IDragable), Dragable);
            data.SetData(typeof(IDragableItem), dragged);
            data.SetData(typeof(object), dragged);
            DragDrop.DoDragDrop(AssociatedObject, data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        public void CanDrop(bool? canDrop)
        {
        }

        public void UpdateAdorner(Point Position)
        {
        }
    }
}
