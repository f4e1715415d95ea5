/*
 * Balance IModel in which StartSld and EndSld each sit beside a string, StartSH or EndSH. It also
 * holds SumHaben and SumSoll totals, a date, AuszugsNr, Typ, WKZ, BLZ and KontoNr.
 * StartSldAsDecimal and EndSldAsDecimal are read-only, so implementations must derive them.
 */
using System;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface IBalance : IModel
    {
        decimal StartSldAsDecimal { get; }
        decimal EndSldAsDecimal { get; }
        string Alias { get; set; }
        string Sort { get; set; }
        int AuszugsNr { get; set; }
        DateTime Datum { get; set; }
        decimal SumHaben { get; set; }
        decimal SumSoll { get; set; }
        decimal StartSld { get; set; }
        string StartSH { get; set; }
        decimal EndSld { get; set; }
        string EndSH { get; set; }
        int Typ { get; set; }
        string WKZ { get; set; }
        int BLZ { get; set; }
        long KontoNr { get; set; }
    }
}
