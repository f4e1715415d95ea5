/*
 * Matches a single account alias's open payment requests against its booked turnovers, then prints
 * a paid request beside its turnover. ProcessRtpTurnoverMatching scans each open order's turnovers
 * for the payer IBAN and end-to-end reference. It checks the amount or asks the user, then marks
 * the order paid and stores the turnover's booking date and number on it. CreateRtpTurnoverList
 * reads those two stored values to reload that turnover. It writes both records as pipe-delimited
 * print rows to a temporary file through the makePrintLine helpers and wraps the file in an
 * IDocument.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Print;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace ProfiCash.Helpers
{
    public static class RequestToPayTurnoverHelper
    {
        /// <summary>
        /// Earliest point from which turnovers are searched for any order, whatever the order's own
        /// creation date.
        /// </summary>
        private static readonly DateTime RTPSTARTDATE = new DateTime(2025, 1, 1, 0, 0, 0);

        /// <summary>
        /// Resolves the job by primary key and runs the alias-based matching on that job's alias,
        /// returning its result unchanged.
        /// </summary>
        public static List<string> ProcessRtpTurnoverMatching(int jobnr)
        {
            // Find Job by jobnr
            IJobsService jobsService = IoC.Get<IJobsService>();
            var job = jobsService.GetByPK(jobnr);
            return ProcessRtpTurnoverMatching(job.Alias);
        }

        /// <summary>
        /// Returns the order ids linked in this run, an empty list when open orders exist but none
        /// could be linked, and null when the alias has no open orders; a summary box is shown only
        /// when open orders exist.
        /// </summary>
        public static List<string> ProcessRtpTurnoverMatching(string alias)
        {

            // Get all open Zahlungsanofrderungen by alias
            // Get all Transactions by alias
            // Find no assigned Ende zu Ende Referenz in Transactions with total == Betrag (euro)
            // Reset Status of Zlungsanforderung to "paid", set booking number to Trannsaction field
            // Remove from open list and listen vor print

            IRequestToPayService _requestToPayService = IoC.Get<IRequestToPayService>();
            ITransactionVolumeService _transactionVolumeService = IoC.Get<ITransactionVolumeService>();

            foreach (var x in _requestToPayService.GetAll())
            {
                var y = x.AAlias.Equals(alias);
                var z = x.Status.HasStatusCanBePaid();
            }

            // get open orders by alias
            var orders = _requestToPayService.GetAll().Where(x => x.AAlias.Equals(alias) && x.Status.HasStatusCanBePaid());
            foreach (var x in orders)
            {
            }

            int ordersTotal = 0;
            int ordersBooked = 0;

            // build returnlist of booked orders
            List<string> rtpbookedlist = new();

            foreach (var order in orders)
            {
                ordersTotal++;
                // The search starts at the later of the two dates: an order created before
                // RTPSTARTDATE searches from RTPSTARTDATE, one created after it searches from its
                // own ErstDatum.
                DateTime startDate = order.ErstDatum > RTPSTARTDATE ? order.ErstDatum : RTPSTARTDATE;

                var turnovers = _transactionVolumeService.getTurnovers(alias, startDate, true);

                foreach (var turnover in turnovers)
                {
                    // Only turnovers whose AKTO equals the order's payer IBAN (ZIBAN) are
                    // candidates; string.Equals is ordinal and case-sensitive, so differently
                    // spaced or cased IBANs do not match.
                    if (turnover.AKTO.Equals(order.ZIBAN))
                    {
                        // check endetoendreference
                        bool foundref = false;
                        if (!string.IsNullOrEmpty(turnover.Ref_E2E))
                        {
                            // The turnover's end-to-end field only has to contain the order's
                            // reference, so a reference embedded in a longer value also counts.
                            foundref = turnover.Ref_E2E.Contains(order.E2e_ref);
                        }

                        if (!foundref && !string.IsNullOrEmpty(turnover.Zweck1))
                        {
                            string checkzweck = turnover.Zweck1 + turnover.Zweck2 + turnover.Zweck3 + turnover.Zweck4 + turnover.Zweck5 + turnover.Zweck6 + turnover.Zweck7 + turnover.Zweck8;
                            foundref = checkzweck.Contains(order.E2e_ref);
                        }

                        if (foundref)
                        {
                            // check betrag
                            if (turnover.Betrag.ToString("n2").Equals(order.Betrag.ToString("n2")))
                            {
                                foundref = true;
                            }
                            else
                            {
                                // Reference found but amount differs: the user decides in a Yes/No
                                // box preselected to Yes; No leaves the order open and the scan
                                // moves on to the next turnover.
                                MessageBoxResult messageBoxResult = IoC.Get<IMainWindowViewModel>().ShowMessageBox
                                    ("Es wurde eine Zahlung mit passende Ende-zu-Ende-Referenz in den Umsätzen gefunden.\n" +
                                     "Jedoch stimmt der Betrag nicht überein.\n\n" +
                                     $"Zahlungsanforderung für:\nName: {order.ZAlias} / IBAN: {order.ZIBAN}\nEnde-zu-Ende-Referenz: {order.E2e_ref}\n" +
                                     $"Angeforderter Betrag: {order.Betrag.ToString("n2")} {order.WKZ}\n" +
                                     $"Gezahlter Betrag: {turnover.Betrag.ToString("n2")} {turnover.WKZ}\n\n" +
                                     "Soll die Zahlung hiermit verknüpft werden?",
                                    "Suche der Zahlungsanforderung in Umsätzen",
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes);

                                foundref = (messageBoxResult == MessageBoxResult.Yes);
                            }

                            if (foundref)
                            {
                                ordersBooked++;
                                // upadate order with booking infos
                                order.UpdateDatum = turnover.BuDat;
                                order.UpdateZeit = string.Empty;
                                order.TurnoverNumber = turnover.lfdnr;
                                order.Status = RequestToPayStatus.PAID.ToString();
                                _requestToPayService.Update(order);
                                // save successfull order
                                rtpbookedlist.Add(order.OrderId);

                                // Ends the turnover scan at the first accepted turnover, so each
                                // order is linked to at most one turnover per run.
                                break; // for foreach turnover
                            }
                        }
                    }
                }
            }

            // if there are open Zahlungsanforderungen show messagebox
            if (ordersTotal > 0)
            {
                string message = string.Empty;
                if (ordersBooked > 0)
                {
                    // With a single open order the linked count is necessarily 1 here. Example: 5
                    // open orders of which 2 were linked gives "2 von 5 ...".
                    message = ordersTotal == 1 ? "Eine offene Zahlungsanforderung konnte einem Umsatz zugeordnet werden."
                        : $"{ordersBooked} von {ordersTotal} offenen Zahlungsanforderungen konnten einem Umsatz zugeordnet werden.";
                }
                else
                {
                    message = ordersTotal == 1 ? "Es besteht noch eine offene Zahlungsanforderung." : $"Es bestehen noch {ordersTotal} offene Zahlungsanforderungen.";
                }
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxOk(message);
                return rtpbookedlist;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a printable document for one order linked earlier by ProcessRtpTurnoverMatching;
        /// its turnover is loaded by the order's alias and the booking date and number stored on it
        /// during matching.
        /// </summary>
        public static IDocument CreateRtpTurnoverList(string orderId)
        {
            IRequestToPayService _requestToPayService = IoC.Get<IRequestToPayService>();
            var order = _requestToPayService.getOrderById(orderId);

            ITransactionVolumeService _transactionVolumeService = IoC.Get<ITransactionVolumeService>();
            var turnover = _transactionVolumeService.GetByPK(order.AAlias,order.UpdateDatum,order.TurnoverNumber,0);

            IConfigurationService _configurationService = IoC.Get<IConfigurationService>();
            string tempPath = _configurationService.GetValue<string>("DATEN");
            // The temporary file is the order id with a .$$$ extension in the directory configured
            // as DATEN; FileMode.Create overwrites a leftover file of that name.
            string tempFile = Path.Combine(tempPath, orderId + ".$$$");

            using (FileStream fileStream = new(tempFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (StreamWriter sw = new(fileStream))
                {
                    // Every row is a PRINTROW line with width 118 and a kind (LEER, NORMAL, BOLD),
                    // followed by one line per cell: text, style, size, width, colour, alignment,
                    // column.
                    makePrintLineSpace(sw);
                    makePrintLineBold(sw, "                              Bezahlte Zahlungsanforderung und Umsatzinformation");
                    makePrintLineSpace(sw);

                    makePrintLineBold(sw, "Zahlungsanforderung");
                    makePrintLineSeparator(sw);

                    // Names longer than 38 characters are cut to 35 plus "...", so a 50-character
                    // name prints as 38 characters.
                    string auftraggeber = order.AAlias.Length > 38 ? order.AAlias.Substring(0, 35) + "..." : order.AAlias;
                    string zahler = order.ZAlias.Length > 38 ? order.ZAlias.Substring(0, 35) + "..." : order.ZAlias;

                    makePrintLineTab2(sw, "Auftraggeber:", auftraggeber);
                    makePrintLineTab4(sw, "Zahler:", zahler, "IBAN:", order.ZIBAN);
                    makePrintLineTab2(sw, "Ende zu Ende Referenz:", order.E2e_ref);

                    makePrintLineTab2(sw, "Verwendungszweck:", order.Zweck1);
                    if (!string.IsNullOrEmpty(order.Zweck2)) makePrintLineTab2(sw, " ", order.Zweck2);
                    if (!string.IsNullOrEmpty(order.Zweck3)) makePrintLineTab2(sw, " ", order.Zweck3);
                    if (!string.IsNullOrEmpty(order.Zweck4)) makePrintLineTab2(sw, " ", order.Zweck4);

                    // Invoice name and file rows are printed only when an invoice name is set,
                    // with right-aligned values.
                    if (!string.IsNullOrEmpty(order.Belegname))
                    {
                        makePrintLineTab2R(sw, "Rechnung:", order.Belegname ?? "");
                        makePrintLineTab2R(sw, "Datei:", order.Belegpath ?? "");
                    }

                    makePrintLineTab2(sw, "Ablaufdatum:", order.Abldat.ToShortDateString() ?? "");
                    makePrintLineTab2(sw, "Zahldatum:", order.Zahldat.ToShortDateString() ?? "");
                    makePrintLineTab2(sw, "Letzter Status:", order.UpdateDatum.ToShortDateString() + " / " + order.Status);
                    makePrintLineTab2R(sw, "Betrag:", order.Betrag.ToString("N2") + " " + order.WKZ);
                    makePrintLineSpace(sw);
                    makePrintLineSpace(sw);

                    makePrintLineBold(sw, "Umsatzinformation");
                    makePrintLineSeparator(sw);

                    makePrintLineTab2(sw, "Kontobezeichnung:", turnover.Alias ?? "");
                    makePrintLineTab4(sw, "Name:", turnover.Name ?? "", "IBAN:", turnover.AKTO ?? "");
                    makePrintLineTab2(sw, "Ende zu Ende Referenz:", turnover.Ref_E2E ?? "");

                    // All fourteen turnover purpose fields are joined into one string and wrapped
                    // by makePrintLineTab2w rather than printed field by field.
                    string zweck = turnover.Zweck1 + turnover.Zweck2 + turnover.Zweck3 + turnover.Zweck4 +
                                    turnover.Zweck5 + turnover.Zweck6 + turnover.Zweck7 + turnover.Zweck8 +
                                    turnover.Zweck9 + turnover.Zweck10 + turnover.Zweck11 + turnover.Zweck12 +
                                    turnover.Zweck13 + turnover.Zweck14;

                    makePrintLineTab2w(sw, "Verwendungszweck:", zweck);
                    makePrintLineTab2(sw, "Buchungstag:", turnover.BuDat.ToShortDateString() ?? "");
                    makePrintLineTab2R(sw, "Betrag:", turnover.Betrag.ToString("N2") + " " + turnover.WKZ);
                    makePrintLineSpace(sw);
                }
            }

            string documentId = "Zahlungsanforderung/Umsatz";
            string documentTitle = $"Zahlungsanforderung/Umsatz vom {turnover.BuDat.ToShortDateString()} {order.E2e_ref} {order.Betrag.ToString("N2")} EUR";

            IDocument doc = new Document(tempFile, documentTitle);
            doc.DocumentTitle = documentTitle;
            doc.IsDirectPrint = false;
            // The temporary file is removed once the Document has been constructed from its path.
            File.Delete(tempFile);
            return doc;
        }

        private static void makePrintLineSeparator(StreamWriter sw)
        {
            sw.WriteLine($@"SEPARATOR|0|0");
        }

        private static void makePrintLineSpace(StreamWriter sw)
        {
            sw.WriteLine($@"PRINTROW|118|LEER");
        }

        /// <summary>
        /// Two-cell row: bold label at column 2, regular value at column 32; a null text writes no
        /// cell.
        /// </summary>
        private static void makePrintLineTab2(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine($@"PRINTROW|118|NORMAL");
            int tabpos = 2;
            if (text1 != null) sw.WriteLine($@"{text1}|Bold|10|118|Black|Left|{tabpos}|");
            tabpos = tabpos + 30;
            if (text2 != null) sw.WriteLine($@"{text2}|Regular|10|118|Black|Left|{tabpos}|");
        }

        private static void makePrintLineBold(StreamWriter sw, string text)
        {
            sw.WriteLine($@"PRINTROW|118|BOLD");
            sw.WriteLine(text + @"|Bold|10|118|Black|Left|2|");
        }

        /// <summary>
        /// Like makePrintLineTab2, but the value is bold and right-aligned at column 118, the row
        /// width, which suits amounts.
        /// </summary>
        private static void makePrintLineTab2R(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine($@"PRINTROW|118|NORMAL");
            int tabpos = 2;
            if (text1 != null) sw.WriteLine($@"{text1}|Bold|10|118|Black|Left|{tabpos}|");
            tabpos = 118;
            if (text2 != null) sw.WriteLine($@"{text2}|Bold|10|118|Black|Right|{tabpos}|");
        }

        /// <summary>
        /// Four cells at columns 2, 32, 62 and 72: label, value, label, value; only 10 columns
        /// separate the second label from its value.
        /// </summary>
        private static void makePrintLineTab4(StreamWriter sw, string text1, string text2, string text3, string text4)
        {
            sw.WriteLine($@"PRINTROW|118|NORMAL");
            int tabpos = 2;
            if (text1 != null) sw.WriteLine($@"{text1}|Bold|10|118|Black|Left|{tabpos}|");
            tabpos = tabpos + 30;
            if (text2 != null) sw.WriteLine($@"{text2}|Regular|10|118|Black|Left|{tabpos}|");
            tabpos = tabpos + 30;
            if (text3 != null) sw.WriteLine($@"{text3}|Bold|10|118|Black|Left|{tabpos}|");
            tabpos = tabpos + 10;
            if (text4 != null) sw.WriteLine($@"{text4}|Regular|10|118|Black|Left|{tabpos}|");
        }

        private static int TABPOSEND = 118;
        /// <summary>
        /// Splits a long value into chunks of at most 118 - (2 + 32) = 84 characters. Example: 200
        /// characters give chunks of 84, 84 and 32. After each chunk a new NORMAL row with a blank
        /// label cell starts, so one such row follows the last chunk. A null or empty value prints
        /// only the label row.
        /// </summary>
        private static void makePrintLineTab2w(StreamWriter sw, string text1, string text2)
        {
            int tabpos1 = 2;
            int tabpos2 = 32;
            sw.WriteLine($@"PRINTROW|118|NORMAL");
            if (text1 != null) sw.WriteLine($@"{text1}|Bold|10|118|Black|Left|{tabpos1}|");

            if (text2 == null)
            {
                return;
            }
            int anzahlzeichen = TABPOSEND - (tabpos1 + tabpos2);
            int textpos = 0;
            while (textpos < text2.Length)
            {
                anzahlzeichen = Math.Min(anzahlzeichen, text2.Length - textpos);
                sw.WriteLine($@"{text2.Substring(textpos, anzahlzeichen)}|Regular|10|{TABPOSEND}|Black|Left|{tabpos2}|");
                sw.WriteLine($@"PRINTROW|{TABPOSEND}|NORMAL");
                sw.WriteLine($@"      |Bold|10|{TABPOSEND}|Black|Left|{tabpos1}|");
                textpos = textpos + anzahlzeichen;
            }
        }


    }
}
