/*
 * Draws the top border of a stacked area series as one poly-line. A RangeStrip contributes its top
 * strip, a LineStrip is used directly, and any other strip yields an empty geometry. The points
 * come from CreateUniqueStrip and are mapped to rounded diagram points.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalStackedAreaBorderSeriesGeometry : AdditionalAreaBorderSeriesGeometry {
		public AdditionalStackedAreaBorderSeriesGeometry(XYSeries series, bool needColorSegment) 
			: base(series, needColorSegment) {
		}
		protected override ChartGeometry CalculateGeometry(IMapping mapping, IGeometryStrip strip) {
			ChartGeometry geometry = new ChartGeometry();
			LineStrip lineStrip = (strip is RangeStrip) ? ((RangeStrip)strip).TopStrip : strip as LineStrip;
			if(lineStrip == null)
				return geometry;
			LineStrip uniqueStrip = lineStrip.CreateUniqueStrip();
			List<Point> points = new List<Point>();
			for(int i = 0; i < uniqueStrip.Count; i++)
				points.Add(mapping.GetRoundedDiagramPoint(uniqueStrip[i].X, uniqueStrip[i].Y));
			geometry.Figures.Add(CreatePolyLineFigure(points, strip.Color));
			return geometry;
		}
	}
}
