/*
 * Builds WPF panels that stack the extra drawing layers of an XY series: fills, borders, lines,
 * point markers and highlighted points. The base constructor fills Children through the
 * PopulateChildren override and then applies the series' current selection state. After that,
 * update, highlight and bitmap-caching calls are passed on to every child. Each subclass chooses
 * which layers to add, and most chain to the point container's PopulateChildren so the point and
 * highlighted-point layers come after their own. Layout gives every child the same full rectangle,
 * so the layers overlay each other exactly.
 */
namespace DevExpress.Xpf.Charts {
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Xpf.Charts.Native;
	using DevExpress.Xpf.Charts.Surface;
	using DevExpress.Charts.Native;
	public abstract class AdditionalSeriesGeometryContainer : Panel, IFinishInvalidation {
		readonly XYSeries series;
		/// <summary>
		/// This runs from the base constructor, before any subclass constructor body, so overrides
		/// must use only their parameters and not fields of the subclass.
		/// </summary>
		protected abstract void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment);
		protected AdditionalSeriesGeometryContainer(XYSeries series, bool needColorSegment = false) {
			this.series = series;
			// Children must exist before SetSelectedState walks them; in the reverse order the new
			// layers would miss the series' initial selection.
			PopulateChildren(Children, series, needColorSegment);
			SetSelectedState(((IInteractiveElement)series).IsSelected);
		}
		/// <summary>
		/// Each child is measured with the whole offered size, and the panel reports that same size
		/// as its desired size, so it claims all the space it is given.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize) {
			foreach (UIElement child in Children)
				child.Measure(availableSize);
			return availableSize;
		}
		/// <summary>
		/// Every child is placed at the origin with the full final size, so all layers share one
		/// coordinate space and draw on top of one another.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize) {
			Rect rect = new Rect(new Point(0, 0), finalSize);
			foreach (UIElement child in Children)
				child.Arrange(rect);
			return finalSize;
		}
		internal void Update(bool shouldUpdateGeometry) {
			// The typed foreach casts each child, so Children must hold only
			// AdditionalSeriesGeometryBase instances or the loop throws InvalidCastException; the
			// same holds for the loops below.
			foreach (AdditionalSeriesGeometryBase child in Children)
				child.Update(shouldUpdateGeometry);
		}
		internal void SetSelectedState(bool isSelected) {
			foreach (AdditionalSeriesGeometryBase child in Children) {
				// Only layers that implement ISelectableAdditionalSeriesGeometry take the selected
				// state; any other child is skipped.
				ISelectableAdditionalSeriesGeometry selectableAdditionalSeriesGeometry = child as ISelectableAdditionalSeriesGeometry;
				if (selectableAdditionalSeriesGeometry != null)
					selectableAdditionalSeriesGeometry.SelectedState = isSelected;
			}
		}
		internal void InvalidateHighlightedGeometry() {
			foreach (AdditionalSeriesGeometryBase child in Children)
				child.InvalidateHighlightedItems();
		}
		internal void OnBitmapCachingChanged() {
			foreach (AdditionalSeriesGeometryBase child in Children)
				child.OnBitmapCachingChanged();
		}
	}
	public class AdditionalSeriesPointGeometryContainer : AdditionalSeriesGeometryContainer {
		public AdditionalSeriesPointGeometryContainer(XYSeries series, bool needColorSegment = false)
			: base(series, needColorSegment) {
		}
		/// <summary>
		/// The point layer depends on the rendering mode: with DirectX surface rendering a native
		/// surface replaces the WPF point geometry. The highlighted-point layer is added in both
		/// cases and comes last, so it sits above the markers.
		/// </summary>
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			if (!series.Item.IsDirectXSurfaceRendering)
				children.Add(new AdditionalSeriesPointGeometry(series));
			else
				children.Add(new NativeSeriesPointSurface(series));
			children.Add(new AdditionalSeriesHighlightedPointGeometry(series));
		}
	}
	/// <summary>
	/// Derives from the base directly, so a bar series gets only its bar layer and bar highlight
	/// layer and no point markers.
	/// </summary>
	public class AdditionalBarSeriesGeometryContainer : AdditionalSeriesGeometryContainer {
		public AdditionalBarSeriesGeometryContainer(XYSeries series)
			: base(series, false) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			children.Add(new AdditionalBarSeriesPointGeometry(series));
			children.Add(new AdditionalBarSeriesHighlightedPointGeometry(series));
		}
	}
	public class AdditionalLineSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalLineSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		/// <summary>
		/// The line layer goes in before the base point layers; with equal ZIndex, later panel
		/// children draw on top, so markers appear over the line. As with points, DirectX rendering
		/// swaps in a native surface.
		/// </summary>
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			if (!series.Item.IsDirectXSurfaceRendering)
				children.Add(new AdditionalLineSeriesGeometry(series, needColorSegment));
			else
				children.Add(new NativeLineSeriesSurface(series, needColorSegment));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	public class AdditionalStepLineSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalStepLineSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			// No DirectX variant is chosen here; the step line geometry is always added, followed
			// by the point layers.
			children.Add(new AdditionalStepLineSeriesGeometry(series, needColorSegment));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	public class AdditionalAreaSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalAreaSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			// Order is fill, then border, then the base point and highlight layers, so the border
			// draws over the fill and the markers over both.
			children.Add(new AdditionalAreaSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalAreaBorderSeriesGeometry(series, needColorSegment));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	public class AdditionalSplineSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalSplineSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			if (!series.Item.IsDirectXSurfaceRendering)
				children.Add(new AdditionalSplineSeriesGeometry(series, needColorSegment));
			else
				children.Add(new NativeSplineSeriesSurface(series, needColorSegment));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	public class AdditionalSplineAreaSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalSplineAreaSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			children.Add(new AdditionalSplineAreaSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalSplineAreaBorderSeriesGeometry(series, needColorSegment));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	/// <summary>
	/// Derives from the base rather than the point container, so stacked spline areas get fill,
	/// stacked border and highlighted points, but no ordinary point markers.
	/// </summary>
	public class AdditionalSplineStackedAreaSeriesGeometryContainer : AdditionalSeriesGeometryContainer {
		public AdditionalSplineStackedAreaSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			children.Add(new AdditionalSplineAreaSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalSplineStackedAreaBorderSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalSeriesHighlightedPointGeometry(series));
		}
	}
	public class AdditionalStepAreaSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalStepAreaSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			children.Add(new AdditionalStepAreaSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalStepAreaBorderSeriesGeometry(series, needColorSegment));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	public class AdditionalRangeAreaSeriesGeometryContainer : AdditionalSeriesPointGeometryContainer {
		public AdditionalRangeAreaSeriesGeometryContainer(XYSeries series)
			: base(series, false) { 
		}
		/// <summary>
		/// Besides the area fill and border, an extra range-area border layer is added;
		/// needColorSegment is false here because the constructor always passes false.
		/// </summary>
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			children.Add(new AdditionalAreaSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalAreaBorderSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalRangeAreaBorderSeriesGeometry(series));
			base.PopulateChildren(children, series, needColorSegment);
		}
	}
	public class AdditionalStackedAreaSeriesGeometryContainer : AdditionalSeriesGeometryContainer {
		public AdditionalStackedAreaSeriesGeometryContainer(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		/// <summary>
		/// Like the stacked spline container, this adds only a fill, a stacked border and the
		/// highlight layer, with no point-marker layer.
		/// </summary>
		protected override void PopulateChildren(UIElementCollection children, XYSeries series, bool needColorSegment) {
			children.Add(new AdditionalAreaSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalStackedAreaBorderSeriesGeometry(series, needColorSegment));
			children.Add(new AdditionalSeriesHighlightedPointGeometry(series));
		}
	}
}
