/*
 * Collects what a reference file yields: the offered version string, an optional message and one
 * entry per listed file.
 */
using System;
using System.Collections.Generic;

namespace ProfiCash.Common.Updater
{
    public class ProgramUpdateInformation
    {
        public string Version { get; set; }
        /// <summary>
        /// Get-only and created up front, so it is never null and the parser adds to it in place.
        /// </summary>
        public List<ProgramFileUpdateInformation> FileUpdateInfos { get; } = new List<ProgramFileUpdateInformation>();
        public string Message { get; set; }

        public ProgramUpdateInformation()
        {
        }
    }
}
