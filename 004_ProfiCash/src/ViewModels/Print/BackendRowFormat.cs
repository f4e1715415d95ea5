/*
 * Colors each parsed row using a per-line code returned by the DOC's listfunc. The code -2 repeats
 * the color chosen for the previous line, other codes are looked up in ColorName, and unmatched
 * codes leave the tab colors set by parsing untouched.
 */
using ProfiCash.Common.Datatypes;

using System;

namespace ProfiCash.ViewModels.Print
{
  public class BackendRowFormat : IRowFormat
  {
    private const int PREV_COLOR_RC = -2;

    private DOC doc;
    private ColorName previousColor = null;

    public BackendRowFormat(DOC doc)
    {
      this.doc = doc;
    }

    public void FormatRow(IntPtr line, PrintRow row)
    {
      if (doc.listfunc != null)
      {
        int colorValueBackend = doc.listfunc(line);

        ColorName colorValueFront = null;
        if (colorValueBackend == PREV_COLOR_RC)
        {
          colorValueFront = previousColor;
        }
        else
        {
          colorValueFront = ColorName.FromBackEndValue(colorValueBackend);
        }

        if (colorValueFront != null)
        {
          foreach (var dataItem in row.PrintStrings)
          {
            dataItem.Tab.Color = colorValueFront;
          }
        }

        // The result is stored even when it is null, so a -2 that follows an unmatched code also
        // leaves the row unchanged.
        previousColor = colorValueFront;
      }
    }
  }
}
