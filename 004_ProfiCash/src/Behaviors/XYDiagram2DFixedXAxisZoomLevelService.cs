/*
 * Sets the X axis zoom of a bound XYDiagram2D so that each bar gets about DesiredBarWidth pixels.
 * Changing Diagram moves the Loaded and SizeChanged handlers to the new diagram, and Loaded also
 * hooks the axis visual range's Loaded; each of these recomputes the zoom. CalculateZoom compares
 * the total record count times the bar width with the plot area's size. When asked to scroll, it
 * scrolls once on the next Zoom event.
 */
using System.Collections;
using System.Windows;

using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Charts;

using ProfiCash.Common;
using ProfiCash.Interfaces.Behaviors;

namespace ProfiCash.Behaviors
{
	public class XYDiagram2DFixedXAxisZoomLevelService : ServiceBase, IXYDiagram2DFixedXAxisZoomLevelService
	{
		public XYDiagram2D Diagram
		{
			get
			{
				return (XYDiagram2D)GetValue(DiagramProperty);
			}
			set
			{
				SetValue(DiagramProperty, value);
			}
		}

		public static readonly DependencyProperty DiagramProperty =
			DependencyProperty.Register("Diagram", typeof(XYDiagram2D), typeof(XYDiagram2DFixedXAxisZoomLevelService),
			new PropertyMetadata(DiagramChanged));

		public double DesiredBarWidth
		{
			get
			{
				return (double)GetValue(DesiredBarWidthProperty);
			}
			set
			{
				SetValue(DesiredBarWidthProperty, value);
			}
		}

		public static readonly DependencyProperty DesiredBarWidthProperty =
			DependencyProperty.Register("DesiredBarWidth", typeof(double), typeof(XYDiagram2DFixedXAxisZoomLevelService),
			new PropertyMetadata());

		/// <summary>
		/// The plot area is found with FindChild on the first CalculateZoom that has series, then
		/// reused; its width, or its height when Rotated, is the space the bars share.
		/// </summary>
		private DomainPanel domainPanel;

		private static void DiagramChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var service = (XYDiagram2DFixedXAxisZoomLevelService)source;
			var oldDiagram = (XYDiagram2D)e.OldValue;
			if (oldDiagram != null)
			{
				oldDiagram.Loaded -= service.Diagram_Loaded;
				oldDiagram.SizeChanged -= service.Diagram_SizeChanged;
			}
			var newDiagram = (XYDiagram2D)e.NewValue;
			if (newDiagram != null)
			{
				newDiagram.Loaded += service.Diagram_Loaded;
				newDiagram.SizeChanged += service.Diagram_SizeChanged;
			}
		}

		private void Diagram_Loaded(object sender, RoutedEventArgs e)
		{
			Diagram.ActualAxisX.ActualVisualRange.Loaded += AxisVisualRange_Loaded;
		}

		private void Diagram_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			CalculateZoom();
		}

		private void AxisVisualRange_Loaded(object sender, RoutedEventArgs e)
		{
			CalculateZoom();
		}

		public void CalculateZoom(bool scroll = false)
		{
			var diagram = Diagram;
			if (diagram.Series.Count == 0)
			{
				// nothing to do
				return;
			}
			if (domainPanel == null)
			{
				domainPanel = Diagram.FindChild<DomainPanel>();
			}
			var recordCount = 0;
			// Only items that are ICollection are counted; two series of 30 and 20 items give 50.
			foreach (var item in diagram.SeriesItemsSource)
			{
				var collection = item as ICollection;
				if (collection != null)
				{
					recordCount += collection.Count;
				}
			}

			//  zoom and scroll considering the maximum desired bar width
			double data = DesiredBarWidth * recordCount / (diagram.Rotated? domainPanel.ActualHeight : domainPanel.ActualWidth);
			if (data > 1)
			{
				// calculate zoom and apply zoom and scroll
				var zoom = 1 - (1 / data);
				if (scroll)
				{
					// It is subscribed before the ratio is set so the next Zoom event triggers a
					// single scroll; Diagram_Zoom unsubscribes itself.
					diagram.Zoom += Diagram_Zoom;
				}
				diagram.SetAxisXZoomRatio(zoom);
			}
		}

		private void Diagram_Zoom(object sender, XYDiagram2DZoomEventArgs e)
		{
			Diagram.Zoom -= Diagram_Zoom;
			// Rotated diagrams scroll to the maximum end of the axis, and others to the minimum
			// end.
			if (Diagram.Rotated)
			{
				ScrollToMax();
			}
			else
			{
				ScrollToMin();
			}
		}

		public void ScrollToMax()
		{
			Diagram.ScrollAxisXTo(double.MaxValue);
		}

		public void ScrollToMin()
		{
			Diagram.ScrollAxisXTo(double.MinValue);
		}
	}
}
