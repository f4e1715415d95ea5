/*
 * Draws a step area border from the base class's rounded points of a LineStrip, with point
 * rounding switched off whenever color segments are needed.
 */
using System.Collections.Generic;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalStepAreaBorderSeriesGeometry : AdditionalAreaBorderSeriesGeometry {
		protected override bool ShouldRoundPoints {
			get { return base.ShouldRoundPoints && !NeedColorSegment; }
		}
		protected override bool CanRoundPoints {
			get { return true; }
		}
		public AdditionalStepAreaBorderSeriesGeometry(XYSeries series, bool needColorSegment) 
			: base(series, needColorSegment) {
		}
		protected override List<System.Windows.Point> GetLinePoints(IMapping mapping, IGeometryStrip geometryStrip) {
			// A strip that is not a LineStrip is passed on as null.
			return GetRoundedPoints(mapping, geometryStrip as LineStrip);
		}
	}
}
