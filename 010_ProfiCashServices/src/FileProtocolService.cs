/*
 * Reads the binary .ptk protocol file of the current user's firm and turns its records into a list
 * of IProtocolEntry. GetProtocol picks one of three line parsers from the type and builds the file
 * name from a directory read through DatabaseNative and the firm number. It then reads
 * length-prefixed records, XOR-decodes each with beilunbeil and hands the text to the chosen
 * parser. The parsers share the datum, uhrzeit, firma, user, status and zeileDavor fields, so
 * header lines set values that later detail lines inherit. GetProtocol does not reset these fields
 * between calls on the same instance.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IFileProtocolService), IoCInstantiationType.PerDependency)]
    public class FileProtocolService : Service, IFileProtocolService
    {
        public FileProtocol Protocol { get; set; }


        readonly char[] sep = new char[] { '\t' };
        readonly char[] trim = new char[] { '\0', '\n', '\r' };

        string datum = "";
        string uhrzeit = "";
        string firma = "";
        string user = "";
        string status = "";

        /// <summary>
        /// Set by GetProtocol before any record is read; a null result means the line produces no
        /// entry.
        /// </summary>
        Func<string, ProfiCash.Interfaces.Models.IProtocolEntry> protocolFunc;
        private IUserService userService;
        private IProtocolEntry zeileDavor = new ProtocolEntry();


        public FileProtocolService(IUserService userService)
        {
            this.userService = userService;
            Protocol = new FileProtocol();
        }

        /// <summary>
        /// "HBCI" selects hbciProtocol with the extension "HBCI" and "EBICS" selects dfueProtocol
        /// with "DFUE". Any other value, including null, selects logbuchProtocol with no extension.
        /// </summary>
        public IFileProtocol GetProtocol(string typ)
        {
            if ("HBCI".Equals(typ))
            {
                protocolFunc = hbciProtocol;
                Protocol.Ext = "HBCI";
            }
            else
            {
                if ("EBICS".Equals(typ))
                {
                    Protocol.Ext = "DFUE";
                    protocolFunc = dfueProtocol;
                }
                else
                {
                    Protocol.Ext = "";
                    protocolFunc = logbuchProtocol;
                }
            }

            Protocol.Typ = typ;
            Protocol.Filename = getFilename(Protocol.Ext);

            // ProtocolLines is replaced on every call, so a missing file yields an empty list.
            Protocol.ProtocolLines = new List<IProtocolEntry>();

            if (File.Exists(Protocol.Filename))
            {
                Int64 i1 = 0, i = 0;
                Int32 i2 = 0;

                Int32 anz1, anz2, anz, rest;

                byte[] puffer = new byte[502];

                using var readFs = new FileStream(Protocol.Filename, FileMode.Open, FileAccess.Read);

                byte[] zaehler = new byte[8];
                byte[] eingelesenerstring = new byte[300];


                // The first three bytes must, decoded with Encoding.Default, start with the "§V§"
                // marker, otherwise no record is read.
                i2 = readFs.Read(zaehler, 0, 3);
                if ((i2 > 0) && Encoding.Default.GetString(zaehler).StartsWith("§V§"))
                {
                    // Each record is a two-byte little-endian length followed by that many
                    // XOR-encoded bytes; the loop ends when no further length can be read.
                    while (readFs.Read(zaehler, 0, 2) > 0)
                    {
                        i1 = i1 + 1;
                        anz = zaehler[0];
                        if (zaehler[1] > 0)
                        {
                            // For example, the bytes 0x2C 0x01 give 44 + 256 = 300.
                            anz = zaehler[0] + 256 * zaehler[1];
                        }
                        // Only the first 255 bytes are kept; the rest is read in chunks of up to
                        // 500 bytes into puffer and dropped. A length of 300 keeps 255 and skips
                        // 45; a length of 1200 keeps 255 and skips 500, then 445.
                        if (anz > 255)
                        {
                            anz1 = 255;
                            anz2 = anz - anz1;
                            anz = anz1;
                            readFs.Read(eingelesenerstring, 0, anz);
                            rest = anz2;
                            while (rest > 0)
                            {
                                anz1 = (rest > 500) ? 500 : rest;
                                readFs.Read(puffer, 0, anz1);
                                rest -= 500;
                            }
                        }
                        else
                        {
                            readFs.Read(eingelesenerstring, 0, anz);
                        }
                        
                        // eingelesenerstring is reused for every record; beilunbeil decodes only
                        // the first anz bytes, so leftovers from a longer earlier record are
                        // ignored.
                        var logline = beilunbeil(eingelesenerstring, anz);

                        var pe = protocolFunc(logline);
                        if (pe != null)
                        {
                            // Nummer counts only records that produced an entry, starting at 1.
                            i = i + 1;
                            pe.Nummer = i;
                            Protocol.ProtocolLines.Add(pe);
                        }
                    }
                }
                readFs.Close();
            }
            return Protocol;
        }

        /// <summary>
        /// Lines of ten characters or fewer and lines starting "   ***" are skipped. A line that is
        /// not indented is a header whose columns give the date (0–7), time (9–16), firm (18–21)
        /// and a ten-character user. A "   Status" line sets Fehler, Warnung or else Hinweis. Every
        /// other indented line becomes an entry with the current header values and status, and its
        /// text after the three-space indent, so a status line only affects the entries that follow
        /// it.
        /// </summary>
        private IProtocolEntry hbciProtocol(string logline)
        {
            IProtocolEntry pe = null;
            if (logline.Length > 10)
            {
                if (!logline.StartsWith("   ***"))
                {
                    if (!logline.StartsWith("   "))
                    {
                        datum = logline.Substring(0, 8);
                        uhrzeit = logline.Substring(9, 8);
                        firma = logline.Substring(18, 4);
                        user = logline.Substring(23, 10);
                        status = "";
                    }
                    else
                    {
                        if (logline.StartsWith("   Status"))
                        {
                            if (logline.Contains("Fehler"))
                                status = "Fehler";
                            else if (logline.Contains("Warnung"))
                                status = "Warnung";
                            else
                                status = "Hinweis";
                        }
                        else
                        {
                            pe = new ProtocolEntry
                            {
                                Datum = datum,
                                Uhrzeit = uhrzeit,
                                Firma = firma,
                                User = user,
                                Status = status,
                                Text = logline.Substring(3).TrimEnd(trim)
                            };
                        }
                    }
                }
            }
            return pe;
        }

        /// <summary>
        /// Header lines are those not starting with a space and ending with "&gt;\r\n", read with
        /// the same columns as HBCI. Every other line longer than three characters that does not
        /// start with "   ***" becomes an entry, including non-indented lines without that ending.
        /// </summary>
        private IProtocolEntry dfueProtocol(string logline)
        {
            IProtocolEntry pe = null;
            if (logline.Length > 3)
            {
                if (!logline.StartsWith("   ***"))
                {
                    if (!logline.StartsWith(" ") && logline.EndsWith(">\r\n"))
                    {
                        datum = logline.Substring(0, 8);
                        uhrzeit = logline.Substring(9, 8);
                        firma = logline.Substring(18, 4);
                        user = logline.Substring(23, 10);
                        status = "";
                    }
                    else
                    {
                        pe = new ProtocolEntry
                        {
                            Datum = datum,
                            Uhrzeit = uhrzeit,
                            Firma = firma,
                            User = user,
                            Status = status,
                            Text = logline.TrimStart(' ').TrimEnd(trim)
                        };
                    }
                }
            }
            return pe;
        }

        /// <summary>
        /// Never returns null, so every record becomes an entry. A line of at least 45 characters
        /// starting with "20" is a header: date, time, firm, a 20-character user and text from
        /// column 45, and it is kept in zeileDavor. Any other line copies date, time, firm and user
        /// of the last header and keeps the whole line as text; before the first header these come
        /// from the ProtocolEntry created with the service.
        /// </summary>
        private IProtocolEntry logbuchProtocol(string logline)
        {
            IProtocolEntry pe = new ProtocolEntry();
            if (logline.Length >= 45)
            {
                if (logline.StartsWith("20"))
                {
                    pe.Datum = logline.Substring(0, 8);
                    pe.Uhrzeit = logline.Substring(9, 8);
                    pe.Firma = logline.Substring(18, 4);
                    pe.User = logline.Substring(23, 20);
                    pe.Status = "";
                    pe.Text = logline.Substring(45).TrimEnd(trim);
                    zeileDavor = pe;
                }
                else
                {
                    pe.Datum = zeileDavor.Datum;
                    pe.Uhrzeit = zeileDavor.Uhrzeit;
                    pe.Firma = zeileDavor.Firma;
                    pe.User = zeileDavor.User;
                    pe.Status = "";
                    pe.Text = logline.TrimEnd(trim);
                }
            }
            else
            {
                pe.Datum = zeileDavor.Datum;
                pe.Uhrzeit = zeileDavor.Uhrzeit;
                pe.Firma = zeileDavor.Firma;
                pe.User = zeileDavor.User;
                pe.Status = "";
                pe.Text = logline.TrimEnd(trim);
            }
            return pe;
        }
#region private methods
    /// <summary>
    /// ermittelt den aktuellen Protokollnamen
    /// zusätzlich nötige Info ist Firma
    /// </summary>
    /// <param name="ext">Erweiterung des Dateinamens</param>
    /// <returns>voller Dateiname (eventuell relativ)</returns>
        
        private string getFilename(string ext)
        {
            var user = userService.GetCurrentUser();

            // The firm number is padded to four digits, so FrmNr 7 with "HBCI" gives
            // "0007HBCI.ptk".
            string fNameTail = string.Format("{0:0000}", user.FrmNr) + ext + ".ptk";
            byte[] placeholder = new byte[512];

            byte[] INI = Encoding.UTF8.GetBytes("INI");
            byte[] daten = Encoding.UTF8.GetBytes("daten");
            var databaseNativeWrapper = new DatabaseNative.CDatabaseNative();
            // The native wrapper writes a string for the arguments "INI" and "daten" into the
            // 512-byte buffer; the text before its trailing NULs becomes the directory of the
            // file.
            databaseNativeWrapper.ReadStringFromINI(0, INI, daten, placeholder, 512 );

            var baseDir = Path.Combine(Encoding.UTF8.GetString(placeholder).TrimEnd('\0'), fNameTail);
            return baseDir;
        }

        /// <summary>
        /// XORs the first size bytes of buff in place with a repeating key from bb and decodes them
        /// with Encoding.Default. j returns to 0 as soon as the next key byte would be 0xE2, so the
        /// key cycles through the seven bytes before it. A size of 0 gives an empty string.
        /// </summary>
        public string beilunbeil(Byte[] buff, int size)
        {
            Byte[] bb = new Byte[] { 0xE5, 0xFA, 0xFB, 0xC4, 0xF4, 0xEE, 0xEF, 0xE2 };
            int i;
            int j;
            if (size > 0)
            {
                i = 0;
                j = 0;
                while (i < size)
                {
                    buff[i] ^= bb[j];
                    i++;
                    j++;
                    if (bb[j] == 0xE2)
                    {
                        j = 0;
                    }
                }
            }
            return Encoding.Default.GetString(buff, 0, size);
        }
#endregion
    }
}
