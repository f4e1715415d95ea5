/*
 * Holds a protocol file's name, date, type and extension with its ProtocolLines list, which stays
 * null until assigned. Each ProtocolEntry holds one line's text fields and a long Nummer.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class FileProtocol : Model, IFileProtocol
    {
        public string Filename { get; set; }
        public string Datum { get; set; }
        public string Typ { get; set; }
        public string Ext { get; set; }
        public List<IProtocolEntry> ProtocolLines { get; set; }
    }

    public class ProtocolEntry : IProtocolEntry
    {
        /// <summary>
        /// Datum and Uhrzeit are separate strings, not a DateTime.
        /// </summary>
        public string Datum { get; set; }
        public string Uhrzeit { get; set; }
        public string Firma { get; set; }
        public string User { get; set; }
        public string Text { get; set; }
        public string Status { get; set; }
        public long Nummer { get; set; }
    }
}
