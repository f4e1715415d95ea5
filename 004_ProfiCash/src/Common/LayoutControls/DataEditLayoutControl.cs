using System.Windows;

namespace ProfiCash.Common.LayoutControls
{
    /// <summary>
    /// Holds the attached column arrangement of a child of a DataEditLayoutPanel. A child left at
    /// DualStandard is a label paired with the next child; any other value puts it in a row of its
    /// own.
    /// </summary>
    public static class DataEditLayoutControl
    {
        public static readonly DependencyProperty ColumnAlignmentProperty =
            DependencyProperty.RegisterAttached("ColumnAlignment", typeof(ColumnAlignment),
                typeof(DataEditLayoutControl), new FrameworkPropertyMetadata(ColumnAlignment.DualStandard, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static ColumnAlignment GetColumnAlignment(UIElement element)
        {
            return (ColumnAlignment)element.GetValue(ColumnAlignmentProperty);
        }

        public static void SetColumnAlignment(UIElement element, ColumnAlignment value)
        {
            element.SetValue(ColumnAlignmentProperty, value);
        }
    }
}
