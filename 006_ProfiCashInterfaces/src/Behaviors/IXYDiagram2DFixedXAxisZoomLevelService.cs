/*
 * Recomputes the chart zoom, optionally scrolling, and scrolls to either end.
 */
namespace ProfiCash.Interfaces.Behaviors
{
    public interface IXYDiagram2DFixedXAxisZoomLevelService
    {
        void CalculateZoom(bool scroll = false);
        void ScrollToMin();
        void ScrollToMax();
    }
}
