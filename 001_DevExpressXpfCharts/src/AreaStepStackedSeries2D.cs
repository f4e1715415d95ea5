/*
 * Defines a 2D stacked area series drawn as steps, with the step direction held on the owning
 * XYDiagram2D. It differs from the full-stacked variant in that it honors NeedColorSegment for its
 * layers and passes a line color splitter to the strip creator. The remaining factory overrides
 * create the stacked step interaction container and a step legend item. Each part that needs the
 * step direction takes the InvertedStep value current at creation.
 */
namespace DevExpress.Xpf.Charts {
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using DevExpress.Charts.Native;
	using DevExpress.Xpf.Charts.Native;
	using DevExpress.Utils.Localization;
	using DevExpress.Utils.Filtering;
	using DevExpress.Data.Utils.ServiceIndicators;
[TemplatePart(Name = "PART_PointsPanel", Type = typeof(SimplePanel))]
	[TemplatePart(Name = "PART_AdditionalGeometryHolder", Type = typeof(ChartContentPresenter))]
	public class AreaStepStackedSeries2D : AreaStackedSeries2D, IStepSeriesView {
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DevExpress.Utils.DXBrowsable(false)
		]
		public bool InvertedStep {
			// The type test fails for a null or non-XYDiagram2D diagram, so the getter then
			// returns false.
			get { return Diagram is XYDiagram2D ? ((XYDiagram2D)Diagram).InvertedStep : false; }
		}
		bool IStepSeriesView.InvertedStep { 
			get { return InvertedStep; } 
			// Setting writes through to the shared diagram flag; without an XYDiagram2D the
			// assignment has no effect.
			set { if (Diagram is XYDiagram2D) ((XYDiagram2D)Diagram).InvertedStep = value; }
		}
		public AreaStepStackedSeries2D() {
			DefaultStyleKey = typeof(AreaStepStackedSeries2D);
		}
		protected override Series CreateObjectForClone() {
			return new AreaStepStackedSeries2D();
		}
		protected internal override AdditionalSeriesGeometryContainer CreateAdditionalGeometry() {
			// NeedColorSegment is passed on, so the step fill and border layers may be split by
			// color, unlike the full-stacked step series.
			return new AdditionalStepAreaSeriesGeometryContainer(this, NeedColorSegment);
		}
		protected override GeometryStripCreator CreateStripCreator() {
			// The splitter from CreateLineColorSplitter lets strips be divided by color; the step
			// direction is fixed at the value read now.
			return new StackedStepAreaGeometryStripCreator(InvertedStep, CreateLineColorSplitter());
		}
		protected override SeriesContainer CreateContainer() {
			return new StackedStepInteractionContainer(this, true);
		}
		protected override LegendItem CreateLegendItem(Legend legend, object sourceElement, string text, Brush markerBrush, Brush markerLineBrush, bool isSelected) {
			return new StackedStepAreaLegendItem(legend, this, sourceElement, text, markerBrush, markerLineBrush, LegendMarkerLineStyle, SupportedLegendMarkerSelectionType, isSelected, InvertedStep);
		}
	}
}
