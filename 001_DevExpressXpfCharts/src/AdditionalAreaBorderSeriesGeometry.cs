/*
 * Draws the border line of an area series, taking its line style and brush from the series through
 * ISupportSeriesBorder, while the point and geometry work is inherited from
 * AdditionalLineSeriesGeometry.
 */
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalAreaBorderSeriesGeometry : AdditionalLineSeriesGeometry {
		protected override LineStyle LineStyle { 
			get { return ((ISupportSeriesBorder)Series).Border.LineStyle; }
		}
		protected override int LineThickness {
			// A null line style gives a thickness of 1.
			get { return LineStyle == null ? 1 : LineStyle.Thickness; }
		}
		public AdditionalAreaBorderSeriesGeometry(XYSeries series, bool needColorSegment) 
			: base(series, needColorSegment) {
		}
		protected override Color GetLineColor(Color? figureColor) {
			if(figureColor.HasValue)
				return figureColor.Value;
			SolidColorBrush lineBrush = ((ISupportSeriesBorder)Series).Border.Brush;
			// If the border has no brush, the series base color is used.
			return  lineBrush == null ? this.Series.BaseColor : lineBrush.Color;
		}
	}
}
