/*
 * Builds the printable model of a document, either from a native DOC structure or from a
 * pipe-separated text file. For a DOC, the title list and then the body lines are parsed by
 * PrintableDocStructParser and colored through one shared BackendRowFormat. Both constructors end
 * in CalculatePrintRows, which puts all rows on one tab grid and turns tab positions into page
 * coordinates. The rows feed the preview through PrintRows, or are written out as a plain or
 * AES-encrypted print file headed by a DOCUMENT line. For protocol files the constructor also
 * derives a job number and a summary message from the parsed rows.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using ProfiCash.Common;
using D = ProfiCash.Common.Datatypes;
using ProfiCash.Common.Resources;

using ProfiCash.Helpers;

using Caliburn.Micro;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Print;

namespace ProfiCash.ViewModels.Print
{
  public class Document : IDocument
  {
    private ProfiCash.Common.Logger Log = ProfiCash.Common.Logger.Get<Document>();

    public bool IsDirectPrint { get; set; }

    /// <summary>
    /// Holds the base64 IV of the last DocumentToPrintfileCrypt call; the encrypted file itself
    /// does not contain it.
    /// </summary>
    public string CryptInitVector { get; set; }

    //DataContext Eigenschaften Anfang
    public int NumberOfLines { get; private set; }

    public string DlgBoxTitle { get; private set; }

    public bool IsProtocolFile { get; }

    public string PtkReturnText { get; set; }

    public int FontSize { get; set; }

    public IEnumerable<PrintRow> PrintRows => rows;

    string _DocumentName = string.Empty;

    public string DocumentName
    {
      get { return _DocumentName; }

      set
      {
        _DocumentName = value;
      }
    }

    public string DocumentTitle { get; set; } = string.Empty;

    public bool ShowPageAndFooterHeader { get; set; } = true;

    /// <summary>
    /// Shared by the title and body parsers, so the "repeat previous color" state carries over from
    /// the last title row to the first body line.
    /// </summary>
    private readonly IRowFormat RowFormat;

    //DataContext Eigenschaften Ende
    private readonly List<PrintRow> rows = new List<PrintRow>();

    /// <summary>
    /// AES key used by DocumentToPrintfileCrypt.
    /// </summary>
    private byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    public Document(IntPtr pDoc, string winTitle)
    {
      // Copies the DOC fields; the titles and lines pointers inside still refer to native memory
      // and are read later by the parsers.
      var document = Marshal.PtrToStructure<D.DOC>(pDoc);

      bool isMandat = document.dlgbox_title == "Mandat";
      // A dialog title of exactly "Mandat" makes GenericPrinter leave out the page header and
      // footer.
      ShowPageAndFooterHeader = !isMandat;

      FontSize = FontSizeMapping.GetFontSize(document.font_datei_offset);
      RowFormat = new BackendRowFormat(document);

      IsDirectPrint = false;

      string jobNrFromPtkTitle = string.Empty;
      // For a file-backed DOC the dialog title holds a path, and the shown title becomes
      // Captions.PrintProtocolTitle applied to its file name.
      if (document.is_datei != 0)
      {
        DocumentName = document.dlgbox_title;
        string fileName;
        try
        {
          fileName = Path.GetFileName(document.dlgbox_title);
          IsProtocolFile = fileName.ToUpper().EndsWith(".PTK") ||
                           fileName.ToUpper().EndsWith("_PTK.$$$");
          // The job number is read from characters 4 to 7 of the file name; for example,
          // ABCD0012.PTK yields 12. A name shorter than eight characters makes Substring throw.
          // The catch then uses the whole title as the file name, IsProtocolFile keeps the value
          // already assigned, and no job number is set.
          if (IsProtocolFile && int.TryParse(fileName.Substring(4, 4), out int jobNr))
          {
            jobNrFromPtkTitle = jobNr.ToString();
          }
        }
        catch
        {
          fileName = DocumentName;
        }

        DocumentTitle = string.Format(Captions.PrintProtocolTitle, fileName);
      }
      else
      {
        DocumentTitle = document.dlgbox_title;
      }

      // Falls back to the window title when the DOC provides none.
      if (string.IsNullOrEmpty(DocumentTitle))
      {
        DocumentTitle = winTitle;
      }

      IntPtr firstTitleRow = IntPtr.Zero;
      // The first title node supplies the document name: its first character is dropped before
      // trimming, so "X Konten " becomes "Konten". The remaining title nodes are parsed as rows
      // ahead of the body.
      if (document.titles != IntPtr.Zero)
      {
        var first = Marshal.PtrToStructure<D.LST_NODE>(document.titles);

        var title = Marshal.PtrToStringAnsi(first.line);
        if (title.Length >= 1)
        {
          title = title.Substring(1).Trim();
        }

        DocumentName = title;
        firstTitleRow = first.next;
      }

      if (string.IsNullOrEmpty(DocumentName))
      {
        DocumentName = DocumentTitle;
      }

      NumberOfLines = document.nlines;
      DlgBoxTitle = document.dlgbox_title;

      // Must run after FontSize and RowFormat are set, because both parsers use them.
      CreatePrintRows(document, firstTitleRow);

      // The protocol text is taken from the parsed rows, so it needs CreatePrintRows first. With a
      // job number, the line with the highest HIRMS/HIRMG code is used, or else the first long
      // line. Without a job number, a fixed caption replaces the name, title and text.
      if (IsProtocolFile)
      {
        if (!string.IsNullOrEmpty(jobNrFromPtkTitle))
        {
          string ptkReturnText = getPtkReturnText();
          if (string.IsNullOrEmpty(ptkReturnText))
          {
            ptkReturnText = getPtkInfoText();
          }

          PtkReturnText = "Protokoll Job Nr. " + jobNrFromPtkTitle + ": " + ptkReturnText;
          DocumentName = "Protokoll Job Nr. " + jobNrFromPtkTitle;
        }
        else
        {
          PtkReturnText = "Protokoll der Jobübertragung";
          DocumentName = "Protokoll der Jobübertragung";
          DocumentTitle = "Protokoll der Jobübertragung";
        }
      }
    }

    /// <summary>
    /// Reads a pipe-separated print file line by line. Marker lines (PRINTROW, SEPARATOR,
    /// SEITENUMBRUCH, PRINTBLOCKSTART, PRINTBLOCKEND) shape the rows, and any other line adds one
    /// text item to the row being built. The name properties get suffixes that mark which property
    /// they are.
    /// </summary>
    public Document(string file, string title)
    {
      DocumentName = title;
      DlgBoxTitle = title + "(DlgBoxTitle)";
      DocumentTitle = title + "(DocumentTitle)";
      DocName = title + "(DocName)";
      NumberOfLines = 0;
      IsDirectPrint = false;
      using (FileStream fileStream = new FileStream(file, FileMode.Open))
      using (StreamReader reader = new StreamReader(fileStream))
      {
        // Set between PRINTBLOCKSTART and PRINTBLOCKEND; it applies to rows created afterwards,
        // not to the row already open.
        bool currentIsKeepWithNextRow = false;
        string line = null;
        // Items are added to currentRow until a marker closes it. A row enters rows only when a
        // later marker closes it, so the row built before the first marker is added too, even if
        // it is empty.
        PrintRow currentRow = new PrintRow();
        try
        {
          while ((line = reader.ReadLine()) != null)
          {
            string[] parms = line.Split('|').ToArray();
            switch (parms[0])
            {
              case "PRINTBLOCKSTART":
                currentIsKeepWithNextRow = true;
                break;

              case "PRINTBLOCKEND":
                currentIsKeepWithNextRow = false;
                break;

              case "PRINTROW":
                // PRINTROW closes the open row and opens a new one for the items that follow.
                rows.Add(currentRow);
                NumberOfLines++;
                currentRow = new PrintRow
                {
                  KeepWithNextRow = currentIsKeepWithNextRow,
                };

                break;

              case "SEPARATOR":
                // A separator closes the open row, adds its own one-item row with width parms[1],
                // and then opens a fresh row.
                rows.Add(currentRow);
                NumberOfLines++;
                currentRow = new PrintRow
                {
                  KeepWithNextRow = currentIsKeepWithNextRow,
                };

                currentRow.RowType = RowType.SEPARATOR;
                var separator = new SeparatorString
                {
                  MaxWidth = double.Parse(parms[1]),
                  Tab = TabInfo.FromParms("Black", "Line", "0")
                };

                currentRow.PrintStrings.Add(separator);

                rows.Add(currentRow);
                NumberOfLines++;
                currentRow = new PrintRow
                {
                  KeepWithNextRow = currentIsKeepWithNextRow,
                };

                break;

              case "SEITENUMBRUCH":
                // The page break row itself never keeps with the next row, whatever the block flag
                // says; the row opened after it takes the flag again.
                rows.Add(currentRow);
                NumberOfLines++;
                currentRow = new PrintRow
                {
                  KeepWithNextRow = false
                };

                currentRow.RowType = RowType.SEITENUMBRUCH;
                var pagebreak = new PageBreakString
                {
                  MaxWidth = double.Parse(parms[1])
                };

                currentRow.PrintStrings.Add(pagebreak);

                rows.Add(currentRow);
                NumberOfLines++;
                currentRow = new PrintRow
                {
                  KeepWithNextRow = currentIsKeepWithNextRow,
                };

                break;
              default:
                // Other lines are text items with the fields value, font weight, font size, width,
                // color, alignment and tab position. Unknown colors or alignments fall back to
                // defaults inside TabInfo.FromParms.
                var printstring = new PrintString
                {
                  Value = parms[0],
                  FontWeight = parms[1],
                  FontSize = int.Parse(parms[2]),
                  MaxWidth = double.Parse(parms[3]),
                  Tab = TabInfo.FromParms(parms[4], parms[5], parms[6])
                };

                currentRow.PrintStrings.Add(printstring);

                break;
            }
          }
        }
        catch (IndexOutOfRangeException e)
        {
          // A line with too few fields ends reading at that line. The rows collected so far are
          // kept and still laid out below, while number parse errors are not caught here.
          Log.Debug(nameof(IndexOutOfRangeException), e);
        }
      }

      // Recomputes MaxWidth and PrintPosition for every item, so the widths read from the file are
      // overwritten.
      CalculatePrintRows();
    }

    /// <summary>
    /// Title rows are added before body lines. Each native list is walked to its end by its own
    /// parser, and both parsers share RowFormat.
    /// </summary>
    private void CreatePrintRows(D.DOC doc, IntPtr firstTitleRow)
    {
      if (firstTitleRow != IntPtr.Zero)
      {
        var parser = new PrintableDocStructParser { RowFormat = RowFormat };
        parser.Init(firstTitleRow, FontSize);
        var row = parser.NextRow();
        while (row != null)
        {
          rows.Add(row);
          row = parser.NextRow();
        }
      }

      if (doc.lines != IntPtr.Zero)
      {
        var parser = new PrintableDocStructParser { RowFormat = RowFormat };
        parser.Init(doc.lines, FontSize);
        var row = parser.NextRow();
        while (row != null)
        {
          rows.Add(row);
          row = parser.NextRow();
        }
      }

      CalculatePrintRows();
    }

    private void CalculatePrintRows()
    {
      // Every row gets the widest tab index found, but at least 118, so all rows share one grid;
      // rows from the file constructor come in with MaxTabIndex 0.
      int maxTab = rows.Any() ? rows.Max(x => x.MaxTabIndex) : 0;

      maxTab = Math.Max(118, maxTab);

      foreach (var printRow in rows)
      {
        printRow.MaxTabIndex = maxTab;
      }

      var pageWidth = 755.52001953125;
      var cWidth = Convert.ToDouble(maxTab) + 1;
      // With maxTab 118, widthPerC = 755.52 / 118 ≈ 6.403, so tab position 20 lies about 128.05
      // from the left edge.
      var widthPerC = pageWidth / maxTab;

      uint rowIndex = 0;
      uint colIndex = 0;
      foreach (var printRow in rows)
      {
        rowIndex++;

        foreach (var dataItem in printRow.PrintStrings)
        {
          colIndex++;
          // Right-aligned items may use the full width and sit at pageWidth minus their offset (≈
          // 627.47 for position 20). Left-aligned items start at the offset and get the rest of
          // the line as width (≈ 627.47 for position 20).
          if (dataItem.Alignment == "Right")
          {
            dataItem.MaxWidth = pageWidth;
          }
          else
          {
            double maxWidth = pageWidth - (dataItem.Position * widthPerC);
            maxWidth = Math.Max(0, maxWidth);
            maxWidth = Math.Min(pageWidth, maxWidth);
            dataItem.MaxWidth = maxWidth;
          }

          double printPosition = dataItem.Position * widthPerC;
          var printPositionAdjusted = dataItem.Alignment == "Right" ? pageWidth - printPosition : printPosition;
          // Clamping keeps positions within 0..pageWidth; a position beyond maxTab would otherwise
          // fall off the page.
          printPositionAdjusted = Math.Max(0, printPositionAdjusted);
          printPositionAdjusted = Math.Min(pageWidth, printPositionAdjusted);

          dataItem.PrintPosition = printPositionAdjusted;
        }
      }
    }

    /// <summary>
    /// Writes the same lines as DocumentToPrintfile, but through an AES CryptoStream using the IV
    /// that Aes.Create generated; that IV is kept only in CryptInitVector.
    /// </summary>
    public void DocumentToPrintfileCrypt(string printer, string printfile)
    {
      using (FileStream fileStreamGlob = new FileStream(printfile, FileMode.Create))
      using (Aes AES = System.Security.Cryptography.Aes.Create())
      {
        AES.Key = key;
        byte[] ivArr = AES.IV;
        int l1 = ivArr.Length;

        string ivString = Convert.ToBase64String(ivArr, 0, ivArr.Length);

        // The writer is disposed before the CryptoStream, which flushes the text so the final
        // cipher block gets written.
        using (CryptoStream csEncrypt = new CryptoStream(fileStreamGlob, AES.CreateEncryptor(), CryptoStreamMode.Write))
        using (StreamWriter printout = new StreamWriter(csEncrypt))
        {
          writeDocumentTag(printout, printer, ivString);

          foreach (PrintRow printRow in rows)
          {
            // Each row is written as its PRINTROW line, followed by one line per item.
            string line = printRow.ToString();
            printout.WriteLine(line);
            foreach (var dataItem in printRow.PrintStrings)
            {
              if (printRow.RowType != RowType.SEPARATOR)
              {
                PrintString str = dataItem as PrintString;
                var line2 = str.ToString();
                printout.WriteLine(line2);
              }
              else
              {
                SeparatorString sep = dataItem as SeparatorString;
                var line4 = sep.ToString();
                printout.WriteLine(line4);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes the DOCUMENT header with the application title, document name, footer user and
    /// company (empty when GetCurrentUser returns null), the two logo names and the printer.
    /// ivString is only stored, not written.
    /// </summary>
    private void writeDocumentTag(StreamWriter printout, string printer, string ivString)
    {
      CryptInitVector = ivString;

      string title = DocumentName;

      string pcName = VersionHelper.ApplicationTitleAndVersion;

      string footerUser = "";
      string footerCompany = "";

      IUser user = IoC.Get<IUserService>().GetCurrentUser();
      if (user != null)
      {
        ICompany cmp = IoC.Get<ICompanyService>().GetByPK(user.FrmNr);
        footerCompany = cmp.Name;
        footerUser = user.UserValue;
      }

      string pcLogo = "ProfiCashLogo";
      string bankLogo = BankHelper.BankLogoFilename;

      printout.WriteLine($"DOCUMENT|{pcName}|{title}|{footerUser}|{footerCompany}|{pcLogo}|{bankLogo}|{printer}");
    }

    /// <summary>
    /// Plain-text counterpart of DocumentToPrintfileCrypt: it replaces any existing file and writes
    /// the same header and row lines, without touching CryptInitVector.
    /// </summary>
    public void DocumentToPrintfile(string printer, string printfile)
    {
      string file = printfile;
      File.Delete(file);
      using (StreamWriter printout = new StreamWriter(file))
      {
        //Datei Titel usw schreiben
        string title = DocumentName;

        string pcName = VersionHelper.ApplicationTitleAndVersion;

        string footerUser = "";
        string footerCompany = "";

        IUser user = IoC.Get<IUserService>().GetCurrentUser();
        if (user != null)
        {
          ICompany cmp = IoC.Get<ICompanyService>().GetByPK(user.FrmNr);
          footerCompany = cmp.Name;
          footerUser = user.UserValue;
        }

        string pcLogo = "ProfiCashLogo";
        string bankLogo = BankHelper.BankLogoFilename;

        printout.WriteLine($"DOCUMENT|{pcName}|{title}|{footerUser}|{footerCompany}|{pcLogo}|{bankLogo}|{printer}");

        foreach (PrintRow printRow in rows)
        {
          string line = printRow.ToString();

          printout.WriteLine(line);
          foreach (var dataItem in printRow.PrintStrings)
          {
            if (printRow.RowType != RowType.SEPARATOR)
            {
              var str = dataItem as PrintString;
              string line1 = str.ToString();
              printout.WriteLine(line1);
            }
            else
            {
              var sep = dataItem as SeparatorString;
              string line1 = sep.ToString();
              printout.WriteLine(line1);
            }
          }
        }
      }
    }

    public string DocName { get; set; }
    public string PcName { get; set; }

    // Für Footer
    public string FooterUser { get; set; }
    public string FooterCompany { get; set; }

    public string PcLogo { get; set; }

    public string BankLogo { get; set; }

    /// <summary>
    /// Fills the header and footer properties with the same values the print files put into their
    /// DOCUMENT line.
    /// </summary>
    public void DocumentInformations()
    {
      DocName = this.DocumentName;
      PcName = VersionHelper.ApplicationTitleAndVersion;

      FooterUser = "";
      FooterCompany = "";

      IUser user = IoC.Get<IUserService>().GetCurrentUser();
      if (user != null)
      {
        ICompany cmp = IoC.Get<ICompanyService>().GetByPK(user.FrmNr);
        FooterCompany = cmp.Name;
        FooterUser = user.UserValue;
      }

      PcLogo = "ProfiCashLogo";
      BankLogo = BankHelper.BankLogoFilename;
    }

    /// <summary>
    /// Checks the first item of every row for a HIRMS or HIRMG line with a parenthesised code, and
    /// keeps the text of the highest code; the first of equal codes wins. For example, rows "HIRMG
    /// (10) A" and "HIRMS (3060) B" give "(3060) B". Returns empty when no row matches.
    /// </summary>
    private string getPtkReturnText()
    {
      string result = string.Empty;
      Regex hirmsRegex = new Regex(@"(HIRMS|HIRMG)\s*\((\d+)\)\s*(.*)\(?.*$", RegexOptions.IgnoreCase);
      int errorcode = Int32.MinValue;
      string tempText = null;
      foreach (var row in rows)
      {
        if (row.PrintStrings.Any())
        {
          string value = ((PrintString)row.PrintStrings[0]).Value;
          if (value != null)
          {
            Match hirmsMatch = hirmsRegex.Match(value);
            if (hirmsMatch.Success && Int32.TryParse(hirmsMatch.Groups[2].Value, out int code))
            {
              if (code > errorcode)
              {
                errorcode = code;
                tempText = hirmsMatch.Groups[3].Value.Trim();
              }
            }
          }
        }
      }
      if (tempText != null)
      {
        result = string.Format("({0}) {1}", errorcode, tempText);
      }
      return result;
    }

    /// <summary>
    /// Fallback used when no code line matches: returns the first row whose first item has more
    /// than 16 characters, or empty if none does.
    /// </summary>
    private string getPtkInfoText()
    {
      string result = string.Empty;
      foreach (var row in rows)
      {
        if (row.PrintStrings.Any())
        {
          string value = ((PrintString)row.PrintStrings[0]).Value;
          if (value != null && value.Length > 0x10)
          {
            result = value;
            break;
          }
        }
      }
      return result;
    }
  }
}
