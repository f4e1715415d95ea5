/*
 * Holds a Name, a Version and a date-range flag defaulting to false; equality is by reference.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class CSBS : ICSBS
    {
        public string Name { get; set; }
        public int Version { get; set; }
        public bool IsDateRangeSelectable { get; set; } = false;

    }
}
