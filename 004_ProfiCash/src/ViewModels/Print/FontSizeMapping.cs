/*
 * Translates the DOC's font_datei_offset into a print point size; offsets missing from the table,
 * such as 19 or anything above 23, fall back to 11.
 */
using System.Collections.Generic;

namespace ProfiCash.ViewModels.Print
{
  public class FontSizeMapping
  {
    public const int SIZE_9 = 9;
    public const int SIZE_10 = 10;
    public const int SIZE_11 = 11;
    public const int SIZE_12 = 12;
    public const int DEFAULT_FONT_SIZE = SIZE_11;

    private static readonly Dictionary<int, int> FontSizeMap = new Dictionary<int, int>
    {
      { -1, SIZE_11 },
      {  0, SIZE_10 },
      {  1, SIZE_10 },
      {  2, SIZE_11 },
      {  3, SIZE_10 },
      {  4, SIZE_10 },
      {  5, SIZE_10 },
      {  6, SIZE_10 },
      {  7, SIZE_10 },
      {  8, SIZE_11 },
      {  9, SIZE_11 },
      { 10, SIZE_10 },
      { 11, SIZE_9 },
      { 12, SIZE_9 },
      { 13, SIZE_10 },
      { 14, SIZE_10 },
      { 15, SIZE_10 },
      { 16, SIZE_11 },
      { 17, SIZE_11 },
      { 18, SIZE_11 },
      { 20, SIZE_10 },
      { 21, SIZE_10 },
      { 22, SIZE_10 },
      { 23, SIZE_10 }
    };

    public static int GetFontSize(int font_datei_offset)
    {
      int fontSize = DEFAULT_FONT_SIZE;

      // TryGetValue leaves 0 in fontSize on a miss, so the default has to be set again; for
      // example, offset 11 gives 9 and offset 19 gives 11.
      if (!FontSizeMap.TryGetValue(font_datei_offset, out fontSize))
      {
        fontSize = DEFAULT_FONT_SIZE;
      }

      return fontSize;
    }
  }
}
