/*
 * Alignment modes for layout columns, numbered 0 to 4 in declaration order.
 */
namespace ProfiCash.Common.LayoutControls
{
    public enum ColumnAlignment
    {
        DualStandard,
        SingleLeft,
        SingleRight,
        SingleStretch,
        DividerStretch
    }
}
