/*
 * A text item of a row whose position, color and alignment are read live from its TabInfo; RTAB
 * aligns right and every other tab type aligns left.
 */
namespace ProfiCash.ViewModels.Print
{
  public class PrintString : IPrintableObject
  {
    public int Position
    {
      get { return Tab.TabPosition; }
    }

    public string Color
    {
      get { return Tab.Color.StringValue; }
    }

    public string Alignment
    {
      get { return Tab.TabType == TabType.RTAB ? "Right" : "Left"; }
    }

    public string Value { get; set; } = string.Empty;
    public TabInfo Tab { get; set; } = new TabInfo { TabPosition = 1, TabType = TabType.UNDEFINED };

    public double MaxWidth { get; set; }
    public string FontWeight { get; set; } = "Regular";
    public int FontSize { get; set; } = 11;
    public double PrintPosition { get; set; }

    /// <summary>
    /// Produces the item line of the print file, ending in a pipe.
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|", Value, FontWeight, FontSize, MaxWidth, Color, Alignment, PrintPosition);
    }
  }
}
