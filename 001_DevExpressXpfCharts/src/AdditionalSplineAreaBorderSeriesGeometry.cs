/*
 * Builds a smooth border along the top edge of a spline area series. For a BezierRangeStrip, it
 * takes only the top curve's drawing points, maps each one to a rounded diagram point and makes
 * one poly-Bezier figure from them. Any other strip falls back to the base class's point list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalSplineAreaBorderSeriesGeometry : AdditionalAreaBorderSeriesGeometry {
		protected override bool CanRoundPoints { get { return true; } }
		protected override bool CanRenderLineFast { get { return false; } }
		public AdditionalSplineAreaBorderSeriesGeometry(XYSeries series, bool needColorSegment)
			: base(series, needColorSegment) {
		}
		protected override List<Point> GetLinePoints(IMapping mapping, IGeometryStrip geometryStrip) {
			BezierRangeStrip bezierRangeStrip = geometryStrip as BezierRangeStrip;
			if(bezierRangeStrip == null)
				return base.GetLinePoints(mapping, geometryStrip);
			// Large-value clipping is turned off on both curves before GetPointsForDrawing fills
			// the two strips. The casts require each curve to be a BezierStrip.
			LineStrip topStrip = new LineStrip();
			LineStrip bottomStrip = new LineStrip();
			((BezierStrip)bezierRangeStrip.TopStrip).ClipLargeValues = false;
			((BezierStrip)bezierRangeStrip.BottomStrip).ClipLargeValues = false;
			bezierRangeStrip.GetPointsForDrawing(out topStrip, out bottomStrip);
			List<Point> points = new List<Point>();
			foreach(var point in topStrip)
				points.Add(mapping.GetRoundedDiagramPoint(point.X, point.Y));
			return points;
		}
		protected override ChartGeometry CalculateGeometry(IMapping mapping, IGeometryStrip strip) {
			List<Point> list = GetLinePoints(mapping, strip);
			// The figure takes the strip's color, and an empty point list gives a figure without
			// segments.
			ChartGeometryFigure figure = CreatePolyBezierFigure(list, strip.Color);
			ChartGeometry geometry = new ChartGeometry();
			geometry.Figures.Add(figure);
			return geometry;
		}
	}
}
