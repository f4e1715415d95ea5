/*
 * A full-width line item; its fixed position 0 and left alignment make CalculatePrintRows place it
 * at 0 with the whole page width.
 */
namespace ProfiCash.ViewModels.Print
{
  public class SeparatorString : IPrintableObject
  {
    public TabInfo Tab { get; set; } = new TabInfo { TabPosition = 1, TabType = TabType.UNDEFINED };
    public int Position => 0;
    public string Alignment => "Left";

    public double MaxWidth { get; set; }
    public int FontSize { get; set; } = 11;

    public double PrintPosition { get; set; }

    public override string ToString()
    {
      return string.Format("SEPARATOR|{0}|{1}", MaxWidth, PrintPosition);
    }
  }
}
