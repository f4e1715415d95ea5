/*
 * Builds the top border of a spline stacked area series, splitting it into several poly-Bezier
 * figures wherever the curve jumps vertically. Only a BezierRangeStrip produces figures, and any
 * other strip yields an empty geometry.
 */
using System.Windows;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalSplineStackedAreaBorderSeriesGeometry : AdditionalSplineAreaBorderSeriesGeometry {
		public AdditionalSplineStackedAreaBorderSeriesGeometry(XYSeries series, bool needColorSegment) 
			: base(series, needColorSegment) {
		}
		protected override ChartGeometry CalculateGeometry(IMapping mapping, IGeometryStrip strip) {
			ChartGeometry geometry = new ChartGeometry();
			BezierRangeStrip rangeStrip = strip as BezierRangeStrip;
			if(rangeStrip != null) {
				LineStrip topStrip = new LineStrip();
				LineStrip bottomStrip = new LineStrip();
				((BezierStrip)rangeStrip.TopStrip).ClipLargeValues = false;
				((BezierStrip)rangeStrip.BottomStrip).ClipLargeValues = false;
				rangeStrip.GetPointsForDrawing(out topStrip, out bottomStrip, 0d);
				var points = new System.Collections.Generic.List<Point>();
				if(topStrip.Count >= 1)
					points.Add(mapping.GetRoundedDiagramPoint(topStrip[0].X, topStrip[0].Y));
				for(int i = 1; i < topStrip.Count; i++) {
					// A new figure starts when two consecutive points share X but differ in Y. For
					// example, (2,5) followed by (2,8) closes the current figure and begins a new
					// one at (2,8).
					if(topStrip[i - 1].X != topStrip[i].X || topStrip[i - 1].Y == topStrip[i].Y)
						points.Add(mapping.GetRoundedDiagramPoint(topStrip[i].X, topStrip[i].Y));
					else {
						geometry.Figures.Add(CreatePolyBezierFigure(points, strip.Color));
						points = new System.Collections.Generic.List<Point>();
						points.Add(mapping.GetRoundedDiagramPoint(topStrip[i].X, topStrip[i].Y));
					}
				}
				// The last run is always added, even if it holds only one point.
				geometry.Figures.Add(CreatePolyBezierFigure(points, strip.Color));
			}
			return geometry;
		}
	}
}
