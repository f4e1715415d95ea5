/*
 * Draws a step line series through the base class's rounded points of the strip, which is cast to
 * LineStrip and passed as null when it is another type.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalStepLineSeriesGeometry : AdditionalLineSeriesGeometry {
		protected override bool CanRoundPoints { get { return true; } }
		public AdditionalStepLineSeriesGeometry(XYSeries series, bool needColorSegment) 
			: base(series, needColorSegment) {
		}
		protected override List<Point> GetLinePoints(IMapping mapping, IGeometryStrip geometryStrip) {
			return base.GetRoundedPoints(mapping, geometryStrip as LineStrip);
		}
	}
}
