/*
 * Builds printable reports of recipient-verification results and of name-update lists, and opens
 * them in a PDF print preview tab. Each Create method writes a line-based layout script to a
 * temporary file in the configured data directory, builds a Document from it and then deletes the
 * file. The print* methods decide which sections appear and in what order. The makePrint* helpers
 * emit the rows themselves: a PRINTROW header line followed by one line per cell, giving its text,
 * weight, alignment and x offset. Footnote markers on the section headings tie each match list to
 * the legal notice printed after it.
 */
using Caliburn.Micro;
using ProfiCash.Behaviors;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Print;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Type = ProfiCash.Interfaces.ViewModels.VopMatch.Type;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// All methods are static and write only to the StreamWriter they are given; the logger is the
    /// only shared state.
    /// </summary>
    public static class VOPPrintHelper
    {
        /// <summary>
        /// Section headings. The caption-based ones are read from the resource class once, when
        /// this type is initialized.
        /// </summary>
        private readonly static string HeadlineSummary = "Übersicht";
        private readonly static string HeadlineAll = Captions.VoP_MatchTitle_All;
        private readonly static string HeadlineAllSRZ = Captions.VoP_MatchTitle_All_SRZ;
        private readonly static string HeadlineCloseMatch = Captions.VoP_MatchTitle_CloseMatch;
        private readonly static string HeadlineNoMatch = Captions.VoP_MatchTitle_NoMatch;
        private readonly static string HeadlineNotAppl = Captions.VoP_MatchTitle_NotApplicable;

        private readonly static string HeadlineOptOut = "Aufklärungstext Opt-Out";

        private const string CloseMatchIcon = "32px/button-error.png";
        private const string NoMatchIcon = "32px/button-cancel.png";
        private const string NotApplIcon = "32px/button-cancel_2.png";
        private const string MatchIcon = "32px/button-ok.png";

        /// <summary>
        /// Column headings for the three-column summary table written by printSummary.
        /// </summary>
        private const string SummaryTitleDescription = "Rückmeldung";
        private const string SummaryTitleAnzahl = "Anzahl";
        private const string SummaryTitleSumme = "Summe";

        /// <summary>
        /// Column headings for the match and name tables, plus the label printed before a verified
        /// name.
        /// </summary>
        private const string MatchTitleIban = "IBAN";
        private const string MatchTitleName = "Name in der Überweisung";
        private const string MatchTitleBetrag = "Betrag";
        private const string MatchTitleActualName = "Richtiger Name gemäß Überprüfung:";

        /// <summary>
        /// Third-column text that printNamesListItems shows for entries whose Alias is null.
        /// </summary>
        private const string MatchTitleIbanError = "Kontoverbindung existiert in Profi cash nicht mehr!";

        private static Logger logger = null;
        /// <summary>
        /// The logger is created on first access and then reused, so all traces go to the same
        /// "vopreport" logger.
        /// </summary>
        private static Logger Log
        {
            get { return logger ?? (logger = Logger.Get("vopreport")); }
        }

        /// <summary>
        /// Writes the report for one verification response and returns it as a Document titled with
        /// jobDetailsText; filename only names the temporary layout file.
        /// </summary>
        public static IDocument CreateDocument(VoPResponse response, string jobid, string jobDetailsText, string filename)
        {
            string dbPath = IoC.Get<IConfigurationService>().GetValue<string>("DATEN", "INI");
            // The temporary file is named after the given filename with a fixed suffix and sits in
            // the directory read from configuration.
            string tpFilename = Path.Combine(dbPath, filename + ".VOP.$$$");
            Log.Trace("CreateDocument: file=" + filename);
            using (var fs = new FileStream(tpFilename, FileMode.Create, FileAccess.Write))
            {
                using (var sw = new StreamWriter(fs))
                {
                    if (response != null)
                    {
                        // A summary appears for multi-transaction responses, for opt-out and when
                        // every transaction matched. Example: numberTotal 1, numberMatch 0 and no
                        // opt-out means no summary, only the detail list.
                        if (response.numberTotal > 1 || response.isOptOut || response.numberTotal == response.numberMatch)
                        {
                            printSummary(sw, response);
                        }
                        // With opt-out, only the opt-out notice follows. Otherwise the
                        // per-category lists come first and then their footnoted legal notices, so
                        // the markers come before the notes that explain them.
                        if (response.isOptOut)
                        {
                            printLegalNotice(sw, response, HeadlineOptOut, Type.OptOut);
                        }
                        else
                        {
                            printMatchResponses(sw, response);
                            makePrintLineSpace(sw);
                            printLegalNotices(sw, response);
                        }
                    }
                    else
                    {
                        // A null response still produces a valid one-line document instead of
                        // failing.
                        makePrintText(sw, "Keine Angaben zur Empfängergprüfung vorhanden");
                    }
                    // The closing empty row is written on both branches.
                    makePrintLineSpace(sw);
                }
            }
            string title = "Ergebnisse der Empfängerüberprüfung";
            var text = jobDetailsText;
            // The file is deleted right after the Document is constructed from it, so the Document
            // must not depend on the file later.
            var doc = new Document(tpFilename, text);
            doc.DocumentTitle = text;
            File.Delete(tpFilename);
            return doc;
        }

        public static IDocument CreateDocumentVopNameList(List<VopName> vopNameList)
        {
            string dbPath = IoC.Get<IConfigurationService>().GetValue<string>("DATEN", "INI");
            // The name list always uses the same temporary file name in the data directory.
            string tpFilename = Path.Combine(dbPath, "TEMPNAMES.VOP.$$$");
            using (var fs = new FileStream(tpFilename, FileMode.Create, FileAccess.Write))
            {
                using (var sw = new StreamWriter(fs))
                {
                    // Layout: an introductory paragraph, a highlighted line, then the two-column
                    // name table closed by a separator.
                    makePrintText(sw, Captions.VoP_CustomerUpdate_Text1);
                    makePrintLineSpace(sw);
                    makePrintLine(sw, Captions.VoP_CustomerUpdate_Text2);
                    makePrintLineSpace(sw);
                    printNamesListItems(sw, vopNameList);
                    makePrintLineSeparator(sw);
                    
                }
            }
            string title = Captions.VoP_CustomerUpdate_Title;
            var text = title;
            var doc = new Document(tpFilename, text);
            doc.DocumentTitle = text;
            File.Delete(tpFilename);
            return doc;
        }

        /// <summary>
        /// Shows the document in a PDF print preview tab, using the same tab-title helper as other
        /// tabs.
        /// </summary>
        public static void PrintDocument(IDocument document)
        {
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            // Invoke runs the lambda on the UI thread and waits for it, so callers on worker
            // threads can use this method.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                mainWindowViewModel.SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm =>
                {
                    vm.DisplayName = TabLimitHelper.GetTabTitle(null, document.DocumentTitle);
                }, (vm, exists) =>
                {
                    // The second callback gets the view model whether it was just created or
                    // already existed, and loads the document in both cases.
                    vm.LoadData(document);
                }, Guid.NewGuid().ToString());
            }
                );
        }

        /// <summary>
        /// Summary table: a heading, a column-heading row, the total line, then one line for each
        /// category with a non-zero count. Sums get an " EUR" suffix.
        /// </summary>
        private static void printSummary(StreamWriter sw, VoPResponse response)
        {
            makePrintLineSpace(sw);
            makePrintLineBoldCenter(sw, HeadlineSummary);
            makePrintLineTab3a(sw, SummaryTitleDescription, SummaryTitleAnzahl, SummaryTitleSumme);
            makePrintLineSeparator(sw);
            // For artNo 595, 5952 and 597 the total line uses the SRZ variant of the caption. All
            // other values use the plain one.
            if (response.artNo == 595 || response.artNo == 5952 || response.artNo == 597)
            {
                makePrintLineTab3a(sw, HeadlineAllSRZ, response.numberTotal.ToString(), response.sumTotal.ToString() + " EUR");
            }
            else
            {
                makePrintLineTab3a(sw, HeadlineAll, response.numberTotal.ToString(), response.sumTotal.ToString() + " EUR");
            }

            // Categories with a zero count are left out, so the table can be as short as the total
            // line.
            if (response.numberCloseMatch > 0)
            {
                makePrintLineTab3a(sw, HeadlineCloseMatch, response.numberCloseMatch.ToString(), response.sumCloseMatch.ToString() + " EUR");
            }
            if (response.numberNoMatch > 0)
            {
                makePrintLineTab3a(sw, HeadlineNoMatch, response.numberNoMatch.ToString(), response.sumNoMatch.ToString() + " EUR");
            }
            if (response.numberNotAppl > 0)
            {
                makePrintLineTab3a(sw, HeadlineNotAppl, response.numberNotAppl.ToString(), response.sumNotAppl.ToString() + " EUR");
            }
            makePrintLineSpace(sw);
            makePrintLineSeparator(sw);
        }

        /// <summary>
        /// Writes one block per non-empty category. Its heading carries one, two or three asterisks
        /// as a footnote marker.
        /// </summary>
        private static void printMatchResponses(StreamWriter sw, VoPResponse response)
        {
            makePrintLineSpace(sw);

            if (response.numberCloseMatch > 0)
            {
                makePrintLineBoldCenter(sw, HeadlineCloseMatch + "*");
                printMatchItems(sw, response.closeMatchList, Type.CloseMatch);
                makePrintLineSeparator(sw);
            }
            if (response.numberNoMatch > 0)
            {
                makePrintLineBoldCenter(sw, HeadlineNoMatch + "**");
                printMatchItems(sw, response.noMatchList, Type.NoMatch);
                makePrintLineSpace(sw);
                makePrintLineSeparator(sw);
            }
            if (response.numberNotAppl > 0)
            {
                makePrintLineBoldCenter(sw, HeadlineNotAppl + "***");
                printMatchItems(sw, response.notApplList, Type.NotApplicable);
                makePrintLineSpace(sw);
                makePrintLineSeparator(sw);
            }
        }

        /// <summary>
        /// Uses the same category order and marker counts as printMatchResponses, so each footnote
        /// matches its heading.
        /// </summary>
        private static void printLegalNotices(StreamWriter sw, VoPResponse response)
        {
            if (response.numberCloseMatch > 0)
            {
                printLegalNotice(sw, response, "*)  " + HeadlineCloseMatch, Type.CloseMatch);
            }
            if (response.numberNoMatch > 0)
            {
                printLegalNotice(sw, response, "**)  " + HeadlineNoMatch, Type.NoMatch);
            }
            if (response.numberNotAppl > 0)
            {
                printLegalNotice(sw, response, "***)  " + HeadlineNotAppl, Type.NotApplicable);
            }
        }

        /// <summary>
        /// Prints the heading and then the legal_notice entries whose text starts with the code for
        /// the given type. Opt-out headings are bold; the others are plain lines.
        /// </summary>
        private static void printLegalNotice(StreamWriter sw, VoPResponse response, string headline, Type type)
        {
            makePrintLineSpace(sw);
            if (Type.OptOut.Equals(type))
            {
                makePrintLineBoldCenter(sw, headline);
            }
            else
            {
                makePrintLine(sw, headline);
            }
            // Notices are matched to the type by prefix, so one legal_notice list can hold the
            // texts for every category.
            var filter = VopMatch.Code(type);
            Log.Trace("printLegalNotice: filter match type=" + filter);
            if (response.legal_notice != null)
            {
                foreach (var item in response.legal_notice)
                {
                    Log.Trace("legal_notice=" + item);
                }
                // Substring(5) drops the first five characters of each selected entry before
                // printing. The query is lazy, so it is evaluated again on every foreach below.
                var filtered = response.legal_notice.Where(x => x.StartsWith(filter)).Select(s => s.Substring(5));
                if (filtered != null)
                {
                    foreach (var item in filtered)
                    {
                        Log.Trace("filtered=" + item);
                    }
                    // If any selected entry contains '<', all selected entries are joined into one
                    // string and converted together. Otherwise each entry is printed as its own
                    // line.
                    var isHtmlStructed = filtered.Where(x => x.Contains("<")).Any();
                    if (isHtmlStructed)
                    {
                        Log.Trace("isHtmlStructed");
                        filtered = RichTextBoxBehavior.ConvertHtmlToStrings(string.Concat(filtered));
                    }
                    // makePrintLine wraps entries of 100 characters or more at word boundaries.
                    foreach (var text in filtered)
                    {
                        Log.Trace("text=" + text);
                        makePrintLine(sw, text);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the IBAN/name/amount table for one category. A null list leaves only the column
        /// headings and the separator.
        /// </summary>
        private static void printMatchItems(StreamWriter sw, List<VoPMatchTxInfo> list, Type type)
        {
            makePrintLineTab3(sw, MatchTitleIban, MatchTitleName, MatchTitleBetrag);
            makePrintLineSeparator(sw);
            Log.Trace("printMatchItems: list is " + (list == null ? "NULL" : "OK"));
            if (list != null)
            {
                foreach (var item in list)
                {
                    Log.Trace("printMatchItems: item is " + (item == null ? "NULL" : "OK"));
                    Log.Trace("printMatchItems: item.iban=" + item.iban);
                    Log.Trace("printMatchItems: item.creditor_name=" + (item.creditor_name ?? "NULL"));
                    Log.Trace(string.Format("printMatchItems: item.amout={0}", item.amount));
                    int maxLen = 80;
                    // An empty or null creditor name is printed as the fixed placeholder, so every
                    // item still gets a row.
                    string str = (string.IsNullOrEmpty(item.creditor_name)) ? "NICHT ERMITTELBAR" : item.creditor_name;
                    // Names are cut into 80-character pieces. Example: a 170-character name gives
                    // rows for characters 0–79, 80–159 and 160–169. Only the first row carries the
                    // IBAN and the amount.
                    for (int i = 0; i < str.Length; i += maxLen)
                    {
                        int nextLen = Math.Min(maxLen, str.Length - i); // Rest ist kleiner als maximum pro Zeile
                        string strPart = str.Substring(i, nextLen);
                        if (i == 0)
                        {
                            makePrintLineTab3(sw, item.iban, strPart, string.Format("{0} EUR", item.amount));
                        }
                        else
                        {
                            makePrintLineTab3(sw, " ", strPart, "  ");
                        }
                    }

                    // Only close matches add the verified name below the row, followed by an empty
                    // row.
                    if(Type.CloseMatch == type)
                    {
                        Log.Trace("printMatchItems: item.actual_name=" + (item.actual_name ?? "NULL"));
                        makePrintLineTab2b(sw, MatchTitleActualName, item.actual_name);
                        makePrintLineSpace(sw);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the name-update table. Entries with an Alias show IBAN and order name; entries
        /// without one add the error text as a third column. Every entry is then followed by its
        /// verified name and an empty row.
        /// </summary>
        private static void printNamesListItems(StreamWriter sw, List<VopName> list)
        {
            makePrintLineTab2(sw, MatchTitleIban, MatchTitleName);
            makePrintLineSeparator(sw);
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item.Alias != null)
                        makePrintLineTab2(sw, item.IBAN, item.OrderName);
                    else
                        makePrintLineTab3(sw, item.IBAN, item.OrderName, MatchTitleIbanError);

                    makePrintLineTab2b(sw, MatchTitleActualName, item.ActualName);
                    makePrintLineSpace(sw);
                }
            }
        }

        /// <summary>
        /// Separator rows carry no cells.
        /// </summary>
        private static void makePrintLineSeparator(StreamWriter sw)
        {
            sw.WriteLine("SEPARATOR|0|0");
        }

        /// <summary>
        /// An empty row line, used throughout as vertical spacing.
        /// </summary>
        private static void makePrintLineSpace(StreamWriter sw)
        {
            sw.WriteLine("PRINTROW|118|LEER");
        }

        /// <summary>
        /// Two left-aligned columns at x 2 and 32. A null text drops only that cell; the row header
        /// is always written.
        /// </summary>
        private static void makePrintLineTab2(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int x = 2;
            if (text1 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text1, x));
            x = x + 30; // 30 fix
            if (text2 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text2, x));
        }

        /// <summary>
        /// Same two columns as makePrintLineTab2, but the second text is bold and split into
        /// 80-character pieces. Each full piece of a longer text is followed by an empty row.
        /// Example: 170 characters gives 80, empty row, 80, empty row, 10. A text of exactly 80
        /// characters gets no empty row.
        /// </summary>
        private static void makePrintLineTab2b(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int x = 2;
            if (text1 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text1, x));
            x = x + 30; // 30 fix
            if (text2 != null)
            {
                int maxLen = 80;
                for (int i = 0; i < text2.Length; i += maxLen)
                {
                    int nextLen = Math.Min(maxLen, text2.Length - i); // Rest ist kleiner als maximum pro Zeile
                    string str = text2.Substring(i, nextLen);
                    sw.WriteLine(string.Format("{0}|Bold|10|118|Black|Left|{1}|", str, x));
                    if (nextLen == maxLen && text2.Length > maxLen)
                        makePrintLineSpace(sw);
                }
            }
        }

        /// <summary>
        /// Summary layout: a left column at x 2, then right-aligned count and sum cells at x 82 and
        /// 112.
        /// </summary>
        private static void makePrintLineTab3a(StreamWriter sw, string text1, string text2, string text3)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int x = 2;
            if (text1 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text1, x));
            x = x + 80; // 80 fix
            if (text2 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Right|{1}|", text2, x));
            x = x + 30; // 30 fix
            if (text3 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Right|{1}|", text3, x));
        }

        /// <summary>
        /// Match table layout: left columns at x 2 and 32, then the amount right-aligned at x 112.
        /// </summary>
        private static void makePrintLineTab3(StreamWriter sw, string text1, string text2, string text3)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int x = 2;
            if (text1 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text1, x));
            x = x + 30; // 30 fix
            if (text2 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text2, x));
            x = x + 80; // 80 fix
            if (text3 != null) sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Right|{1}|", text3, x));
        }

        /// <summary>
        /// Texts under 100 characters become a single row at x 2. Longer ones go through
        /// makePrintText for word wrapping. Null prints nothing.
        /// </summary>
        private static void makePrintLine(StreamWriter sw, string text)
        {
            if (text != null)
            {
                if (text.Length < 100)
                {
                    sw.WriteLine("PRINTROW|118|NORMAL");
                    sw.WriteLine(text + "|Regular|10|118|Black|Left|2|");
                }
                else
                {
                    makePrintText(sw, text);
                }
            }
        }

        /// <summary>
        /// Bold row with the text left-aligned at x 20, indented further than normal lines.
        /// </summary>
        private static void makePrintLineBoldCenter(StreamWriter sw, string text)
        {
            if (text != null)
            {
                sw.WriteLine("PRINTROW|118|BOLD");
                sw.WriteLine(text + "|Bold|10|118|Black|Left|20|");
            }
        }

        /// <summary>
        /// Word-wraps text into regular rows at x 2, splitting on single spaces and keeping each
        /// line at most 120 characters including the trailing space.
        /// </summary>
        private static void makePrintText(StreamWriter sw, string text)
        {
            if (text != null)
            {
                int linelen = 120;
                string[] collection = text.Split(' ');
                string oneline = "";
                foreach (string s in collection)
                {
                    // A line is flushed before the next word would push it over 120. Example: 115
                    // characters collected plus a 6-character word gives 121, so the 115 are
                    // written and the word starts a new line.
                    if ((oneline + s).Length > linelen)
                    {
                        sw.WriteLine("PRINTROW|118|NORMAL");
                        sw.WriteLine(oneline.Trim() + "|Regular|10|118|Black|Left|2|");
                        oneline = "";
                    }
                    oneline += s + " ";
                }
                // Writes the last partial line. Whitespace-only text produces no row.
                if (!string.IsNullOrWhiteSpace(oneline))
                {
                    sw.WriteLine("PRINTROW|118|NORMAL");
                    sw.WriteLine(oneline.Trim() + "|Regular|10|118|Black|Left|2|");
                }
            }
        }
    }
}
