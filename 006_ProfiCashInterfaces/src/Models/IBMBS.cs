/*
 * Same shape as IBBSS: name, int version and a date-range-selectable flag.
 */
using System;

namespace ProfiCash.Interfaces.Models
{
    public interface IBMBS
    {
        string Name {get;set;} 
        int Version {get;set;} 
        bool IsDateRangeSelectable { get; set; }
    }
}
