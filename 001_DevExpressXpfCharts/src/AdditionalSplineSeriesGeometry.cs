/*
 * Draws a spline series as one smooth figure. GetLinePoints reads a BezierStrip's drawing points
 * with large-value clipping off and maps each one to a rounded diagram point. CalculateGeometry
 * makes a poly-Bezier figure from two or more points and a poly-line from fewer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalSplineSeriesGeometry : AdditionalLineSeriesGeometry {
		protected override bool CanRoundPoints { get { return true; } }
		protected override bool CanRenderLineFast { get { return false; } }
		public AdditionalSplineSeriesGeometry(XYSeries series, bool needColorSegment) 
			: base(series, needColorSegment) {
		}
		protected override List<Point> GetLinePoints(IMapping mapping, IGeometryStrip geometryStrip) {
			BezierStrip bezierStrip = geometryStrip as BezierStrip;
			if(bezierStrip == null)
				return null;
			bezierStrip.ClipLargeValues = false;
			List<GRealPoint2D> pointsForDrawing = bezierStrip.GetPointsForDrawing(true, false);
			List<Point> points = new List<Point>();
			foreach(var point in pointsForDrawing)
				points.Add(mapping.GetRoundedDiagramPoint(point.X, point.Y));
			return points;
		}
		protected override ChartGeometry CalculateGeometry(IMapping mapping, IGeometryStrip strip) {
			List<Point> list = GetLinePoints(mapping, strip);
			// A single point cannot form a Bezier curve, so it becomes a poly-line figure. An
			// empty list gives a figure with no segments.
			ChartGeometryFigure figure = (list.Count > 1 
				? base.CreatePolyBezierFigure(list, strip.Color) 
				: CreatePolyLineFigure(list, strip.Color));
			ChartGeometry geometry = new ChartGeometry();
			geometry.Figures.Add(figure);
			return geometry;
		}
	}
}
