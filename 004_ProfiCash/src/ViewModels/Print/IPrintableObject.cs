/*
 * Printable item contract: read-only Alignment and Position, plus settable tab, font size, width
 * and print position.
 */
namespace ProfiCash.ViewModels.Print
{
    public interface IPrintableObject
    {
        string Alignment { get; }
        int Position { get; }

        TabInfo Tab { get; set; }
        int FontSize { get; set; }
        double MaxWidth { get; set; }
        double PrintPosition { get; set; }
    }
}
