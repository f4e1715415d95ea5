/*
 * Settable record for a file's BPD fields, a list of IBpdGv entries and a list of strings, with
 * two computed flags that report whether data is present.
 */
using ProfiCash.Interfaces.Models;
using System;
using System.Collections.Generic;

namespace ProfiCash.Models
{
    public class FileBpd : Model, IFileBpd
    {
        public string Filename { get; set; }
        public string BLZ { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Datum { get; set; }
        public List<IBpdGv> BpdGvList { get; set; }
        public List<string> GvList { get; set; }
        public string HbciVersion { get; set; }
        public string PinTanAdresse { get; set; }
        public string HbciAdresse { get; set; }
        public string Sicherheitsverfahren { get; set; }
        public string TanVerfahen { get; set; }
        public bool PinTanPossible { get; set; }
        /// <summary>
        /// True once Version holds any non-null value, even an empty string; no other field is
        /// checked.
        /// </summary>
        public bool IsBpdExisting
        {
            get
            {
                return Version != null;
            }
        }
        /// <summary>
        /// False for both a null list and an empty list, so callers can test it before reading
        /// BpdGvList.
        /// </summary>
        public bool IsBpdGvListExisting
        {
            get
            {
                return BpdGvList != null && BpdGvList.Count > 0;
            }
        }
    }
}
