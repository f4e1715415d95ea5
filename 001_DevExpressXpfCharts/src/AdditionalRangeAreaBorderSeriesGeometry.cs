/*
 * Draws the bottom border of a range area series, reading style and brush from
 * ISupportBottomSeriesBorder's BottomBorder. It reports itself as not the top strip and always
 * passes false for color segmentation.
 */
using System.Windows;
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Xpf.Charts.Native;
namespace DevExpress.Xpf.Charts {
	public class AdditionalRangeAreaBorderSeriesGeometry : AdditionalLineSeriesGeometry {
		ISupportBottomSeriesBorder RangeAreaSeries { get { return (ISupportBottomSeriesBorder)Series; } }
		protected override bool IsTopStrip {
			get { return false; }
		}
		protected override LineStyle LineStyle { 
			get { return RangeAreaSeries.BottomBorder.LineStyle; }
		}
		protected override int LineThickness {
			// A null line style gives a thickness of 1.
			get { return LineStyle == null ? 1 : LineStyle.Thickness; }
		}
		public AdditionalRangeAreaBorderSeriesGeometry(XYSeries series)
			: base(series, false) {
		}
		protected override Color GetLineColor(Color? figureColor) {
			if(figureColor.HasValue)
				return figureColor.Value;
			SolidColorBrush lineBrush = RangeAreaSeries.BottomBorder.Brush;
			return lineBrush == null ? this.Series.BaseColor : lineBrush.Color;
		}
	}
}
