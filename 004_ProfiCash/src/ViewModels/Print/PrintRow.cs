/*
 * Models one printable line and decodes it from the backend byte format. The first byte picks the
 * row type, and the rest is split into tab sections, each becoming a PrintString with its own tab
 * type, color, position and text. MaxTabIndex records the highest tab position so Document can put
 * all rows on one grid. ToString produces the PRINTROW line of the print file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using static ProfiCash.Common.Encodings;

namespace ProfiCash.ViewModels.Print
{
  public class PrintRow
  {
    private int maxTabIndex;

    /// <summary>
    /// Static counters shared by all rows, incremented on every get of PrintStrings and
    /// MaxTabIndex.
    /// </summary>
    public static long CallCounterPrintStrings;
    public static long CallCounterMaxTabIndex;

    public int Page { get; set; }

    public List<IPrintableObject> PrintStrings
    {
      get
      {
        CallCounterPrintStrings++;
        return printStrings;
      }

      set
      {
        printStrings = value;
      }
    }

    public RowType RowType { get; set; }
    public int MaxTabIndex
    { 
      get
      {
        CallCounterMaxTabIndex++;
        return maxTabIndex;
      }

      set
      {
        maxTabIndex = value;
      }
    }

    public bool KeepWithNextRow { get; set; }

    public static PrintRow FromBuffer(byte[] printRowString, int fontSize)
    {
      // leere Zeile
      if (printRowString == null || printRowString.Length == 0)
      {
        var row = new PrintRow { RowType = RowType.LEER };
        row.PrintStrings.Add(new PrintString());
        return row;
      }

      // 'N' followed by 0 is an empty row and 'N' followed by 15 is a separator; any other 'N' row
      // falls through to normal parsing with type UNDEFINED.
      if (printRowString[0] == (byte)'N')
      {
        switch (printRowString[1])
        {
          // leere Zeile
          case 0:
            var row = new PrintRow { RowType = RowType.LEER };
            row.PrintStrings.Add(new PrintString());
            return row;

          // Separator
          case 15:
            var row2 = new PrintRow { RowType = RowType.SEPARATOR };
            row2.PrintStrings.Add(new SeparatorString());
            return row2;
        }
      }

      PrintRow retVal = new PrintRow();

      switch (printRowString[0])
      {
        case (byte)'\x80':
          retVal.RowType = RowType.NORMAL;
          break;
        case (byte)'F':
          retVal.RowType = RowType.FETT;
          break;
        case (byte)'\x81':
          retVal.RowType = RowType.FETT;
          break;
        case (byte)'\x82':
          retVal.RowType = RowType.VORSCHUB;
          break;
        case (byte)'\x84':
          retVal.RowType = RowType.BG_COL1;
          break;
        default:
          retVal.RowType = RowType.UNDEFINED;
          break;
      }

      String currentLine = String.Empty;

      // next marks where the current section starts, begin scans forward, and end is the last byte
      // of the section to cut out.
      int begin = 1;                 // neuer Abschnitt Ziffer dahinter
      int next = begin;              // wird für weitere Abschnitte benötigt
      int end = begin;

      // A tab byte closes the section before it, and a zero byte closes the last one. The byte
      // right after a section start is its position byte, so it is never taken as a new tab, even
      // when its value is a tab byte.
      while (begin < printRowString.Length)
      {
        bool lastItem = false;

        // der Index ist nicht an Anfang 
        if (begin != next + 1 && TabInfo.IsTabByte(printRowString[begin]))
        {
          // lese den vorherigen Abschnitt bis zur letzten dahinter vorkommenden Ziffer
          end = begin - 1;
        }
        else if (printRowString[begin] == 0)
        {
          // lese den vorherigen Abschnitt bis zur letzten Ziffer
          end = begin - 1;

          // gibt das letzte?
          lastItem = true;
        }
        else if (printRowString[begin] == printRowString.Length - 1)
        {
          // lese den vorherigen Abschnitt bis zur letzten Ziffer
          end = begin;

          // gibt das letzte?
          lastItem = true;
        }
        else
        {
          begin++;
          continue;
        }

        // Example: the bytes 80 09 05 'A' 'B' 0D 28 'C' 00 give type NORMAL. The first tab closes
        // an empty section, then 0D closes 09 05 'A' 'B' (VTAB, black, position 5, text "AB"). The
        // zero closes 0D 28 'C' (RTAB, black, position 40, text "C").
        int length = end - next + 1;

        if (length > 0)
        {
          byte[] tabAreaByte = new byte[length];
          Array.Copy(printRowString, next, tabAreaByte, 0, length);

          TabInfo tabInfo = TabInfo.FromBuffer(tabAreaByte);

          // Sections with a tab byte drop their two header characters from the text; a section too
          // short for that gets empty text.
          int offset = TabInfo.IsTabString(tabAreaByte) ? TabInfo.TAB_STRING_LENGTH : 0;

          retVal.PrintStrings.Add(new PrintString
          {
            Tab = tabInfo,
            Value = length > offset ? BackendEncoding.GetString(tabAreaByte).Substring(offset) : string.Empty,
            FontWeight = FontWeightFromRowType(retVal.RowType),
            FontSize = fontSize
          });
        }

        if (lastItem)
        {
          break;
        }

        next = begin;
        end = begin;

        begin++; // Index wurde verarbeitet
      }

      // A row without items gets 0.
      retVal.MaxTabIndex = retVal.PrintStrings.Any() ? retVal.PrintStrings.Max(x => x.Position) : 0;

      return retVal;
    }

    private static string FontWeightFromRowType(RowType rowType)
    {
      if (rowType == RowType.FETT)
      {
        return "Bold";
      }

      return "Regular";
    }

    public override string ToString()
    {
      return string.Format("PRINTROW|{0}|{1}", MaxTabIndex, RowType);
    }

    private List<IPrintableObject> printStrings = new List<IPrintableObject>();
  }
}
