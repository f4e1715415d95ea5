/*
 * Turns an XML file into a printable Document in two steps. ProcessXml reads the root's known
 * child elements into a FinanceGroupFile: a name, an account, sections of a header with
 * label/value rows, and closing text. CreateDocument writes that model as pipe-delimited layout
 * rows to a sibling file ending in '$', wraps the file in a Document and deletes it. breakLongText
 * wraps the closing text into rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Print;


namespace ProfiCash.Helpers
{
    /// <summary>
    /// AbschnittData starts as an empty list, so CreateDocument can loop over it even when the XML
    /// has no abschnitt element.
    /// </summary>
    public class FinanceGroupFile
    {
        public string Name { get; set; }
        public string Account { get; set; }
        public List<AbschnittData> AbschnittData { get; set; } = new List<AbschnittData>();
        public string Details { get; set; }
    }

    public class AbschnittData
    {
        public string Header { get; set; }
        /// <summary>
        /// Null until assigned; ProcessXml gives every section a new list before adding it.
        /// </summary>
        public List<AbschnittItemData> Items { get; set; }
    }

    public class AbschnittItemData
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }

    public static class FinanceGroupFileHelper
    {
        public static FinanceGroupFile ProcessXml(string filePath)
        {
            // A missing file yields null rather than an exception, and CreateDocument reads Name
            // from its argument without a null check.
            if (!File.Exists(filePath))
                return null;

            var xdoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched during
            // Load.
            xdoc.XmlResolver = null;
            xdoc.Load(filePath);

            var xe = xdoc.DocumentElement;

            var financeGroupFile = new FinanceGroupFile();

            // Every direct child of the root is cast to XmlElement, so all of them must be
            // elements; unknown names are skipped, and a repeated name keeps its last text.
            foreach (XmlElement x in xe.ChildNodes)
            {
                switch (x.Name)
                {
                    case "verbundpartnername":
                        financeGroupFile.Name = x.InnerText;
                        break;
                    case "vertragsnummer":
                        financeGroupFile.Account = x.InnerText;
                        break;
                    case "abschnitt":
                        var abschnittData = new AbschnittData();
                        abschnittData.Items = new List<AbschnittItemData>();

                        var countChildNodes = x.ChildNodes.Count;
                        // With exactly one child, that child's text becomes the header whatever
                        // its name; a section with no children is still added, with neither header
                        // nor rows.
                        if (countChildNodes == 1)
                        {
                            // Header only:
                            // first node should be the header (if present)
                            abschnittData.Header = x.ChildNodes[0].InnerText;
                        }
                        else if (countChildNodes > 1)
                        { 
                            // multiple nodes
                            var nodes = x.ChildNodes;
                            for (int i = 0; i < countChildNodes; i++)
                            {
                                var node = nodes[i];
                                // Either heading name sets the header, and a later one replaces an
                                // earlier one.
                                if (node.Name == "zwischenueberschrift" || node.Name == "hauptueberschrift")
                                    abschnittData.Header = node.InnerText;
                                else if(node.Name == "zeile")
                                {
                                    var childs = node.ChildNodes;
                                    // A zeile with fewer than two children is dropped; the first
                                    // child gives Label, the second Value, and any further ones
                                    // are ignored.
                                    if (childs.Count > 1)
                                    {
                                        abschnittData.Items.Add(new AbschnittItemData(){Label = childs[0].InnerText, Value = childs[1].InnerText});
                                    }
                                }
                            }
                        }

                        financeGroupFile.AbschnittData.Add(abschnittData);
                        break;
                    case "schlusstext":
                        financeGroupFile.Details = x.InnerText;
                        break;
                    default:
                        // do nothing
                        break;
                }
            }

            return financeGroupFile;
        }

        public static IDocument CreateDocument(string filePath, FinanceGroupFile financeGroupFile)
        {
            // Whatever the last character is gets replaced, so "DATA.XYF" becomes "DATA.XY$"; an
            // empty path makes Substring throw.
            var fileName = filePath.Substring(0, filePath.Length-1) + "$"; // remove 'F' and add '$'
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var sw = new StreamWriter(fs))
            {
                makePrintLineBold(sw, financeGroupFile.Name);
                makePrintLine(sw, financeGroupFile.Account);
                makePrintLineSeparator(sw);
                makePrintLineSpace(sw);
                foreach (var abschnittData in financeGroupFile.AbschnittData)
                {
                    // A missing header is printed as an empty bold row, so each section keeps the
                    // same row pattern.
                    makePrintLineBold(sw, abschnittData.Header??"");
                    makePrintLineSpace(sw);
                    if (abschnittData.Items.Any())
                    {
                        foreach (var item in abschnittData.Items)
                        {
                            makePrintLineTab2(sw, item.Label, item.Value);
                        }
                    }
                    makePrintLineSpace(sw);
                }
                makePrintLineSeparator(sw);
                // Each piece from breakLongText becomes its own normal row.
                List<string> breakLines = breakLongText(financeGroupFile.Details);
                foreach (string breakLine in breakLines)
                {
                    makePrintLine(sw, breakLine);
                }

                makePrintLineSpace(sw);
            }
            var desc = financeGroupFile.Name??"";
            var title = financeGroupFile.Name??"";

            // A null Name yields an empty title.
            var doc = new Document(fileName, title);
            doc.DocumentTitle = title;
            File.Delete(fileName);
            return doc;
        }

        #region private static

        private static void makePrintLineSeparator(StreamWriter sw)
        {
            sw.WriteLine("SEPARATOR|0|0");
        }

        private static void makePrintLineSpace(StreamWriter sw)
        {
            sw.WriteLine("PRINTROW|118|LEER");
        }

        private static void makePrintLineTab2(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");

            var column = 2;
            if (text1 != null)
                sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text1, column));

            column += 30;

            if (text2 != null)
                sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text2, column));
        }


        private static void makePrintLine(StreamWriter sw, string text)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            sw.WriteLine(text + "|Regular|10|118|Black|Left|2|");
        }

        private static void makePrintLineBold(StreamWriter sw, string text)
        {
            sw.WriteLine("PRINTROW|118|BOLD");
            sw.WriteLine(text + "|Bold|10|118|Black|Left|2|");
        }

        /// <summary>
        /// Cuts text into pieces of at least 72 characters, each ending at the first space at or
        /// after that length, so a piece may run longer and keeps its trailing space. Example: 100
        /// letters then " end" becomes 105 characters with the added space; the first piece is the
        /// letters plus the space, 101 characters, and the rest is "end ".
        /// </summary>
        private static List<string> breakLongText(string longText)
        {
            var maxLongTextLength = 72;
            
            // The added space ensures IndexOf finds a space for any start below the length, and it
            // turns a null input into " ".
            longText += ' ';

            var textLen = longText.Length;
            var indexA = -1;
            var indexB = indexA + maxLongTextLength;

            var strings = new List<string>();
            while (indexB < textLen)
            {
                var indexX = longText.IndexOf(' ', indexB);
                strings.Add(longText.Substring(indexA + 1, indexX - indexA));
                indexA = indexX;
                indexB = indexA + maxLongTextLength;
            }

            // When the last cut ends on the added space, the remainder is empty and an empty
            // string is still added.
            if (indexA < textLen)
            {
                indexA++;
                strings.Add(longText.Substring(indexA, textLen - indexA));
            }

            return strings;
        }
    
        #endregion
    }
}
