/*
 * Holds a file's Filename, Version and Datum as strings plus UpdateList, a string-keyed dictionary
 * of IUpdateEntry items. UpdateList is null until assigned.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class FileInfoHtm : Model, IFileInfoHtm
    {
        public string Filename { get; set; }
        public string Version { get; set; }
        public string Datum { get; set; }
        public Dictionary<string, IUpdateEntry> UpdateList { get; set; }
    }

    public class UpdateEntry : IUpdateEntry
    {
        public string ContentText { get; set; }
        public string TitleText { get; set; }
        public string ProblemsTitleText { get; set; }
        public string ImprovementsTitleText { get; set; }
        /// <summary>
        /// ProblemsHasItems and ImprovementsHasItems are stored apart from the lists, so whoever
        /// fills Problems or Improvements must set them to match.
        /// </summary>
        public bool ProblemsHasItems { get; set; }
        public bool ImprovementsHasItems { get; set; }
        public List<string> Problems { get; set; }
        public List<string> Improvements { get; set; }
    }
}
