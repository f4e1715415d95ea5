/*
 * Defines a 2D full-stacked area series drawn as steps. The step direction lives on the owning
 * XYDiagram2D and is shared through it rather than stored on the series. The factory overrides
 * give the base series its parts: a step-area layer container without color segments, a step strip
 * creator without a line color splitter, a full-stacked step interaction container, and a step
 * legend item. Each part that needs the step direction gets the InvertedStep value read at the
 * moment it is created.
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
	public class AreaStepFullStackedSeries2D : AreaFullStackedSeries2D, IStepSeriesView {
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DevExpress.Utils.DXBrowsable(false)
		]
		public bool InvertedStep {
			// A null diagram or any diagram other than XYDiagram2D fails the type test, so an
			// unattached series reports false.
			get { return Diagram is XYDiagram2D ? ((XYDiagram2D)Diagram).InvertedStep : false; }
		}
		bool IStepSeriesView.InvertedStep { 
			get { return InvertedStep; } 
			// Writes go to the diagram, so they affect every series on it; with no XYDiagram2D the
			// value is silently dropped.
			set { if (Diagram is XYDiagram2D) ((XYDiagram2D)Diagram).InvertedStep = value; }
		}
		public AreaStepFullStackedSeries2D() {
			DefaultStyleKey = typeof(AreaStepFullStackedSeries2D);
		}
		protected override Series CreateObjectForClone() {
			return new AreaStepFullStackedSeries2D();
		}
		protected internal override AdditionalSeriesGeometryContainer CreateAdditionalGeometry() {
			// Color segmentation is always off for the full-stacked variant, so the step fill and
			// border layers never split by color.
			return new AdditionalStepAreaSeriesGeometryContainer(this, false);
		}
		protected override GeometryStripCreator CreateStripCreator() {
			// A null splitter means the step strips are built without splitting the line by color.
			return new StackedStepAreaGeometryStripCreator(InvertedStep, null);
		}
		protected override SeriesContainer CreateContainer() {
			return new FullStackedStepInteractionContainer(this, true);
		}
		protected override LegendItem CreateLegendItem(Legend legend, object sourceElement, string text, Brush markerBrush, Brush markerLineBrush, bool isSelected) {
			return new StackedStepAreaLegendItem(legend, this, sourceElement, text, markerBrush, markerLineBrush, LegendMarkerLineStyle, SupportedLegendMarkerSelectionType, isSelected, InvertedStep);
		}
	}
}
