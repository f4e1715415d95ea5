using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Common
{
    /// <summary>
    /// A total summary item of a grid as the print of the grid draws it: a label before the value,
    /// the currency after it, the value coloured by its sign and shown with or without the sign.
    /// </summary>
    public class CustomThemeGridTotalSummaryItemEx : GridSummaryItem
    {
        public string Label { get; set; }

        public string WKZ { get; set; }

        public bool ShowSign { get; set; } = true;

        public Color PositiveAmountForeground { get; set; } = Colors.Black;

        public Color NegativeAmountForeground { get; set; } = Colors.Black;

        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
    }
}
