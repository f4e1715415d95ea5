/*
 * A printable entry that marks a page break, with fixed position 0, left alignment, a default tab
 * and font size, and a text form carrying its width and print position.
 */
namespace ProfiCash.ViewModels.Print
{
    public class PageBreakString : IPrintableObject
    {
        public int Position { get { return 0; } }
        public string Alignment { get { return "Left"; } }
        public TabInfo Tab { get; set; } = new TabInfo { TabPosition = 1, TabType = TabType.UNDEFINED };
        public double MaxWidth { get; set; }
        public double PrintPosition { get; set; }
        public int FontSize { get; set; } = 11;

        public override string ToString()
        {
            return $"SEITENUMBRUCH|{MaxWidth}|{PrintPosition}";
        }
    }
}
