// Stand-in for DevExpress WPF charts (DevExpress.Xpf.Charts), written from the project's callers.
// WPF does not run here: charts hold what is set and draw nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    public class CustomPalette
    {
        public List<Color> Colors { get; } = new List<Color>();
    }

    public class DomainPanel : Panel
    {
    }

    public class XYDiagram2DZoomEventArgs : EventArgs
    {
    }

    public class VisualRange : FrameworkElement
    {
        public object ActualMinValue { get; set; }

        public object ActualMaxValue { get; set; }
    }

    public class AxisX2D
    {
        public VisualRange ActualVisualRange { get; } = new VisualRange();
    }

    public class XYDiagram2D : Control
    {
        public event EventHandler<XYDiagram2DZoomEventArgs> Zoom;

        public bool Rotated { get; set; }

        public AxisX2D ActualAxisX { get; } = new AxisX2D();

        public ObservableCollection<object> Series { get; } = new ObservableCollection<object>();

        public System.Collections.IEnumerable SeriesItemsSource { get; set; }

        /// <summary>The first element of type T below the diagram in the visual tree.</summary>
        public T FindChild<T>() where T : DependencyObject
        {
            return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<T>(DevExpress.Xpf.Core.Native.VisualTreeExtensions.VisualChildren(this, false)));
        }

        public void ScrollAxisXTo(double position)
        {
        }

        public void SetAxisXZoomRatio(double ratio)
        {
        }
    }
}
