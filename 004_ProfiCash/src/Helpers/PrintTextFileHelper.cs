/*
 * Turns printable content into a fixed-width plain-text listing and opens it outside the
 * application. Input is either a Document of PrintRows, whose strings sit at character positions,
 * or a DevExpress GridControl, whose visible columns are padded to a common width. Both paths
 * build the text in a StringBuilder, starting with a title centred between '=' rules. They then
 * pass it to SaveShowAndDeleteFile, which gets a unique name from GetUniqueFilename, writes the
 * file, starts it and deletes it again. Errors are logged and shown in a message box instead of
 * being thrown to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using ProfiCash.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels;
using ProfiCash.ViewModels.Print;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Helpers
{
    public static class PrintTextFileHelper
    {
        /// <summary>
        /// Every layout width comes from this value: both rule strings are exactly 125 characters
        /// long, and titles are centred against half of it.
        /// </summary>
        private static readonly int iTextRowLength = 125;    // Breite in Zeichen
        private static readonly string sDoppelStrich = new string('=', iTextRowLength);
        private static readonly string sStrich = new string('-', iTextRowLength);

        private static readonly Logger Log = Logger.Get(typeof(PrintTextFileHelper));

        /// <summary>
        /// Looks up the current user's company by its FrmNr and returns that company's Printtext
        /// flag, which tells callers whether to use the text output.
        /// </summary>
        public static bool ShowAsTextFile()
        {
            ICompany _Firma = IoC.Get<ICompanyService>().GetByPK(IoC.Get<IUserService>().GetCurrentUser().FrmNr);
            return _Firma.Printtext;
        }

        /// <summary>
        /// Builds the listing from the document's PrintRows in order. A null document or one with
        /// no lines does nothing and still returns true.
        /// </summary>
        public static bool OpenTextFileInEditor(Document doc)
        {
            bool result = true;
            System.Text.StringBuilder SB = new System.Text.StringBuilder();
            string row = "";

            if (doc != null && doc.NumberOfLines > 0)
            {
                try
                {
                    // Kopfzeilen
                    SB.Append(sDoppelStrich);
                    SB.Append(Environment.NewLine);

                        // Centring example: a 10-character title gets 125/2 - 10/2 - 1 = 62 - 5 -
                        // 1 = 56 leading spaces, using integer division.
                        SB.Append(new string(' ', iTextRowLength / 2 - doc.DlgBoxTitle.Length / 2 - 1));
                        SB.Append(doc.DlgBoxTitle);

                    SB.Append(Environment.NewLine);
                    SB.Append(sDoppelStrich);
                    SB.Append(Environment.NewLine);

                    foreach (PrintRow R in doc.PrintRows)
                    {
                        // LEER rows produce no output at all, while SEPARATOR rows become a
                        // full-width dashed line.
                        if (R.RowType != RowType.SEPARATOR && R.RowType != RowType.LEER)
                        {
                            // A row's strings are joined left to right into one line, and each
                            // string's Position gives the column where it should start.
                            foreach (PrintString S in R.PrintStrings)
                            {
                                // Pads with spaces up to the target column. For example, row
                                // "Konto" (length 5) and Position 20 add 15 spaces, so the value
                                // starts at column 20.
                                if (S.Position > row.Length)
                                {
                                    row += new string(' ', S.Position - row.Length);
                                }
                                if (row.Length > S.Position && S.Position > 0)
                                {
                                    row += new string(' ', row.Length - S.Position);
                                }
                                row += S.Value;
                            }

                            // Rows whose strings give no text add no blank line. The row buffer is
                            // cleared only here, so the next row starts at column 0.
                            if (row.Length > 0)
                            {
                                SB.Append(row);
                                row = string.Empty;
                                SB.Append(Environment.NewLine);
                            }
                        }
                        else if (R.RowType == RowType.SEPARATOR)
                        {
                            SB.Append(sStrich);
                            SB.Append(Environment.NewLine);
                        }
                    }
                    // Jetzt soll die Liste ausgegeben werden
                    SaveShowAndDeleteFile(doc.DlgBoxTitle, SB.ToString());
                }
                catch (Exception ex)
                {
                    Log.Fatal("An unhandled exception occured: " + ex.Message);
                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(ex.Message, doc.DlgBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the grid's visible rows as aligned text columns. Two passes are needed because a
        /// column's width is only known after every visible row has been measured.
        /// </summary>
        public static bool OpenTextFileInEditor(GridControl gridToPrint, string documentName)
        {
            bool result = true;
            System.Text.StringBuilder SB = new System.Text.StringBuilder();
            string row = "";
            string strColumnValue = "";
            System.Collections.Hashtable htMaxColumnWidth = new System.Collections.Hashtable();

            if (gridToPrint != null)
            {
                try
                {
                    // Get a maximum value from each column. Save these values to a Hashtable
                    bool firstLoop = true;
                    // First pass: for each visible column, keep the longest of the header caption
                    // and any cell text, keyed by the column's index in Columns as a string. For
                    // example, header "Betrag" (6) with cells "12,50" (5) and "1.234,00" (8) gives
                    // width 8.
                    for (int rowNo = 0; rowNo < gridToPrint.VisibleRowCount; rowNo++)
                    {
                        int rowHandle = gridToPrint.GetRowHandleByVisibleIndex(rowNo);
                        foreach (GridColumn column in gridToPrint.Columns)
                        {
                            if (column.Visible)
                            {
                                strColumnValue = column.HeaderCaption.ToString();
                                int iColumnIndex = gridToPrint.Columns.IndexOf(column);
                                int iCurrentMaxWidth = 0;
                                if (gridToPrint.GetCellValue(rowHandle, column) != null)
                                {
                                    iCurrentMaxWidth = gridToPrint.GetCellValue(rowHandle, column).ToString().Length;
                                }
                                if (strColumnValue.Length > iCurrentMaxWidth) { iCurrentMaxWidth = strColumnValue.Length; }

                                // Entries are created only on the first visible row, so every
                                // visible column has a key before later rows read it with the cast
                                // below.
                                if (firstLoop)
                                {
                                    htMaxColumnWidth.Add(iColumnIndex.ToString(), iCurrentMaxWidth);
                                }
                                else
                                {
                                    int iOldMaxWidth = (int)htMaxColumnWidth[iColumnIndex.ToString()];
                                    if (iCurrentMaxWidth > iOldMaxWidth)
                                    {
                                        htMaxColumnWidth[iColumnIndex.ToString()] = iCurrentMaxWidth;
                                    }
                                }
                            }
                        }
                        firstLoop = false;
                    }

                    string strPrintName = documentName;
                    if (string.IsNullOrEmpty(strPrintName)) { strPrintName = "Print"; }

                    // Kopfzeilen
                    SB.Append(sDoppelStrich);
                    SB.Append(Environment.NewLine);

                        // The listing title is documentName, or "Print" when it is null or empty,
                        // and it is centred the same way as in the Document overload.
                        SB.Append(new string(' ', iTextRowLength / 2 - strPrintName.Length / 2 - 1));
                        SB.Append(strPrintName);

                    SB.Append(Environment.NewLine);
                    SB.Append(sDoppelStrich);
                    SB.Append(Environment.NewLine);

                    // Second character-put for every value in every cell
                    firstLoop = true;
                    row = string.Empty;
                    strColumnValue = string.Empty;
                    // Second pass: each cell is written padded to its column width plus one
                    // separating space, so with width 8 the value "12,50" becomes "12,50" followed
                    // by four spaces.
                    for (int rowNo = 0; rowNo < gridToPrint.VisibleRowCount; rowNo++)
                    {
                        int rowHandle = gridToPrint.GetRowHandleByVisibleIndex(rowNo);
                        foreach (GridColumn column in gridToPrint.Columns)
                        {
                            if (column.Visible)
                            {
                                string currentColumnHeader = column.HeaderCaption.ToString();

                                int iColumnIndex = gridToPrint.Columns.IndexOf(column);
                                int iMaxWidthForColumn = (int)htMaxColumnWidth[iColumnIndex.ToString()];
                                
                                string currentTableValue = string.Empty;
                                if(gridToPrint.GetCellValue(rowHandle, column) != null)
                                {
                                    currentTableValue = gridToPrint.GetCellValue(rowHandle, column).ToString();
                                }

                                // The header line is collected only during the first visible row,
                                // whatever kind of row that is. The same padding is used, so
                                // headers line up with the data below them.
                                if (firstLoop)
                                {
                                    strColumnValue += currentColumnHeader;
                                    if ((column.HeaderCaption).ToString().Length < iMaxWidthForColumn)
                                    {
                                        strColumnValue += new string(' ', iMaxWidthForColumn - column.HeaderCaption.ToString().Length);
                                    }
                                    strColumnValue += " ";
                                }

                                // Group rows are not written as data rows
                                bool isGrped = gridToPrint.IsGroupRowHandle(rowHandle);
                                // Group rows add nothing to the row text. Their line stays empty
                                // and is skipped by the empty check below.
                                if (!isGrped)
                                {
                                    row += currentTableValue;
                                    if (currentTableValue.Length < iMaxWidthForColumn)
                                    {
                                        row += new string(' ', iMaxWidthForColumn - currentTableValue.Length);
                                    }
                                    row += " ";
                                }
                            }
                        }

                        // The header line and its dashed rule are written once, after the first
                        // row has been processed and before that row's own data.
                        if (firstLoop)
                        {
                            SB.Append(strColumnValue);
                            SB.Append(Environment.NewLine);
                            SB.Append(sStrich);
                            SB.Append(Environment.NewLine);
                            firstLoop = false;
                        }
                        if (!string.IsNullOrEmpty(row))
                        {
                            SB.Append(row);
                            SB.Append(Environment.NewLine);
                            row = string.Empty;
                        }
                    }

                    // Jetzt soll die Liste ausgegeben werden
                    SaveShowAndDeleteFile(documentName, SB.ToString());
                }
                catch (Exception ex)
                {
                    Log.Fatal("An unhandled exception occured: " + ex.Message);
                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(ex.Message, documentName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds "Print_&lt;name&gt;_&lt;yyyyMMdd-HHmmss&gt;.txt" in the folder set by the "daten"
        /// configuration value. Invalid path characters, invalid file-name characters and spaces
        /// are removed from the name first, so "Konto Liste" becomes
        /// "Print_KontoListe_&lt;timestamp&gt;.txt". An empty name gives
        /// "Print__&lt;timestamp&gt;.txt".
        /// </summary>
        private static string GetUniqueFilename(string listName)
        {
            int fileCount = 0;
            string filePath = string.Empty;
            string fileName = string.Empty;
            DateTime actualDate = DateTime.Now;

            try
            {
                fileName = "Print";
                string sListName = string.Copy(listName);

                // Check the file name before adding it to the path
                if(listName.Length > 0)
                {
                    foreach (char c in Path.GetInvalidPathChars())
                    {
                        if (sListName.Contains(c.ToString()))
                        {
                            sListName = sListName.Replace(c.ToString(), string.Empty);
                        }
                    }
                    foreach (char c in Path.GetInvalidFileNameChars())
                    {
                        if (sListName.Contains(c.ToString()))
                        {
                            sListName = sListName.Replace(c.ToString(), string.Empty);
                        }
                    }
                    if (sListName.Contains(" "))
                    {
                        sListName = sListName.Replace(" ", string.Empty);
                    }
                }
                fileName = fileName + "_" + sListName;
                fileName = fileName + "_" + actualDate.ToString("yyyyMMdd-HHmmss");
                fileName += ".txt";

                filePath = IoC.Get<IConfigurationService>().GetValue<string>("daten") + Path.DirectorySeparatorChar;

                // Sicherstellen, daß ein eindeutiger Filename gefunden wird
                FileInfo fi = new FileInfo(filePath + fileName);
                // While the file exists, a counter is added to the base name from fi. fi always
                // holds the first candidate, so the names tried are ..._<timestamp>_1.txt, then
                // _2, and so on, never _1_2.
                while (File.Exists(filePath + fileName))
                {
                    // Der file exisitert, also mit "_Index hinterher"
                    fileCount++;
                    fileName = fi.Name.Replace(fi.Extension, string.Empty) + "_" + fileCount.ToString() + fi.Extension;
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("An unhandled exception occured: " + ex.Message);
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(ex.Message, listName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }
            return filePath + fileName;          // und voila, wir sind da!
        }

        /// <summary>
        /// Empty text creates no file. Otherwise the text is written to a fresh file, shown if
        /// bShow is set, and deleted afterwards if bDelete is set. Both flags default to true.
        /// </summary>
        private static bool SaveShowAndDeleteFile(string sListName, string sValueToPrint, bool bCrypt = false, bool bShow = true, bool bDelete = true)
        {
            bool bResult = true;
            // Die Datei generieren und dann starten
            try
            {
                if (sValueToPrint.Length > 0)
                {
                    string fileName = GetUniqueFilename(sListName);
                    string sValue = sValueToPrint;

                    // Writing a one-element array stores the text followed by a single line
                    // terminator.
                    File.WriteAllLines(fileName, new string[] { sValue });
                    // Setting Attributes through this FileInfo marks the written file as
                    // temporary. The same object is used later for deletion.
                    FileInfo fi = new FileInfo(fileName)
                    {
                        Attributes = FileAttributes.Temporary
                    };
                    if (bShow)
                    {
                        // Starts the file itself rather than a named program, so the process that
                        // opens it depends on how the system runs a .txt path.
                        Process pIExplorer = Process.Start(fileName);
                        try
                        {
                            // Waiting until the started process is idle lets it open the file
                            // before the deletion below. Any failure while waiting is ignored, so
                            // deletion still happens.
                            pIExplorer.WaitForInputIdle();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (bDelete)
                    {
                        fi.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("An unhandled exception occured: " + ex.Message);
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(ex.Message, sListName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }

            return bResult;
        }
    }
}
