/*
 * Holds a name, an int version and whether a date range is selectable.
 */
using System;

namespace ProfiCash.Interfaces.Models
{
    public interface IBBSS
    {
        string Name {get;set;} 
        int Version {get;set;} 
        bool IsDateRangeSelectable { get; set; }
    }
}
