/*
 * Draws a series' ChartGeometry items through a WPF DrawingContext in one of two ways: a fast path
 * that hands each item to its own RenderFast, or a cached path that builds frozen StreamGeometry
 * objects from the items. The mono-color strategy writes all items into one shared stream geometry
 * and draws every resulting geometry with the same pen or brush. The multi-color strategy builds
 * one stream geometry per item and tints it with the color of that item's first figure. The cache
 * is rebuilt only when it is null or shouldUpdateGeometry is true, and ResetCachedGeometry clears
 * it so the next Render rebuilds it.
 */
using DevExpress.Xpf.Charts.Native;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
namespace DevExpress.Xpf.Charts {
	/// <summary>
	/// Geometry exposes the first cached geometry, or null when nothing is cached yet.
	/// </summary>
	public abstract class RenderStrategy {
		public abstract Geometry Geometry { get; }
		public abstract void ResetCachedGeometry();
		public abstract void RenderFast(DrawingContext drawingContext, Transform transform, Pen pen, SeriesAdditionalGeometry additionalGeometry);
		public abstract void Render(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Pen pen, bool shouldUpdateGeometry);
		public abstract void Render(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Brush brush, bool shouldUpdateGeometry);
	}
	public class MonoColorRenderStrategy : RenderStrategy {
		List<Geometry> cachedGeometries;
		/// <summary>
		/// The first entry is the shared stream geometry. The value is null before the first Render
		/// and after ResetCachedGeometry.
		/// </summary>
		public override Geometry Geometry { get { return (cachedGeometries != null && cachedGeometries.Count > 0) ? cachedGeometries[0] : null; } }
		List<Geometry> CalculateRenderContextGeometry(IEnumerable<ChartGeometry> geometryList, Transform transform, bool shouldUpdateGeometry) {
			// When a cache exists and no update is forced, the transform and items passed in are
			// ignored. A changed transform therefore needs shouldUpdateGeometry set to true or a
			// prior reset.
			if (cachedGeometries == null || shouldUpdateGeometry) {
				List<Geometry> geometries = new List<Geometry>();
				StreamGeometry streamGeometry = new StreamGeometry() { Transform = transform };
				geometries.Add(streamGeometry);
				using (StreamGeometryContext streamGeometryContext = streamGeometry.Open()) {
					streamGeometry.Freeze();
					// Every item writes into the same context. Items may also append extra
					// geometries to the list, and these are drawn after the stream geometry.
					foreach (ChartGeometry geometryItem in geometryList)
						geometryItem.Render(streamGeometryContext, geometries);
				}
				cachedGeometries = geometries;
			}
			return cachedGeometries;
		}
		/// <summary>
		/// The pen overload passes a null brush and the brush overload passes a null pen, so each
		/// call draws outlines only or fills only.
		/// </summary>
		void RenderCore(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Pen pen, Brush areaBrush, bool shouldUpdateGeometry) {
			List<Geometry> geometryList = CalculateRenderContextGeometry(geometry.Geometries, transform, shouldUpdateGeometry);
			foreach (Geometry itemGeometry in geometryList)
				drawingContext.DrawGeometry(areaBrush, pen, itemGeometry);
		}
		public override void ResetCachedGeometry() {
			cachedGeometries = null;
		}
		/// <summary>
		/// The fast path skips the cache entirely and does not update it.
		/// </summary>
		public override void RenderFast(DrawingContext drawingContext, Transform transform, Pen pen, SeriesAdditionalGeometry additionalGeometry) {
			foreach (ChartGeometry geometryItem in additionalGeometry.Geometries)
				geometryItem.RenderFast(drawingContext, transform, pen);
		}
		public override void Render(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Pen pen, bool shouldUpdateGeometry) {
			RenderCore(drawingContext, transform, geometry, pen, null, shouldUpdateGeometry);
		}
		public override void Render(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Brush brush, bool shouldUpdateGeometry) {
			RenderCore(drawingContext, transform, geometry, null, brush, shouldUpdateGeometry);
		}
	}
	public class MultiColorRenderStrategy : RenderStrategy {
		List<Tuple<Geometry, Color?>> cachedColoredGeometries;
		public override Geometry Geometry { get { return (cachedColoredGeometries != null && cachedColoredGeometries.Count > 0) ? cachedColoredGeometries[0].Item1 : null; } }
		Pen CreatePen(Pen pen, Color color) {
			// The caller's pen is cloned so its thickness and dashes are kept while the shared pen
			// is left unchanged.
			Pen newPen = pen.Clone();
			newPen.Brush = new SolidColorBrush(color);
			newPen.Freeze();
			return newPen;
		}
		List<Tuple<Geometry, Color?>> CalculateRenderContextGeometry(IEnumerable<ChartGeometry> geometryList, Transform transform, bool shouldUpdateGeometry) {
			if (cachedColoredGeometries == null || shouldUpdateGeometry) {
				cachedColoredGeometries = new List<Tuple<Geometry, Color?>>();
				List<Geometry> buffer = new List<Geometry>();
				foreach (ChartGeometry geometryItem in geometryList) {
					StreamGeometry streamGeometry = new StreamGeometry() { Transform = transform };
					using (StreamGeometryContext streamGeometryContext = streamGeometry.Open()) {
						streamGeometry.Freeze();
						geometryItem.Render(streamGeometryContext, streamGeometry, buffer);
					}
					// The color is null when the item has no figures or its first figure has no
					// color. Render then falls back to the caller's pen or brush.
					cachedColoredGeometries.Add(new Tuple<Geometry, Color?>(streamGeometry, geometryItem.Figures.Count > 0 ? geometryItem.Figures[0].Color : null));
				}
			}
			return cachedColoredGeometries;
		}
		void RenderCore(Transform transform, SeriesAdditionalGeometry geometry, bool shouldUpdateGeometry, Action<Color?, Geometry> drawGeometry) {
			List<Tuple<Geometry, Color?>> geometryList = CalculateRenderContextGeometry(geometry.Geometries, transform, shouldUpdateGeometry);
			foreach (Tuple<Geometry, Color?> itemGeometry in geometryList)
				drawGeometry(itemGeometry.Item2, itemGeometry.Item1);
		}
		public override void RenderFast(DrawingContext drawingContext, Transform transform, Pen pen, SeriesAdditionalGeometry additionalGeometry) {
			foreach (ChartGeometry geometryItem in additionalGeometry.Geometries) {
				// This uses the same fallback rule as the cached path. For example, an item whose
				// first figure is red gets a red clone of the pen, while an uncolored item uses
				// the pen as given.
				Pen actualPen = (geometryItem.Figures.Count <= 0 || !geometryItem.Figures[0].Color.HasValue) ? pen : CreatePen(pen, geometryItem.Figures[0].Color.Value);
				geometryItem.RenderFast(drawingContext, transform, actualPen);
			}
		}
		public override void Render(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Pen pen, bool shouldUpdateGeometry) {
			RenderCore(transform, geometry, shouldUpdateGeometry, (color, itemGeometry) => {
				// A new frozen pen is created for each colored geometry on every call, even when
				// the geometries come from the cache.
				Pen actualPen = color.HasValue ? CreatePen(pen, color.Value) : pen;
				drawingContext.DrawGeometry(null, actualPen, itemGeometry);
			});
		}
		public override void Render(DrawingContext drawingContext, Transform transform, SeriesAdditionalGeometry geometry, Brush brush, bool shouldUpdateGeometry) {
			RenderCore(transform, geometry, shouldUpdateGeometry, (color, itemGeometry) => {
				// Colored items are filled with a new solid brush of their color and no outline is
				// drawn.
				Brush actualBrush = color.HasValue ? new SolidColorBrush(color.Value) : brush;
				drawingContext.DrawGeometry(actualBrush, null, itemGeometry);
			});
		}
		public override void ResetCachedGeometry() {
			// Clearing the cache forces the next Render to rebuild the per-item geometries with
			// the transform current at that call.
			cachedColoredGeometries = null;
		}
	}
}
