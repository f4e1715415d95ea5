/*
 * Holds a name, an int version and a date-range-selectable flag.
 */
using System;

namespace ProfiCash.Interfaces.Models
{
    public interface IDBSS
    {
        string Name {get;set;} 
        int Version {get;set;} 
        bool IsDateRangeSelectable { get; set; }
    }
}
