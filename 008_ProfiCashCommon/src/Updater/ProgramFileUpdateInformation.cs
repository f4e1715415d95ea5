/*
 * Holds one file entry from a parsed reference file: its names, raw and resolved paths, timestamp,
 * size, check method and checksum.
 */
using System;

namespace ProfiCash.Common.Updater
{
    public class ProgramFileUpdateInformation
    {
        public string FileName { get; set; }
        public string CompressedFileName { get; set; }
        /// <summary>
        /// Raw path field; RefDatParser derives AbsoluteFilePath from it.
        /// </summary>
        public string PathInfo { get; set; }
        public DateTime FileDate { get; set; }
        public long FileSize { get; set; }
        public ProgramFileUpdateCheckMethod CheckMethod { get; set; }
        public string Checksum { get; set; }
        public string AbsoluteFilePath { get; set; }

        public ProgramFileUpdateInformation()
        {
        }
    }
}
