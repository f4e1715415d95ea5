/*
 * Decodes the tab header of a row section, or the text fields of a print file line, into a tab
 * type, a color and a column position. In a section, the leading byte picks VTAB, RTAB or LINIE
 * along with black, red or green, and the byte after it is the position.
 */
using System;
using System.Linq;

namespace ProfiCash.ViewModels.Print
{
  public class TabInfo
  {
    public const int TAB_STRING_LENGTH = 2;
    /// <summary>
    /// Bytes that start a tab section; FromBuffer gives each of them its tab type and color.
    /// </summary>
    private static readonly byte[] TAB_BYTES = new byte[] { 0x09, 0x0A, 0x0B, 0x0D, 0x0E, 0x0C, 0x0F };

    public int TabPosition { get; set; }
    public TabType TabType { get; set; } = TabType.UNDEFINED;
    public ColorName Color { get; set; } = ColorName.BLACK;

    public static bool IsTabByte(byte value)
    {
      return TAB_BYTES.Contains(value);
    }

    public static bool IsTabString(byte[] value)
    {
      if (value == null || value.Length < 1)
      {
        return false;
      }

      return value.Any(x => TAB_BYTES.Contains(x));
    }

    public static TabInfo FromBuffer(byte[] tabString)
    {
      // These defaults are returned when the buffer has no tab byte or is shorter than two bytes:
      // UNDEFINED, black, position 0.
      TabInfo retVal = new TabInfo { TabType = TabType.UNDEFINED, Color = ColorName.BLACK };

      if (!IsTabString(tabString))
      {
        return retVal;
      }

      if (tabString.Length < TAB_STRING_LENGTH)
      {
        return retVal;
      }

      // Only the first byte is switched on. If the tab byte sits elsewhere, the type stays
      // UNDEFINED and the color black, but the position is still taken from byte 1. LINIE keeps
      // the black default.
      switch (tabString[0])
      {
        case 0x09:
          retVal.TabType = TabType.VTAB;
          retVal.Color = ColorName.BLACK;
          break;
        case 0x0A:
          retVal.TabType = TabType.VTAB;
          retVal.Color = ColorName.RED;
          break;
        case 0x0B:
          retVal.TabType = TabType.VTAB;
          retVal.Color = ColorName.GREEN;
          break;
        case 0x0D:
          retVal.TabType = TabType.RTAB;
          retVal.Color = ColorName.BLACK;
          break;
        case 0x0E:
          retVal.TabType = TabType.RTAB;
          retVal.Color = ColorName.RED;
          break;
        case 0x0C:
          retVal.TabType = TabType.RTAB;
          retVal.Color = ColorName.GREEN;
          break;
        case 0x0F:
          retVal.TabType = TabType.LINIE;
          break;
      }

      // The position is the raw byte value, from 0 to 255; for example, 0D 28 gives RTAB, black,
      // position 40.
      retVal.TabPosition = tabString[1];

      return retVal;
    }

    /// <summary>
    /// Unknown color names stay black and unknown alignments stay UNDEFINED; a position that is not
    /// an integer makes Int32.Parse throw.
    /// </summary>
    public static TabInfo FromParms(string color, string align, string position)
    {
      TabInfo retVal = new TabInfo { TabType = TabType.UNDEFINED, Color = ColorName.BLACK };

      switch (color)
      {
        case "Black":
          retVal.Color = ColorName.BLACK;
          break;
        case "Red":
          retVal.Color = ColorName.RED;
          break;
        case "Green":
          retVal.Color = ColorName.GREEN;
          break;
      }

      switch (align)
      {
        case "Right":
          retVal.TabType = TabType.RTAB;
          break;
        case "Left":
          retVal.TabType = TabType.VTAB;
          break;
        case "Line":
          retVal.TabType = TabType.LINIE;
          break;
      }

      retVal.TabPosition = Int32.Parse(position);

      return retVal;
    }
  }
}
