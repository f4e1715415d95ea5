/*
 * Writes a SEPA-Begleitzettel for a request-to-pay file as pipe-delimited layout records, one
 * helper call per row, into a file in the configured DATEN folder, then wraps that file in a
 * Document. CreateDocument calls the private row writers top to bottom, so the order of calls is
 * the order of rows on the sheet. The file is deleted before the method returns.
 */
using System;
using System.IO;
using Caliburn.Micro;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Print;
using static ProfiCash.ViewModels.JobCreationRequestToPayViewModel;
using ProfiCash.ViewModels.Print;

namespace ProfiCash.Helpers
{
    public static class BegleitzettelHelper
    {
        /// <summary>
        /// The number parameter becomes part of both the file extension and the title, so two
        /// sheets for the same job need different numbers or the second overwrites the first.
        /// </summary>
        public static IDocument CreateDocument(SepaRtpFileInfo separtp, int number)
        {
            var datenPfad = IoC.Get<IConfigurationService>().GetValue<string>("DATEN", "INI", ConfigFile.CURRENT);
            var fileNumber = number;
            // Example: JobDatei "JOB1" with number 3 gives "JOB1.BZ3" in the DATEN folder, and
            // FileMode.Create overwrites an existing file of that name.
            var fileName = Path.Combine(datenPfad, separtp.JobDatei + string.Format(".BZ{0}", fileNumber));

            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var sw = new StreamWriter(fs))
            {
                // makePrintLineSpace writes a PRINTROW record with no text record after it; pairs
                // of these separate the entries below.
                makePrintLineSpace(sw);
                makePrintLineSpace(sw);
                makePrintLineBoldCenter(sw, "SEPA-Begleitzettel für EBICS");
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Zahlungsart", "Zahlungsanforderung");
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Datei-ID", separtp.MsgID);
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Erstellungsdatum und -zeit", separtp.MsgDate);
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Auftraggeber", separtp.Name);
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Sammlerreferenz", separtp.MsgID);
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "BIC", separtp.Bic);
                makePrintLineSpace(sw);
                // Only the IBAN is reformatted, by ConvertToIbanFormat; the other values are
                // written as they come.
                makePrintLineTab2Right(sw, "IBAN", RequestToPayFileHelper.ConvertToIbanFormat(separtp.Iban));
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Anzahl der Zahlungssätze", separtp.NbOfTxsl.ToString());
                makePrintLineSpace(sw);
                makePrintLineTab2Right(sw, "Betrag (EUR)", separtp.CtrlSum);
                makePrintLineSpace(sw);
                makePrintLineSpace(sw);
                makePrintLineSpace(sw);
                makePrintLineSpace(sw);
                // The left text is a run of underscores followed by today's date as dd.MM.yyyy,
                // and the next row puts the captions under both lines.
                makePrintLineTab2Right(sw, string.Format("________________________{0:dd.MM.yyyy}", DateTime.Now),
                    "________________________________________________");
                makePrintLineTab2Right(sw, "Ort", "Stempel und Unterschrift");

                makePrintLineSpace(sw);
            }

            var desc = string.Format("Begleitzettel {0} Zahlungsanforderung", fileNumber);
            var title = string.Format("SEPA-Begleitzettel Nr. {0} (Job Nr. {1})", fileNumber, separtp.JobNr);

            // Sheet 3 of job 17 gives the title "SEPA-Begleitzettel Nr. 3 (Job Nr. 17)".
            var doc = new Document(fileName, title);
            doc.DocumentTitle = title;

            // After this, the path handed to the Document no longer exists on disk.
            File.Delete(fileName);
            return doc;
        }


        private static void makePrintLineSeparator(StreamWriter sw)
        {
            sw.WriteLine("SEPARATOR|0|0");
        }

        private static void makePrintLineSpace(StreamWriter sw)
        {
            sw.WriteLine("PRINTROW|118|LEER");
        }

        /// <summary>
        /// Same layout as makePrintLineTab2Right, except the second text is left-aligned at column
        /// 32.
        /// </summary>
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

        /// <summary>
        /// text1 goes left-aligned at column 2 and text2 right-aligned at column 62 (2 + 60); a
        /// null text skips its record, so the row may carry one text or none.
        /// </summary>
        private static void makePrintLineTab2Right(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");

            var column = 2;
            if (text1 != null)
                sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Left|{1}|", text1, column));

            column += 60;

            if (text2 != null)
                sw.WriteLine(string.Format("{0}|Regular|10|118|Black|Right|{1}|", text2, column));
        }

        private static void makePrintLine(StreamWriter sw, string text)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            sw.WriteLine(text + "|Regular|10|118|Black|Left|2|");
        }

        /// <summary>
        /// Unlike the other rows, the single text starts at column 20 instead of 2.
        /// </summary>
        private static void makePrintLineBoldCenter(StreamWriter sw, string text)
        {
            sw.WriteLine("PRINTROW|118|BOLD");
            sw.WriteLine(text + "|Bold|10|118|Black|Left|20|");
        }
    }
}
