/*
 * Walks a native linked list of LST_NODE lines, turning each line into a PrintRow and letting the
 * optional RowFormat color it. Init must be called before NextRow, which returns null once the
 * next pointer is zero.
 */
using System;
using System.Runtime.InteropServices;

using TagAPI = ProfiCash.Common.Datatypes;
using ProfiCash.Common;

namespace ProfiCash.ViewModels.Print
{
  public class PrintableDocStructParser
  {
    private static readonly Logger Log = Logger.Get<PrintableDocStructParser>();

    private IntPtr curLinePtr;
    private int fontSize;

    public IRowFormat RowFormat { get; set; }

    public void Init(IntPtr startNodePtr, int fontSize)
    {
      curLinePtr = startNodePtr;
      this.fontSize = fontSize;
    }

    public PrintRow NextRow()
    {
      if (curLinePtr == IntPtr.Zero)
      {
        return null;
      }
      else
      {
        var line = Marshal.PtrToStructure<TagAPI.LST_NODE>(curLinePtr);
        var s = Marshal.PtrToStringAnsi(line.line);

        // Copies the line into a zero-filled 1024-byte buffer, so the trailing zeros end the last
        // section in PrintRow.FromBuffer.
        byte[] byteArray = new byte[1024];
        int i = 0;
        byte c;
        while ((c = Marshal.ReadByte(line.line, i)) != 0 && i < 1024)
        {
          byteArray[i] = c;
          i++;
        }

        // Advancing before parsing keeps a failing line from stalling the walk; such a line is
        // logged and printed as raw text in one NORMAL row.
        curLinePtr = line.next;

        try
        {
          var row = PrintRow.FromBuffer(byteArray, fontSize);

          RowFormat?.FormatRow(line.line, row);

          return row;
        }
        catch (Exception e)
        {
          Log.Error("Error printing line: '" + s + "'", e);

          var row = new PrintRow() { RowType = RowType.NORMAL };
          row.PrintStrings.Add(new PrintString { Value = s });
          return row;
        }
      }
    }
  }
}
