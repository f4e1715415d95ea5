/*
 * Reads the bank parameter text file for a bank code and parses it into an IFileBpd. The directory
 * is read once, from a native INI lookup, when the type is initialized. GetBpd then reads the file
 * line by line: a first line with version, bank name and code, header lines with HBCI version,
 * addresses, security procedure and PIN/TAN flag, and after those the business transactions.
 * Top-level transactions go into GvList. They also go into BpdGvList together with their indented
 * detail lines, forming a tree in which ParentID is either 0 or the ID of an earlier entry. A
 * missing file gives a result carrying only a message, and a read or parse failure gives null.
 */
using System;
using System.IO;

using DatabaseNative;

using ProfiCash.Common.Attributes;
using ProfiCash.Models;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using System.Collections.Generic;
using System.Text;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IFileBpdService))]
    public class FileBpdService : Service, IFileBpdService
    {
        /// <summary>
        /// Initialized once, when the type is first used. If the native read throws, the type
        /// initializer fails and the class cannot be used afterwards.
        /// </summary>
        static private string bpdDirectory = getBpdDirectory();
        public IFileBpd GetBpd(int blz)
        {
            IFileBpd result = new FileBpd();
            // Example: blz 12345678 gives <directory>/12345678.bpc. No padding is applied, so the
            // file name is the plain decimal form of the int.
            result.Filename = Path.Combine(bpdDirectory, $"{blz}.bpc");
            // Only IOException and IndexOutOfRangeException are caught. Others, such as
            // UnauthorizedAccessException, which does not derive from IOException, reach the
            // caller.
            try
            {
                if (System.IO.File.Exists(result.Filename))
                {
                    // The lists are created only when the file exists; the message-only result
                    // does not set them here.
                    result.GvList = new List<string>();
                    result.BpdGvList = new List<IBpdGv>();
                    // id numbers every BpdGv entry from 1 in file order. idx keeps the ID of the
                    // current top-level transaction, which is the parent of its indented lines.
                    int idx = 0;
                    int id = 0;
                    // Datum
                    result.Datum = System.IO.File.GetLastWriteTime(result.Filename).ToString();
                    using (StreamReader sr = new StreamReader(result.Filename, Encoding.Default))
                    {
                        string line;
                        if ((line = sr.ReadLine()) != null)
                        {
                            // The header line must contain ", BLZ "; otherwise word[1] throws
                            // IndexOutOfRangeException, which the outer handler turns into a null
                            // result.
                            string[] word = line.Split(new string[] { ", BLZ " }, StringSplitOptions.None);
                            result.BLZ = word[1];
                            // Example: "Bankparameter (Version 5) für Bank X, BLZ 12345678" gives
                            // BLZ 12345678, Name "Bank X" and Version 5. Without ") für ", the
                            // name is taken after " für " and Version is 0.
                            word = word[0].Split(new string[] { ") für " }, StringSplitOptions.None);
                            if (word.Length > 1)
                            {
                                result.Name = word[1];
                                word = word[0].Split(new string[] { "(Version " }, StringSplitOptions.None);
                                // If "(Version " is absent, word[1] throws and the whole result
                                // becomes null.
                                result.Version = word[1];
                            }
                            else
                            {
                                word = word[0].Split(new string[] { " für " }, StringSplitOptions.None);
                                // A first line without " für " also ends parsing with a null
                                // result.
                                result.Name = word[1];
                                result.Version = "0";
                            }
                            bool b = true;
                            // Header section: ends after the PIN/TAN marker or the first
                            // unrecognised non-empty line, which is taken as the first business
                            // transaction. No further line is read here once b is false.
                            while (b && (line = sr.ReadLine()) != null)
                            {
                                // Takes the text after "Versionen: " or, failing that, after
                                // "Version ". A line with neither stores an empty string instead
                                // of failing.
                                if (line.StartsWith("Unterstützte HBCI Version"))
                                {
                                    word = line.Split(new string[] { "Versionen: " }, StringSplitOptions.None);
                                    if (word.Length > 1)
                                    {
                                        result.HbciVersion = word[1];
                                    }
                                    else
                                    {
                                        word = line.Split(new string[] { "Version " }, StringSplitOptions.None);
                                        if (word.Length > 1)
                                        {
                                            result.HbciVersion = word[1];
                                        }
                                        else
                                        {
                                            result.HbciVersion = "";
                                        }
                                    }
                                }
                                else if (line.Contains("(HTTPS) Protokoll"))
                                {
                                    // Same fallback for the address: the text after "Adresse: ",
                                    // otherwise after "Adresse ", otherwise an empty string.
                                    word = line.Split(new string[] { "Adresse: " }, StringSplitOptions.None);
                                    if (word.Length > 1)
                                    {
                                        result.PinTanAdresse = word[1];
                                    }
                                    else
                                    {
                                        word = line.Split(new string[] { "Adresse " }, StringSplitOptions.None);
                                        if (word.Length > 1)
                                        {
                                            result.PinTanAdresse = word[1];
                                        }
                                        else
                                        {
                                            result.PinTanAdresse = "";
                                        }
                                    }
                                }
                                else if (line.Contains("IP Protokoll"))
                                {
                                    // Reached only by lines without "(HTTPS) Protokoll", so a line
                                    // with both markers is stored as the PIN/TAN address.
                                    word = line.Split(new string[] { "Adresse: " }, StringSplitOptions.None);
                                    if (word.Length > 1)
                                    {
                                        result.HbciAdresse = word[1];
                                    }
                                    else
                                    {
                                        word = line.Split(new string[] { "Adresse " }, StringSplitOptions.None);
                                        if (word.Length > 1)
                                        {
                                            result.HbciAdresse = word[1];
                                        }
                                        else
                                        {
                                            result.HbciAdresse = "";
                                        }
                                    }
                                }
                                else if (line.Contains("Sicherheitsverfahren"))
                                {
                                    // This value has no fallback: a line that mentions
                                    // Sicherheitsverfahren without ": " ends parsing with a null
                                    // result.
                                    word = line.Split(new string[] { "Sicherheitsverfahren: " }, StringSplitOptions.None);
                                    result.Sicherheitsverfahren = word[1];
                                }
                                else if (line.Replace(" ", "").Contains("PIN/TAN-Verfahrenmöglich"))
                                {
                                    // Spaces are removed before matching, so the marker is found
                                    // however it is spaced.
                                    result.PinTanPossible = true;
                                    b = false;
                                }
                                else if (line.Length > 0)
                                {
                                    // id is still 0 here, so this first transaction always gets ID
                                    // 1 and ParentID 0.
                                    b = false;
                                    result.GvList.Add(line);
                                    id++;
                                    idx = id;

                                    IBpdGv bpdGv = new BpdGv();
                                    bpdGv.ID = id;
                                    bpdGv.ParentID = 0;
                                    bpdGv.Info = line;
                                    result.BpdGvList.Add(bpdGv);
                                }
                            }
                            // lastpara holds the ID of the latest SEPA format heading. It starts
                            // at 0, so dashed lines that come before any heading get ParentID 0.
                            int lastpara = 0;
                            while ((line = sr.ReadLine()) != null)
                            {
                                if (line.Length > 0)
                                {
                                    // Indented lines are details. Example: "Überweisung", " Max
                                    // 10", " Unterstützte SEPA-Datenformate:", "   - pain.001",
                                    // "Lastschrift" give IDs 1 (parent 0), 2 "Max 10" (parent 1),
                                    // 3 (parent 1), 4 "pain.001" (parent 3) and 5 (parent 0).
                                    if (line.StartsWith(" "))
                                    {
                                        id++;
                                        BpdGv gv = new BpdGv();
                                        gv.ID = id;

                                        if (line.Contains("Unterstützte SEPA-Datenformate:"))
                                        {
                                            lastpara = id;
                                            gv.ParentID = idx;
                                            // The heading text is normalized to a single leading
                                            // space. Other detail lines lose all leading spaces
                                            // and dashes.
                                            gv.Info = " Unterstützte SEPA-Datenformate:";
                                        }
                                        else
                                        {
                                            // Exactly three spaces followed by a dash mark a
                                            // format entry under the latest SEPA heading. lastpara
                                            // keeps its value across transactions.
                                            if (line.StartsWith("   -"))
                                            {
                                                gv.ParentID = lastpara;
                                            }
                                            else
                                            {
                                                gv.ParentID = idx;
                                            }
                                            gv.Info = line.TrimStart(new char[] { ' ', '-' });
                                        }
                                        result.BpdGvList.Add(gv);
                                    }
                                    else if (line.Contains("Unterstützte TAN-Verfahren:"))
                                    {
                                        // Takes the text after "Verfahren: "; a TAN line without
                                        // it makes the result null.
                                        word = line.Split(new string[] { "Verfahren: " }, StringSplitOptions.None);
                                        result.TanVerfahen = word[1];
                                    }
                                    else if (line.Replace(" ", "").Contains("PIN/TAN-Verfahrenmöglich"))
                                    {
                                        // Here the marker only sets the flag, and parsing
                                        // continues.
                                        result.PinTanPossible = true;
                                    }
                                    else
                                    {
                                        // Any other non-indented line opens a new top-level
                                        // transaction and becomes the parent of the indented lines
                                        // that follow. Only top-level lines enter GvList.
                                        result.GvList.Add(line);
                                        id++;
                                        idx = id;

                                        IBpdGv bpdGv = new BpdGv();
                                        bpdGv.ID = id;
                                        bpdGv.ParentID = 0;
                                        bpdGv.Info = line;
                                        result.BpdGvList.Add(bpdGv);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A missing file is not an error: the result keeps Filename and gets this
                    // message as its Name.
                    result.Name = "Zu diesem Kreditinstitut sind noch keine HBCI-Bankparameter vorhanden.";
                }
            }
            catch (Exception ex) when (ex is IOException || ex is IndexOutOfRangeException)
            {
                // An I/O failure or an unreadable line produces null rather than a partial result.
                return null;
            }
            return result;
        }

        private static string getBpdDirectory()
        {
            // The native call fills a zeroed 512-byte buffer. The bytes are decoded as UTF-8 and
            // the trailing NUL padding is removed to give the directory path.
            byte[] bpdVerz = new byte[512];
            var section = System.Text.Encoding.UTF8.GetBytes("INI");
            var key = System.Text.Encoding.UTF8.GetBytes("daten");
            var db = new CDatabaseNative();
            // Reads key "daten" of section "INI". The database object is closed right after this
            // single read.
            db.ReadStringFromINI(0, section, key, bpdVerz, 512);
            db.CloseDataBase();
            return System.Text.Encoding.UTF8.GetString(bpdVerz).TrimEnd('\0');
        }
    }
}
