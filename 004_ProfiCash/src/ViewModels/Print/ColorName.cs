/*
 * Fixed set of three print colors, each pairing a display name with a backend code;
 * FromBackEndValue maps a backend code back to its shared instance.
 */
namespace ProfiCash.ViewModels.Print
{
  public class ColorName
  {
    public static readonly ColorName BLACK = new ColorName("Black", 0x07000000);
    public static readonly ColorName RED =   new ColorName("Red",   0x01FF0000);
    public static readonly ColorName GREEN = new ColorName("Green", 0x0200FF00);
    public static readonly ColorName[] VALUES = { BLACK, RED, GREEN };

    public string StringValue { get; private set; }
    public long BackendValue { get; private set; }

    private ColorName(string StringValue, long BackendValue)
    {
      this.StringValue = StringValue;
      this.BackendValue = BackendValue;
    }

    public static ColorName FromBackEndValue(int BackendValue)
    {
      foreach(var color in VALUES)
      {
        if (color.BackendValue == BackendValue)
        {
          return color;
        }
      }

      // Unmatched codes give null, which BackendRowFormat reads as "keep the colors from parsing".
      return null;
    }
  }
}
