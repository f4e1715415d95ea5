/*
 * Base for series geometries drawn from strips. It builds strips from the series' refined data and
 * hands them, with itself as the IGeometryCalculator, to PresentationUpdater, which produces the
 * additional geometries through CalculateGeometry. The result is cached and passed to the
 * subclass's RenderCore. A render strategy chosen once from the color-segment flag holds the built
 * geometry, and its cache is reset whenever the geometries are recalculated. Solid brushes are
 * frozen and cached per color.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public abstract class AdditionalStripSeriesGeometryBase : AdditionalSeriesGeometryBase, ISelectableAdditionalSeriesGeometry, IGeometryCalculator {
		/// <summary>
		/// Once ten colors are cached, the whole cache is cleared before the next new brush is
		/// added.
		/// </summary>
		const int maxBrushesCacheSize = 10;
		readonly Dictionary<System.Windows.Media.Color, SolidColorBrush> brushesCache = new Dictionary<System.Windows.Media.Color, SolidColorBrush>();
		readonly RenderStrategy renderStrategy;
		readonly bool needColorSegment;
		bool selectedState;
		IEnumerable<SeriesAdditionalGeometry> cachedAdditionalGeometries;
		protected bool NeedColorSegment { get { return needColorSegment; } }
		protected RenderStrategy RenderStrategy { get { return renderStrategy; } }
		protected virtual bool ShouldRoundPoints { get { return false; } }
		protected bool SelectedState {
			get { return selectedState; }
			set {
				// Only a real change calls Update(false), so assigning the same value again does
				// nothing.
				if(selectedState != value) {
					selectedState = value;
					Update(false);
				}
			}
		}
		protected internal Geometry Geometry { get { return RenderStrategy.Geometry; } }
		protected IEnumerable<SeriesAdditionalGeometry> CachedAdditionalGeometries { get { return cachedAdditionalGeometries; } }
		bool ISelectableAdditionalSeriesGeometry.SelectedState {
			get { return SelectedState; }
			set { SelectedState = value; }
		}
		protected AdditionalStripSeriesGeometryBase(XYSeries series, bool needColorSegment) : base(series) {
			this.needColorSegment = needColorSegment;
			this.renderStrategy = this.CreateRenderStrategy(needColorSegment);
			RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.NearestNeighbor);
		}
		ChartGeometry IGeometryCalculator.Calculate(IMapping mapping, IGeometryStrip strip) {
			return CalculateGeometry(mapping, strip);
		}
		protected virtual IEnumerable<SeriesAdditionalGeometry> CalculateRenderGeometry(out Transform transform) {
			// Returns null with no transform when the series, its item or its refined series is
			// missing, or when there are no strips. The animation transform is frozen so it cannot
			// change after it is handed to drawing.
			transform = null;
			if(this.Series == null || this.Series.Item == null || this.Series.Item.RefinedSeries == null)
				return null;
			IList<IGeometryStrip> strips = CalculateStrips();
			if(strips.Count == 0)
				return null;
			PresentationUpdater presentationUpdater = new PresentationUpdater(Series);
			transform = presentationUpdater.CreateAnimationTransform();
			if(transform != null)
				transform.Freeze();
			// Geometries are recalculated on the first render or when ShouldUpdateGeometry is set.
			// Otherwise, the cached list is reused.
			if(cachedAdditionalGeometries == null || ShouldUpdateGeometry) {
				cachedAdditionalGeometries = presentationUpdater.CalculateAdditionalGeometries(this, strips);
				this.RenderStrategy.ResetCachedGeometry();
			}
			return cachedAdditionalGeometries;
		}
		protected override void RenderContent(DrawingContext drawingContext) {
			Transform transform;
			IEnumerable<SeriesAdditionalGeometry> geometryList = CalculateRenderGeometry(out transform);
			if(geometryList == null || !geometryList.Any()) return;
			RenderCore(drawingContext, cachedAdditionalGeometries, transform);
			// This flag is set after every render that draws something, so the next
			// CalculateRenderGeometry call recalculates unless the flag is cleared in between.
			ShouldUpdateGeometry = true;
		}
		IList<IGeometryStrip> CalculateStrips() {
			GeometryCalculator geometryCalculator = new GeometryCalculator();
			return geometryCalculator.CreateStrips(Series.Item.RefinedSeries);
		}
		RenderStrategy CreateRenderStrategy(bool needColorSegment) {
			return needColorSegment ? (RenderStrategy)new MultiColorRenderStrategy() : new MonoColorRenderStrategy();
		}
		protected override IList<object> HitTestNativeElements(Rect rect) {
			// Any hit rectangle reports the series itself as the only element.
			return new List<object> { Series };
		}
		protected ChartGeometryFigure CreatePolyLineFigure(List<Point> points, int? color) {
			ChartGeometryFigure figure = new ChartGeometryFigure(color);
			// A null or empty point list gives a figure with no segments and no start point.
			if(points != null && points.Count > 0) {
				ChartPolyLineSegment item = new ChartPolyLineSegment(points, ShouldRoundPoints);
				figure.Segments.Add(item);
				if(item.Points.Count > 0)
					figure.StartPoint = item.Points[0];
			}
			return figure;
		}
		protected ChartGeometryFigure CreatePolyBezierFigure(List<Point> points, int? color) {
			ChartGeometryFigure figure = new ChartGeometryFigure(color);
			if(points != null && points.Count > 0) {
				ChartPolyBezierSegment segment = new ChartPolyBezierSegment(points, ShouldRoundPoints);
				figure.Segments.Add(segment);
				StartFigure(figure, segment);
			}
			return figure;
		}
		/// <summary>
		/// The first point becomes the figure's start point and is removed from the segment, so the
		/// segment holds only the points that follow it.
		/// </summary>
		protected virtual void StartFigure(ChartGeometryFigure figure, ChartPolyBezierSegment segment) {
			if(segment.Points.Count > 0) {
				figure.StartPoint = segment.Points[0];
				segment.Points.RemoveAt(0);
			}
		}
		protected abstract void RenderCore(DrawingContext drawingContext, IEnumerable<SeriesAdditionalGeometry> geometryList, Transform transform);
		protected abstract ChartGeometry CalculateGeometry(IMapping mapping, IGeometryStrip strip);
		#region StripOptimization
		/// <summary>
		/// Keeps only the first and last point of each run of equal Y values, plus the final point.
		/// For example, Y values 1,1,1,2 keep indexes 0, 2 and 3. The list must not be empty,
		/// because its last element is always added.
		/// </summary>
		protected List<GRealPoint2D> OptimizeStrip(List<GRealPoint2D> strip) {
			List<GRealPoint2D> list = new List<GRealPoint2D>();
			bool hasPrevValue = false;
			for(int i = 0; i < strip.Count - 1; i++) {
				GRealPoint2D current = strip[i];
				GRealPoint2D next = strip[i + 1];
				bool flag = current.Y == next.Y;
				if(!hasPrevValue || !flag)
					list.Add(current);
				hasPrevValue = flag;
			}
			list.Add(strip[strip.Count - 1]);
			return list;
		}
		#endregion StripOptimization
		#region Caching
		protected SolidColorBrush GetBrush(Color color) {
			SolidColorBrush brush;
			if(!brushesCache.TryGetValue(color, out brush)) {
				if(brushesCache.Count == maxBrushesCacheSize)
					brushesCache.Clear();
				brush = new SolidColorBrush(color);
				// Each brush is frozen before it is cached, so a single instance can be handed to
				// every caller.
				brush.Freeze();
				brushesCache.Add(color, brush);
			}
			return brush;
		}
		#endregion Caching
	}
}
