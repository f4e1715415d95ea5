/*
 * Loads a .upc parameter file named by an ID from a directory read once from an INI setting, and
 * parses it into a FileUpd with header fields and one UpdKonto per account block. Before parsing,
 * every applicant account's number and BLZ are joined into a set, so each parsed account can be
 * flagged when the same pair exists locally. Each account line is followed by optional customer,
 * daily-limit and business-transaction lines, consumed in that order. A missing file yields a
 * message in HbciID instead of parsed data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IFileUpdService))]
    public class FileUpdService : Service, IFileUpdService
    {
        private readonly IApplicantAccountService applicantAccountService;
        /// <summary>
        /// Both fields are rebuilt on every GetUpd call, so they hold only the latest call's
        /// accounts.
        /// </summary>
        private readonly HashSet<string> ktoBlzList = new HashSet<string>();
        private IEnumerable<IApplicantAccount> accountList;
        /// <summary>
        /// The static initializer fills this field once per process. An exception during that read
        /// surfaces as a TypeInitializationException.
        /// </summary>
        private static string updDirectory = getUpdDirectory();

        public FileUpdService(  IApplicantAccountService applicantAccountService)
        {
          this.applicantAccountService = applicantAccountService;
        }


        public IFileUpd GetUpd( string updID)
        {
            var updFile = new FileUpd();
            updFile.Filename = Path.Combine(updDirectory, updID + ".upc");

            try
            {
                if (File.Exists(updFile.Filename))
                {
                    accountList = applicantAccountService.GetAll();
                    ktoBlzList.Clear();

                    foreach (var acc in accountList)
                    {
                        // The key is the account number followed directly by the BLZ. For example,
                        // "1234" and "50010000" give "123450010000", and the same concatenation is
                        // checked further down.
                        ktoBlzList.Add($"{acc.KtoNr}{acc.BLZ}");
                    }

                    updFile.Datum = File.GetLastWriteTime(updFile.Filename).ToString();

                    using (var sr = new StreamReader(updFile.Filename, Encoding.Default))
                    {
                        string line;

                        if ((line = sr.ReadLine()) != null)
                        {
                            // The header line must contain ", HBCI-Benutzerkennung "; if it does
                            // not, tmp[1] throws IndexOutOfRangeException, which the outer
                            // handler turns into a null result.
                            var tmp = line.Split(new string[] { ", HBCI-Benutzerkennung " }, StringSplitOptions.None);
                            updFile.Benutzerkennung = tmp[1];
                            // For example, "... (Version 3) für ABC, HBCI-Benutzerkennung U1"
                            // gives Benutzerkennung U1. The ") für " split then gives HbciID ABC,
                            // and the "(Version " split gives Version 3. A header without ") für "
                            // is split on " für " instead and gets Version 0.
                            tmp = tmp[0].Split(new string[] { ") für " }, StringSplitOptions.None);

                            if (tmp.Count() > 1)
                            {
                                updFile.HbciID = tmp[1];
                                tmp = tmp[0].Split(new string[] { "(Version " }, StringSplitOptions.None);
                                updFile.Version = tmp[1];
                            }
                            else
                            {
                                tmp = tmp[0].Split(new string[] { " für " }, StringSplitOptions.None);
                                updFile.HbciID = tmp[1];
                                updFile.Version = "0";
                            }

                            updFile.KontoList = new List<IUpdKonto>();

                            while ((line = sr.ReadLine()) != null)
                            {
                                if (line.Length > 0 && line.StartsWith("Konto "))
                                {
                                    IUpdKonto updKonto = new UpdKonto();

                                    try
                                    {
                                        // For example, "Konto 1234/50010000 Giro Plus" gives
                                        // number 1234, BLZ 50010000 and description "Giro Plus "
                                        // with a trailing space. If tmp[1] is not a single
                                        // number/BLZ pair, tmp[2] is tried and the description
                                        // starts at index 3. If neither is a pair, the line is
                                        // skipped.
                                        tmp = line.Split(new char[] { ' ' });
                                        var tmp2 = tmp[1].Split(new char[] { '/' });
                                        var idx = 2;
                                        if (tmp2.Length != 2 && tmp.Length >= 2)
                                        {
                                            tmp2 = tmp[2].Split(new char[] { '/' });
                                            idx = 3;
                                        }
                                        if (tmp2.Length != 2)
                                        {
                                            continue;
                                        }
                                        updKonto.KontoNummer = tmp2[0];
                                        updKonto.BLZ = tmp2[1];
                                        updKonto.KontoBezeichnung = "";
                                        for (int i = idx; i < tmp.Length; i++)
                                        {
                                            updKonto.KontoBezeichnung += (tmp[i]) + " ";
                                        }
                                        // This and the following early continues drop the account
                                        // when the file ends before its next line.
                                        if ((line = sr.ReadLine()) == null)
                                        {
                                            continue;
                                        }
                                        // The line after the account line is consumed even when it
                                        // lacks the Kunden ID prefix; in that case its content is
                                        // ignored.
                                        if (line.StartsWith("Kunden ID:"))
                                        {
                                            // The parts are peeled from the end: Kontoinhaber,
                                            // then Kontowährung, then Kunden ID, each set only
                                            // when its label is present.
                                            tmp = line.Split(new string[] { ", Kontoinhaber: " }, StringSplitOptions.None);
                                            if (tmp.Count() > 1)
                                            {
                                                updKonto.KontoInhaber = tmp[1];
                                            }
                                            tmp = tmp[0].Split(new string[] { ", Kontowährung: " }, StringSplitOptions.None);
                                            if (tmp.Count() > 1)
                                            {
                                                updKonto.KontoWaehrung = tmp[1];
                                            }
                                            tmp = tmp[0].Split(new string[] { "Kunden ID: " }, StringSplitOptions.None);
                                            if (tmp.Count() > 1)
                                            {
                                                updKonto.KundenID = tmp[1];
                                            }
                                        }
                                        if ((line = sr.ReadLine()) == null)
                                        {
                                            continue;
                                        }
                                        updKonto.Tageslimit = "";
                                        // Tageslimit is optional. Another line is read only when
                                        // it is present, so the business-transaction heading may
                                        // sit on either line.
                                        if (line.StartsWith("Tageslimit"))
                                        {
                                            tmp = line.Split(new string[] { "limit von " }, StringSplitOptions.None);
                                            updKonto.Tageslimit = tmp[1];
                                            if ((line = sr.ReadLine()) == null)
                                            {
                                                continue;
                                            }
                                        }
                                        // GvList is assigned only when this heading follows. Its
                                        // entries run until a blank line or the end of the file.
                                        if (line.StartsWith("Ausführbare Geschäftsvorfälle:"))
                                        {
                                            updKonto.GvList = new List<IUpdGv>();
                                            while ((line = sr.ReadLine()) != null && line.Length > 0)
                                            {
                                                IUpdGv updGv = new UpdGv();

                                                tmp = line.Split(new char[] { ':' });
                                                updGv.Bezeichnung = tmp[0];
                                                updGv.Unterschriften = 0;
                                                // The text after the first colon sets the signature
                                                // count: "eine" gives 1, otherwise "2" gives 2, and
                                                // anything else gives 0. A line without a colon
                                                // throws and is handled by the catch below.
                                                if (tmp[1].Contains("eine"))
                                                {
                                                    updGv.Unterschriften = 1;
                                                }
                                                else if (tmp[1].Contains("2"))
                                                {
                                                    updGv.Unterschriften = 2;
                                                }
                                                updKonto.GvList.Add(updGv);
                                            }
                                        }

                                        updKonto.ExistAsProficashAccount = ktoBlzList.Contains(string.Concat( updKonto.KontoNummer,  updKonto.BLZ));

                                        updFile.KontoList.Add(updKonto);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any parse error in the block is logged and the account
                                        // is still added, using the current line as its
                                        // description, which may be a later line of the block.
                                        Log.Error(string.Concat("Konto kann nicht korrekt angezeigt werden: ",
                                          updID, ".upc\n",  line, "\nPaser Error: ",  ex));

                                        updKonto.KontoBezeichnung = line;
                                        updKonto.ExistAsProficashAccount = false;
                                        updFile.KontoList.Add(updKonto);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    updFile.HbciID = "Zu diesem Kreditinstitut sind noch keine HBCI-Bankparameter vorhanden.";
                }
            }
            catch
            (Exception ex) when (ex is IOException || ex is IndexOutOfRangeException)
            {
                // An I/O failure or an unreadable header returns null rather than a partial result,
                // so callers must handle null.
                return null;
            }

            return updFile;
        }

        private static string getUpdDirectory()
        {
            // The native call fills a 512-byte buffer, and TrimEnd strips the NUL padding left
            // after UTF-8 decoding.
            byte[] data = new byte[512];
            byte[] section = Encoding.UTF8.GetBytes("INI");
            byte[] varname = Encoding.UTF8.GetBytes("daten");

            var CDatabaseNative = new DatabaseNative.CDatabaseNative();
            CDatabaseNative.ReadStringFromINI(0, section, varname, data, 512);

            CDatabaseNative.CloseDataBase();

            return Encoding.UTF8.GetString(data).TrimEnd('\0');
        }
    }
}
