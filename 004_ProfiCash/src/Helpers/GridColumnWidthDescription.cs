/*
 * Describes one grid column for the page distribution: minimum, maximum and content widths as
 * values with a unit, the measured width, and the page and width the distribution assigns.
 * OriginalColumnIndex matches columns in Apply, and DesiredColumnIndex sets their order.
 */
namespace ProfiCash.Helpers
{
    public class GridColumnWidthDescription
    {
        public GridColumnWidthData MinWidth { get; set; }
        public GridColumnWidthData MaxWidth { get; set; }
        public GridColumnWidthData ContentWidth { get; set; }

        public float MeasuredWidth { get; set; }
        public float DesiredWidth { get; set; }

        /// <summary>
        /// A byte, matching the byte page loop in GoToNextDistribution.
        /// </summary>
        public byte DesiredPage { get; set; }

        public int OriginalColumnIndex { get; set; }
        public int DesiredColumnIndex { get; set; }

        /// <summary>
        /// All three width objects exist from construction, so reading their Value never hits null.
        /// </summary>
        public GridColumnWidthDescription()
        {
            MinWidth = new GridColumnWidthData();
            MaxWidth = new GridColumnWidthData();
            ContentWidth = new GridColumnWidthData();
        }
    }

    public class GridColumnWidthData
    {
        public float Value { get; set; }
        /// <summary>
        /// A new GridColumnWidthData is Pixel, which is how Star values converted by the
        /// distribution become pixel widths.
        /// </summary>
        public GridColumnWidthUnit Unit { get; set; } = GridColumnWidthUnit.Pixel;
    }
}
