using System;
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Common.LayoutControls
{
    /// <summary>
    /// A variation of the StackPanel that allows for the correct alignment of content (such as a 
    /// label) alongside a text box, by ensuring that the last defined control is righ-aligned,
    /// as well as providing a more vertical approach to alignment.
    /// </summary>
    public class SimpleLayoutPanel : Panel
    {
        /// <summary>
        /// Idenifies the IdealSize dependency property.
        /// </summary>
        public static readonly DependencyProperty IdealSizeProperty = DependencyProperty.Register("IdealSize", typeof(Size), typeof(SimpleLayoutPanel), new UIPropertyMetadata(new Size(double.NaN, double.NaN)));

        /// <summary>
        /// The size last measured for the panel.
        /// </summary>
        public Size IdealSize 
        {
            get { return (Size) GetValue(IdealSizeProperty); }
            set { SetValue(IdealSizeProperty, value); }
        }

        /// <summary>
        /// Identifies the Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(SimpleLayoutPanel), new UIPropertyMetadata(Orientation.Horizontal));

        /// <summary>
        /// Indicates whether the child controls should be arranged horizontally or vertically.
        /// </summary>
        public Orientation Orientation 
        { 
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Defines the padding used around the panel control.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(SimpleLayoutPanel), new UIPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Defines the padding used around the panel control.
        /// </summary>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Defines the amount of spacing used between child elements.
        /// </summary>
        public static readonly DependencyProperty ChildDistanceProperty = DependencyProperty.Register("ChildDistance", typeof(double), typeof(SimpleLayoutPanel), new UIPropertyMetadata(0d));

        /// <summary>
        /// Defines the amount of spacing used between child elements.
        /// </summary>
        public double ChildDistance
        {
            get { return (double)GetValue(ChildDistanceProperty); }
            set { SetValue(ChildDistanceProperty, value); }
        }

        /// <summary>
        /// Constructor. Aligns the panel to the top left of its container.
        /// </summary>
        public SimpleLayoutPanel()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Sets all children controls to a percentage of the available space to show, based upon the
        /// available orientation.
        /// </summary>
        /// <param name="availableSize">
        /// Indicates the available size of the control.
        /// </param>
        /// <returns>
        /// A percentage of the available size of the control.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            double width = 0;
            double height = 0;
            double spacing = ChildDistance;

            // Measure the available size.
            var measuredAvailableSize = new Size(
                Math.Max(availableSize.Width - Padding.Left - Padding.Right, 0), 
                Math.Max(availableSize.Height - Padding.Top - Padding.Bottom, 0));

            // Measure horizontally aligned size.
            if (Orientation == Orientation.Horizontal)
            {
                foreach (UIElement child in Children)
                {
                    if (child.Visibility != Visibility.Collapsed)
                    {
                        var sep = child as Separator;

                        // A separator with no explicit width is given the remaining width, when that
                        // is bounded, instead of being measured. Setting Width alters the separator for later passes,
                        // so afterwards it is measured like any other child.
                        if ((sep != null) && double.IsNaN(sep.Width) && !double.IsInfinity(measuredAvailableSize.Width))
                        {
                            sep.Width = measuredAvailableSize.Width;
                        }
                        else
                        {
                            child.Measure(measuredAvailableSize);
                        }

                        // Each child adds its width plus spacing, and the next child is offered
                        // only the width that is left, never below zero.
                        width += child.DesiredSize.Width + spacing;
                        height = Math.Max(child.DesiredSize.Height, height);
                        measuredAvailableSize.Width = Math.Max(availableSize.Width - width, 0);
                    }
                }
                // One trailing spacing is removed. With no visible children the width becomes
                // -spacing before padding is added, and the result is clamped at zero.
                width -= spacing;
            }

            // Measure vertically aligned size.
            else
            {
                foreach (UIElement child in Children)
                {
                    if (child.Visibility != Visibility.Collapsed)
                    {
                        var sep = child as Separator;

                        if ((sep != null) && double.IsNaN(sep.Width) && !double.IsInfinity(measuredAvailableSize.Width))
                        {
                            sep.Width = measuredAvailableSize.Width;
                        }
                        else
                        {
                            child.Measure(measuredAvailableSize);
                        }

                        width = Math.Max(child.DesiredSize.Width, width);
                        height += child.DesiredSize.Height + spacing;
                        measuredAvailableSize.Height = Math.Max(availableSize.Height - height, 0);
                    }
                }
                height -= spacing;
            }

            width += Padding.Left + Padding.Right;
            height += Padding.Top + Padding.Bottom;

            // The measured result is stored in IdealSize as well as returned, so bindings can read
            // the last measured size.
            IdealSize = new Size(Math.Max(width, 0), Math.Max(height, 0));

            return IdealSize;
        }

        /// <summary>
        /// Arranges all children controls into the correct size, position and alignment.
        /// </summary>
        /// <param name="finalSize">
        /// Defines the available size.
        /// </param>
        /// <returns>
        /// The amount of space that the child controls have actually used to show themselves.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double width = 0;
            double height = 0;
            double left = Padding.Left;
            double top = Padding.Top;
            double spacing = ChildDistance;

            // Horizontally aligned arrangement.
            if (Orientation == Orientation.Horizontal)
            {
                foreach (UIElement child in Children)
                {
                    if (child.Visibility != Visibility.Collapsed)
                    {
                        FrameworkElement feChild = child as FrameworkElement;

                        // A right-aligned child is placed at finalSize.Width minus its own width,
                        // ignoring right padding, while the running left offset still advances
                        // past it.
                        if (feChild != null && feChild.HorizontalAlignment == HorizontalAlignment.Right)
                            child.Arrange(new Rect(finalSize.Width - child.DesiredSize.Width, top, child.DesiredSize.Width, child.DesiredSize.Height));
                        else
                            child.Arrange(new Rect(left, top, child.DesiredSize.Width, child.DesiredSize.Height));

                        width += child.DesiredSize.Width + spacing;
                        height = Math.Max(child.DesiredSize.Height, height);
                        left += child.DesiredSize.Width + spacing;
                    }
                }
                width -= spacing;
            }

            // Vertically aligned arrangement.
            else
            {
                foreach (UIElement child in Children)
                {
                    if (child.Visibility != Visibility.Collapsed)
                    {
                        FrameworkElement feChild = child as FrameworkElement;

                        if (feChild != null && feChild.HorizontalAlignment == HorizontalAlignment.Right)
                            child.Arrange(new Rect(finalSize.Width - child.DesiredSize.Width, top, child.DesiredSize.Width, child.DesiredSize.Height));
                        else
                            child.Arrange(new Rect(left, top, child.DesiredSize.Width, child.DesiredSize.Height));

                        width = Math.Max(child.DesiredSize.Width, width);
                        height += child.DesiredSize.Height + spacing;
                        top += child.DesiredSize.Height + spacing;
                    }
                }
                height -= spacing;
            }

            width += Padding.Left + Padding.Right;
            height += Padding.Top + Padding.Bottom;

            return new Size(Math.Max(width, 0), Math.Max(height, 0));
        }
    }
}
